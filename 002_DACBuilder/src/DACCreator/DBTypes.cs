namespace Framework.DACCreator
{
	/// <summary>
	/// The database types the program reads. Mssql is SqlServer under its other name.
	/// </summary>
	public enum DBTypes
	{
		SqlServer,
		Mssql = SqlServer,
		Mysql,
		Access
	}
}
