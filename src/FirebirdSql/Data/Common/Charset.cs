namespace FirebirdSql.Data.Common
{
	internal sealed class Charset
	{
		#region · Fields ·

		private int		id;
		private string	name;

		#endregion

		#region · Properties ·

		public int ID
		{
			get { return this.id; }
		}

		public string Name
		{
			get { return this.name; }
		}

		#endregion

		#region · Constructors ·

		public Charset(int id, string name, int bytesPerCharacter, string systemName)
		{
			this.id					= id;
			this.name				= name;
		}

		#endregion
	}
}
