/*
 * Keeps an ordered list of Charset entries and finds them by ID or by name. Both lookups scan
 * linearly and return the first match's position, or -1 when nothing matches.
 */
using System;
using System.Collections;

namespace FirebirdSql.Data.Common
{
	internal sealed class CharsetCollection : CollectionBase
	{		
		#region · Constructors ·

		public CharsetCollection()
		{
		}

		#endregion

		#region · Public Indexers ·

		public Charset this[int index]
		{
			get { return (Charset)this.List[index]; }
		}

		public Charset this[string name]
		{
			// An unknown name gives index -1, which the underlying list rejects with an exception
			// rather than returning null.
			get { return this[this.IndexOf(name)]; }
		}

		#endregion

		#region · Public Methods ·

		public int IndexOf(int id)
		{
			int count = 0;
			foreach (Charset charset in this)
			{
				if (charset.ID == id)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public int IndexOf(string name)
		{
			int count = 0;
			foreach (Charset charset in this)
			{
				if (GlobalizationHelper.CultureAwareCompare(charset.Name, name))
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		#endregion

		#region · Internal Methods ·

		internal Charset Add(int id, string charset, int bytesPerCharacter, string systemCharset)
		{
			return this.Add(new Charset(id, charset, bytesPerCharacter, systemCharset));
		}

		/// <summary>
		/// There is no duplicate check, so a later entry with the same ID or name is never found by
		/// IndexOf.
		/// </summary>
		internal Charset Add(Charset charset)
		{
			this.List.Add(charset);
			return charset;
		}

		#endregion
	}
}
