/*
 * Lists operation tags for custom fields and the selection operators; field types store an
 * operator's name as text in mSelOp, for example "Between".
 */
namespace Framework.FieldTypes
{
	public enum OperationTypes
		{
		 None,
		 Insert,
		 Update,
		 Delete,
		 OtherOperationType1,
		 OtherOperationType2,
		 OtherOperationType3,
		 OtherOperationType4,
		 OtherOperationType5,
		 OtherOperationType6
		}
	public enum SelOps
	{ 
		Like,
		Equal, 
		LessThan, 
		LessThanOrEqual, 
		GreaterThanOrEqual, 
		GreaterThan, 
		Between,                
		In,
		IsNull
	}
}
