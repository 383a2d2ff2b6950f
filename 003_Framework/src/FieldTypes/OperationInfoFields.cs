/*
 * Repeatable field attribute tying a field to a stored procedure parameter for one operation type,
 * giving its position in the call and its direction.
 */
using System;
using System.Data;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for OperationInfoFields.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field , AllowMultiple=true)]
	public class OperationInfoFields : Attribute
	{
		public OperationTypes ProcType;
		public int PositionInStoredProc; 
		public ParameterDirection ParamDirection;

		public OperationInfoFields(OperationTypes eProcType, int iPositionInStoredProc, ParameterDirection eParamDirection)
		{
			ProcType = eProcType;
			PositionInStoredProc = iPositionInStoredProc;
			ParamDirection = eParamDirection;
		}

		/// <summary>
		/// Two-argument form; the direction is set to ParameterDirection.Input.
		/// </summary>
		public OperationInfoFields(OperationTypes eProcType, int iPositionInStoredProc)
		{
			ProcType = eProcType;
			PositionInStoredProc = iPositionInStoredProc;
			ParamDirection = ParameterDirection.Input;
		}
	}
}
