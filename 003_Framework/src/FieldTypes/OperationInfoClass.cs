/*
 * Repeatable class attribute naming a stored procedure with its operation type and a number; all
 * three are public fields filled once by the constructor.
 */
using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for OperationInfoClass.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class , AllowMultiple=true)]
	public class OperationInfoClass : Attribute
	{
		public string	OperationName;
		public OperationTypes	ProcType;
		public int			StoredProcNumber;

		public OperationInfoClass(string sStoredProcName, OperationTypes eProcType, int iStoredProcNumber)
		{
			OperationName = sStoredProcName;
			ProcType = eProcType;
			StoredProcNumber = iStoredProcNumber;
		}
	}
}
