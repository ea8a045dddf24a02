/*
 * Holds the description of an array column: element type, scale, length, owning field and relation
 * names, dimension count, flags and bounds. It only stores values, and every property reads or
 * writes its field directly.
 */
using System;

namespace FirebirdSql.Data.Common
{
	[CLSCompliant(false)]
	internal struct ArrayDesc
	{
		#region · Fields ·

		private byte		dataType;
		private short		scale;
		private short		length;
		private string		fieldName;
		private string		relationName;
		private short		dimensions;
		private short		flags;
		/// <summary>
		/// Copying this struct copies its fields, but the Bounds array is shared by reference
		/// between copies, and a default instance leaves it null.
		/// </summary>
		private ArrayBound[] bounds;

		#endregion

		#region · Properties ·

		public byte DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}

		public short Scale
		{
			get { return this.scale; }
			set { this.scale = value; }
		}

		public short Length
		{
			get { return this.length; }
			set { this.length = value; }
		}

		public string FieldName
		{
			get { return this.fieldName; }
			set { this.fieldName = value; }
		}

		public string RelationName
		{
			get { return this.relationName; }
			set { this.relationName = value; }
		}

		public short Dimensions
		{
			get { return this.dimensions; }
			set { this.dimensions = value; }
		}

		public short Flags
		{
			get { return this.flags; }
			set { this.flags = value; }
		}

		public ArrayBound[] Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		#endregion
	}
}
