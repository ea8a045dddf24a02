namespace FirebirdSql.Data.Common
{
	internal struct ArrayBound
	{
	}
}
