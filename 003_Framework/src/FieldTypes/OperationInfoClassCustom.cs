/*
 * Field-level form of the class attribute that takes a procedure name and operation type and
 * always passes 3 as the procedure number.
 */
using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for OperationInfoClassCustom.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field , AllowMultiple=true)]
	public class OperationInfoClassCustom : OperationInfoClass
	{
		public OperationInfoClassCustom(string sStoredProcName, OperationTypes eProcType)
			: base(sStoredProcName, eProcType, 3)
		{
		}
	}
}
