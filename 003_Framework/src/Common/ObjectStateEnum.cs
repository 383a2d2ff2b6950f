/*
 * Join kinds start at 0, while row states start at 1 with FromDataBase.
 */
namespace Framework.Common
{
	public enum DBRelationType 
	{
		InnerJoin=0,
		Leftjoin,
		RightJoin,
		OuterJoin
	}
	public enum ObjectRowStateValue 
	{
		FromDataBase=1,
		New,
		Updated,
		Deleted,
		NewAndModified, 
		Unspecified, 
		FromDataBaseAndAdded
	}
}
