/*
 * Builds a parameter block as raw bytes in a memory stream. Subclasses append single bytes, 16-
 * and 32-bit integers and byte runs in call order, and ToArray returns everything written so far.
 * The byte order for integers is fixed at construction.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace FirebirdSql.Data.Common
{
	internal abstract class ParameterBuffer
	{
		#region · Fields ·

		private MemoryStream stream;
		private bool		 isLittleEndian;
		
		#endregion
		
		#region · Properties ·

		public short Length
		{
			// Copies the whole stream on each call, and a buffer over 32767 bytes wraps to a
			// negative value in the short cast.
			get { return (short)this.ToArray().Length; }
		}

		protected bool IsLittleEndian
		{
			get { return isLittleEndian; }
		}

		#endregion

		#region · Constructors ·

		protected ParameterBuffer() : this(false)
		{
		}

		protected ParameterBuffer(bool isLittleEndian)
		{
			this.stream = new MemoryStream();
			this.isLittleEndian = isLittleEndian;

		}

		#endregion

		#region · Protected Methods ·
				
		protected void WriteByte(int value)
		{
			this.WriteByte((byte)value);
		}
		protected void WriteByte(byte value)
		{
			this.stream.WriteByte(value);
		}

		protected void Write(short value)
		{
			// BitConverter uses host order, so on a little-endian host this swap makes 0x0102 come
			// out as 01 02, while little-endian mode writes 02 01.
			if (!this.IsLittleEndian)
			{
				value = IPAddress.NetworkToHostOrder(value);
			}
			byte[] buffer = BitConverter.GetBytes(value);
			this.stream.Write(buffer, 0, buffer.Length);
		}

		protected void Write(int value)
		{
			if (!this.IsLittleEndian)
			{
				value = IPAddress.NetworkToHostOrder(value);
			}
			byte[] buffer = BitConverter.GetBytes(value);
			this.stream.Write(buffer, 0, buffer.Length);
		}

		protected void Write(byte[] buffer)
		{
			this.Write(buffer, 0, buffer.Length);
		}

		protected void Write(byte[] buffer, int offset, int count)
		{
			this.stream.Write(buffer, offset, count);
		}
		#endregion

		#region · Public Methods ·

		public virtual void Append(int type)
		{
			this.WriteByte(type);
		}

		public byte[] ToArray()
		{
			return this.stream.ToArray();
		}

		#endregion
	}
}
