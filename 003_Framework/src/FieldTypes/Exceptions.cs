/*
 * Defines the exceptions the framework raises when mapping classes to tables, building selections
 * and calculated fields, handling parameters and persisting records. Every class derives straight
 * from System.Exception, is marked Serializable and adds no state of its own: the message is fixed
 * text, or fixed text with caller-supplied names spliced in by string concatenation. Every class
 * also has a constructor taking SerializationInfo and StreamingContext that passes both to the
 * base, so an instance can be rebuilt after crossing a serialization boundary. None sets an inner
 * exception, so any cause has to be carried in the message text.
 */
using System;

namespace Framework.FieldTypes
{
/// <summary>
/// Reports a date-time value in an unaccepted format; the message is fixed, so the offending text
/// is not part of it and has to be reported by whoever catches the exception.
/// </summary>
[ Serializable ]
public class InvalidDateTimeFormatException: System.Exception
{
    public InvalidDateTimeFormatException () : base ("Invalid DateTime format.") 
    {
    }
    /// <summary>
    /// Deserialization constructor: handing sinfo and scontext to the base restores the message and
    /// the other Exception state when a serialized instance is rebuilt, and an ISerializable
    /// exception without this constructor cannot be deserialized.
    /// </summary>
    public  InvalidDateTimeFormatException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
}       

/// <summary>
/// States that no records matched the search criteria; the criteria themselves are not included, so
/// the catching code must supply them if they are needed in a log.
/// </summary>
[ Serializable ]
public class RecordsNotFoundException : System.Exception
{
    public RecordsNotFoundException () : base ("No records match your searching criteria") 
    {
    }
    public  RecordsNotFoundException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base (sinfo, scontext) 
      {
      }
} 
    
/// <summary>
/// Enforces, per its message, that a newly assigned DateIni must not lie before the DateIni
/// specified earlier; neither date is included in the text.
/// </summary>
[ Serializable ]
public class AssignedDateIniSuperataDaDataIniPrecedenteException : System.Exception
{
    public AssignedDateIniSuperataDaDataIniPrecedenteException () : base ( "The new DateIni is previous to the formerly specified DateIni. This is not allowed" ) 
    {
    }
    public  AssignedDateIniSuperataDaDataIniPrecedenteException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext) 
      {
      }
}       

[ Serializable ]
public class AliasDoesNotMatchAnyTemporaryTableColumnNameException: System.Exception
{
    /// <summary>
    /// Builds its message around the alias that matched no temporary-table column: alias "Total"
    /// gives "The alias Total does not match the name of any field of the temporary table." A null
    /// alias just leaves a gap, because C# concatenation treats null as an empty string.
    /// </summary>
    public AliasDoesNotMatchAnyTemporaryTableColumnNameException ( string i_strOrphanAlias ) : base ( "The alias " + i_strOrphanAlias + " does not match the name of any field of the temporary table.") 
    {
    }
    public  AliasDoesNotMatchAnyTemporaryTableColumnNameException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
}       

[ Serializable ]
public class DuplicateAliasException: System.Exception
{
  /// <summary>
  /// Rule from the message: every alias given through AddToDBTarget() before one ReadToTable() must
  /// be unique; passing "Qty" puts that name right after "The alias" so the repeated alias can be
  /// found.
  /// </summary>
  public DuplicateAliasException ( string i_strDuplictedAlias ) : base ( "The alias " + i_strDuplictedAlias + " you specified in an AddToDBTarget() prior to a ReadToTable() is used twice. This is not allowed.") 
  {
  }
  public  DuplicateAliasException( 
    System.Runtime.Serialization.SerializationInfo sinfo, 
    System.Runtime.Serialization.StreamingContext scontext
    ) : base ( sinfo, scontext)
    {
    }
}       

[ Serializable ]
public class TempTableTargetColumnNameEmptyException: System.Exception
{
  /// <summary>
  /// Rule from the message: the temporary-table column name given to AddToDBTarget(..) must not be
  /// an empty string; the parameterless constructor means the message cannot say which call it was.
  /// </summary>
  public TempTableTargetColumnNameEmptyException() : base ( "Temporary table column name specified in AddToDBTarget(..) can not be an empty string" ) 
  {
  }
  public  TempTableTargetColumnNameEmptyException( 
    System.Runtime.Serialization.SerializationInfo sinfo, 
    System.Runtime.Serialization.StreamingContext scontext
    ) : base ( sinfo, scontext)
    {
    }
}       

	[Serializable]
	public class WrongTargetNameException : System.Exception
	{ 
		/// <summary>
		/// Joins two strings into one message: m, placed before the word "class", and the text of
		/// the underlying failure after "Details:". For example m = "Invoice" and details "Invalid
		/// column" end the message with "Details: Invalid column", so the original failure text
		/// survives even though no inner exception is attached.
		/// </summary>
		public WrongTargetNameException (string m, string i_strDetailsOfTheOriginalException) : base ("The target name you specified for a class field of  " + m + " class or even the class (or one of its encapsulated classes) does not have a correspondent in the database. Details: " + i_strDetailsOfTheOriginalException) 
		{
		}
	  public  WrongTargetNameException( 
	    System.Runtime.Serialization.SerializationInfo sinfo, 
	    System.Runtime.Serialization.StreamingContext scontext
	    ) : base ( sinfo, scontext)
	    {
	    }
	} 
  
[ Serializable ]
  public class VoidStringParameterNameException: System.Exception
  {
    /// <summary>
    /// Rule from the message: parameter names must not be void; the fixed text does not say which
    /// parameter was empty.
    /// </summary>
    public VoidStringParameterNameException () : base ( "The Parameters names can not be void") 
    {
    }
    public  VoidStringParameterNameException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

[ Serializable ]
  public class ParameterIndexOutOfRangeException: System.Exception
  {
    /// <summary>
    /// The index is turned into text with ToString and spliced in: index 5 gives "Parameter index 5
    /// is out of range." and index -1 gives "Parameter index -1 is out of range."
    /// </summary>
    public ParameterIndexOutOfRangeException ( int i_intIndex  ) : base ( "Parameter index " + i_intIndex.ToString() +" is out of range.") 
    {
    }
    public  ParameterIndexOutOfRangeException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

[ Serializable ]
public class InexistentParameterException: System.Exception
{
    /// <summary>
    /// A lookup by parameter name that finds nothing: name "Qty" gives "Parameter with name Qty
    /// does not exist."
    /// </summary>
    public InexistentParameterException ( string i_strParamName ) : base ( "Parameter with name " + i_strParamName + " does not exist.") 
    {
    }
    public  InexistentParameterException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

[ Serializable ]
  public class DuplicateParamNameException: System.Exception
  {
    /// <summary>
    /// Enforces that parameter names are unique within a Parameters collection; the duplicate name
    /// is appended as the last word of the message, so "Qty" ends the text with "named Qty".
    /// </summary>
    public DuplicateParamNameException ( string i_strParamName ) : base ("The Parameters collection already contains a paramater named " + i_strParamName) 
    {
    }
    public  DuplicateParamNameException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

  [Serializable]
  public class TruncatedDataException : System.Exception
  {
    /// <summary>
    /// The argument m is spliced in as the class name, not the field name, so the message says
    /// which class holds the oversized value but not which of its fields.
    /// </summary>
    public TruncatedDataException (string m) : base ("A field on class " + m + " contains more data than the corresponding DB table field can take. Please validate the input .") 
    {
    }
    public  TruncatedDataException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class UnsufficientRightsGrantedOnDBObjectsException : System.Exception
  {
    /// <summary>
    /// Fixed text pointing at missing UPDATE rights on database objects; nothing identifies the
    /// object or the user.
    /// </summary>
    public UnsufficientRightsGrantedOnDBObjectsException () : base ("Check the authorization restrictions set on the database objects by the DB Administrator. Insufficient rights granted for UPDATE.") 
    {
    }
    public  UnsufficientRightsGrantedOnDBObjectsException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class DuplicateRecordException : System.Exception
  {
    /// <summary>
    /// Data-integrity rule from the message: a record with the same values already exists and
    /// duplicates are not allowed; m is the class name the operation ran on.
    /// </summary>
    public DuplicateRecordException (string m) : base ("The operation on class " + m + " encountered the folowing problem: Data integrity violation: there is already a record with these values in the database. Duplicates are not allowed.") 
    {
    }
    public  DuplicateRecordException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class FieldUnproperlyMappedException: System.Exception
  {
    /// <summary>
    /// The arguments come class first and field second, but the message puts the field first:
    /// ("Order", "Amount") gives "The field Amount of class Order has a type unsuited for mapping
    /// its target DB field."
    /// </summary>
    public FieldUnproperlyMappedException( string i_className, string i_fldName ) : base ( "The field " + i_fldName + " of class " + i_className + " has a type unsuited for mapping its target DB field. ")
    {
    }
    public  FieldUnproperlyMappedException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

  [Serializable]
  public class CodUnTargettedInLogClassException: System.Exception
  {
    /// <summary>
    /// Per its message, the field 'cod' was not added on its own to the target of a historic class,
    /// and deleting needs it; the text is fixed.
    /// </summary>
    public CodUnTargettedInLogClassException() : base ("For some reason 'cod' didn't automatically enlist in  a historic class. Needed in deleting.")
    {
    }
    public  CodUnTargettedInLogClassException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

  [Serializable]
  public class LogRelationshipOnNONCodField: System.Exception
  {
    /// <summary>
    /// The message concerns a reference date normally set through QueryObject.ReferenceDate that is
    /// unspecified, because the class a relationship is being defined on is not inherited from QO.
    /// </summary>
    public LogRelationshipOnNONCodField() : base ( "Reference date unspecified. This date is set via QueryObject.ReferenceDate property. The class you are trying to define a relationship on is not inheritted from QO!! ")
    {
    }
    public  LogRelationshipOnNONCodField( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

  [Serializable]
  public class UnsufficientRecordIdentificationDataException: System.Exception
  {
    /// <summary>
    /// Rule from the message: a record in a logging or historic class needs the date of its last
    /// update in the target, as that date is what concurrent-access synchronisation compares.
    /// </summary>
    public UnsufficientRecordIdentificationDataException() : base ( "A record in a logging or historic class needs the Date of the last update in order to perform concurrent access syncronisation. The programmer didn't provide this date by not adding it to target. ")
    {
    }
    public  UnsufficientRecordIdentificationDataException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }

  [Serializable]
  public class UnspecifiedConnectionStringException: System.Exception
  {
    /// <summary>
    /// Fixed text stating that no connection string was given; it takes no arguments.
    /// </summary>
    public UnspecifiedConnectionStringException() : base ( "Unspeciffied connection string!" ) 
    {
    }
    public  UnspecifiedConnectionStringException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }

[Serializable]
	public class UnspecifiedUserIdException: System.Exception
	{
		/// <summary>
		/// Fixed text stating that no user id was given; like the connection-string case above, it
		/// carries no further detail.
		/// </summary>
		public UnspecifiedUserIdException() : base ( "Unspeciffied user Id!" ) 
		{
		}
		public  UnspecifiedUserIdException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
		{
		}
	} // end class UnspecifiedUserIdException

  [Serializable]
  public class DuplicateRecordInLogClassException: System.Exception
  {
    /// <summary>
    /// Rule from the message: an entity persisted as brand new into a historic class, or into a
    /// class that enforces logical PK uniqueness, must not already be described by another stored
    /// object.
    /// </summary>
    public DuplicateRecordInLogClassException () : base ( "There is already at least one object  that describes an entity you are trying to persist as brand new into a historic class or into a class that enforces logical PK uniqueness. ")
    {
    }
    public  DuplicateRecordInLogClassException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  }       

  [Serializable]
  public class ReferentialIntegrityException : System.Exception
  {
    /// <summary>
    /// Referential-integrity rule from the message: each FK value must match an existing PK value,
    /// and the text advises taking FK values from a PK read on the related class; m is the class
    /// name.
    /// </summary>
    public ReferentialIntegrityException (string m) : base ("The operation on class " + m + " encountered the folowing problem: Referential Integrity violation: the value of a FK field does not match any value of the corresponding PK. Please make sure that the value assignments for the FK fields is made using PK value retrieval on the related class.") 
    {
    }
    public  ReferentialIntegrityException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class NoValueAssignedToNotNullField : System.Exception
  {
    /// <summary>
    /// The name m follows the word "Field", so "Price" yields a message starting "Field Price";
    /// raised per its text when a non-nullable field holds no value at persist time.
    /// </summary>
    public NoValueAssignedToNotNullField ( string m ) : base ( "Field " + m + " , is not nullable, yet you are trying to persist an instance that does not hold a value for this field.") 
    {
    }
    public  NoValueAssignedToNotNullField ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class FieldNotAddedToTargetException : System.Exception
  {
    /// <summary>
    /// Explains a hazard in its text: a field read without being in the target list still shows the
    /// value its constructor gave it, which does not match the database, so the read is refused
    /// instead of returning that value.
    /// </summary>
    public FieldNotAddedToTargetException (string m) : base ("You are trying to view the field " + m + " , but you did not added it to the target list. So the object might not seem upset (will have a value assigned by its constructor), but the data you get is inconsistent with the DB. This is then hard to track, please review the client code.") 
    {
    }
    public  FieldNotAddedToTargetException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class AttemptToUpdateArchivedException : System.Exception
  {
    /// <summary>
    /// Archived records may not be modified or deleted; the message also covers the case where
    /// another user updated the record first and advises requerying the current state before
    /// retrying.
    /// </summary>
    public AttemptToUpdateArchivedException() : base ( "You can not modify or delete an archived record!! If you are NOT deliberaly trying to modify an archived record, then this response means someone was faster than you and modified it sooner. Recommendation: requery the DB, see the new current state of the object and then retry to modify it") 
    {
    }
    public  AttemptToUpdateArchivedException( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 

  [Serializable]
  public class DataBaseUnspecifiedException : System.Exception
  {
    /// <summary>
    /// Fixed text for a connection string that names no database; the message warns that this is
    /// likely to lead on to WrongDataBaseException, defined further down.
    /// </summary>
    public DataBaseUnspecifiedException () : base ("Framework:The connectionstring does not contain info about the database to connect to. This may almost surely lead to WrongDataBaseException (the database object specified in the query not to be found).") 
    {
    }
    public  DataBaseUnspecifiedException ( 
      System.Runtime.Serialization.SerializationInfo sinfo, 
      System.Runtime.Serialization.StreamingContext scontext
      ) : base ( sinfo, scontext)
      {
      }
  } 


	[Serializable]
	public class UnspecifiedLogicalPkException :System.Exception
	{
		/// <summary>
		/// Splices the class name in after "class"; the message gives two cases: the class is
		/// historic and duplicate checking cannot be suppressed, or checking was kept but no fields
		/// were marked for the logical PK.
		/// </summary>
		public UnspecifiedLogicalPkException(string i_strClassName) : base ("Unspecified logical Primary key on class "+i_strClassName+".The class is either historic (and the duplicate checking can not be supressed) or you chose not to supress the cheching but did not specified which fields are to be considered for the PK (use the TargetFieldAttribute for this) ") 
		{ }

		public UnspecifiedLogicalPkException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext){ }
	} 

	[Serializable]
	public class ClassFieldTypeMismatchException : System.Exception
	{
		/// <summary>
		/// Three strings in this order: field name, class name, database type name; ("Qty",
		/// "Order", "Decimal") names field Qty of class Order and type Decimal, all prefixed with
		/// "Framework:".
		/// </summary>
		public ClassFieldTypeMismatchException(string i_FldName, string i_ClsName, string i_OleDbType) : base ("Framework:The field "+i_FldName+" of class "+i_ClsName+ " can not accomodate the data of type "+i_OleDbType+ " of the corresponding database column") 
		{
		}
		public ClassFieldTypeMismatchException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 
	
	[Serializable]
	public class WrongDataBaseException : System.Exception
	{
		/// <summary>
		/// Fixed text for the case where the connection itself succeeds but the objects a query
		/// names are missing, which points at the wrong database or at tables not created yet.
		/// </summary>
		public WrongDataBaseException () : base ("Framework:The connectionstring you provided is valid, the connection takes place but maybe points to a wrong database, because the database objects  the QueryObject specifies in the query are not found in the database. Please see if the tables corresponding to the classes you want to consult have been created in the database or if the proper database has been specified.") 
		{
		}
		public  WrongDataBaseException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	}       

	[Serializable]
	public class UnProperlyDesignedClassException: System.Exception
	{
		/// <summary>
		/// The class name and a free-form details string are both spliced in; the message names
		/// inheriting from the wrong base class and unmapped or unassigned NOT NULL columns as
		/// causes.
		/// </summary>
		public UnProperlyDesignedClassException( string i_strClassName, string i_strDetails) : base ("Unproperly designed class. Maybe you have inherited the class "+i_strClassName+" from the wrong base class. The corresponding table containes unmapped NOT NULL fields or a NOT NULL field hasm't been asigned a value. Details: "+i_strDetails)
		{
		}
		public  UnProperlyDesignedClassException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	}       

	[Serializable]
	public class OperationIgnoredException : System.Exception
	{
		/// <summary>
		/// Signals that every current field value equals its original value, so the operation was
		/// skipped; a save with nothing to change therefore surfaces as this exception.
		/// </summary>
		public OperationIgnoredException () : base ("No field changed.Operation ignored. The current field values are identic with the original field values.") 
		{
		}
		public  OperationIgnoredException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class FieldTypeNotSupportedForTargettingFieldsException : System.Exception
	{
		/// <summary>
		/// Rule from the message: any field that specifies a target must inherit from the FieldType
		/// class.
		/// </summary>
		public FieldTypeNotSupportedForTargettingFieldsException() : base ("Fields that specify an target MUST inherit FieldType class.") 
		{
		}
		public FieldTypeNotSupportedForTargettingFieldsException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
		{
		}
	} 

	[Serializable]
	public class SelectionOperatorNotSpecifiedException : System.Exception
	{
		/// <summary>
		/// Setting selection parameters without a selection operator would leave the parameters
		/// ignored, so per its message this is refused instead.
		/// </summary>
		public SelectionOperatorNotSpecifiedException() : base ("You are trying to set the selection parameters but did not specify the selection operator. This would cause the parameters to be ignored.") 
		{
		}
		public SelectionOperatorNotSpecifiedException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
		{
		}
	} 

	[Serializable]
	public class TypeMismatchException : System.Exception
	{
		/// <summary>
		/// Arguments run operand name, expected type, expression: ("Qty", "Decimal", "Qty*Price")
		/// says operand Qty cannot be converted to Decimal, the type of the expression Qty*Price.
		/// </summary>
		public TypeMismatchException (string opname, string i_ExpectedResultType, string i_strExpression ) : base ("The operand "+opname+" , can not be converted to type "+i_ExpectedResultType+ " which is the type of the expression: "+i_strExpression) 
		{
		}
		public  TypeMismatchException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class AttemptToModifyUnTargettedFieldException : System.Exception
	{
		/// <summary>
		/// Rule from the message: a field must be added to the target before it is given a new
		/// value, since changing a value that was never read is not allowed.
		/// </summary>
		public AttemptToModifyUnTargettedFieldException (string m) : base ("You are trying to assign a new value to the field " + m + " , without previousely adding it to the target. This means you modify it blindly and that is not allowed. ") 
		{
		}
		public  AttemptToModifyUnTargettedFieldException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class DecimalToIntegerCastFailedException : System.Exception
	{
		/// <summary>
		/// Raised per its text when values coming from the database do not fit a field declared as
		/// Integer; only the class name is given, not the field or the value.
		/// </summary>
		public DecimalToIntegerCastFailedException( string i_strClassName ) : base ( "A field of class " + i_strClassName + " is defined as Integer yet from the database come some out of range values (decimals)." ) 
		{
		}
		public  DecimalToIntegerCastFailedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class DecimalToLongCastFailedException : System.Exception
	{
		/// <summary>
		/// Same case as the Integer variant above but for a field declared as Long; again only the
		/// class name reaches the message.
		/// </summary>
		public DecimalToLongCastFailedException( string i_strClassName ) : base ( "A field of class " + i_strClassName + " is defined as Long yet from the database come some out of range values (decimals)." ) 
		{
		}
		public  DecimalToLongCastFailedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 


	[Serializable]
	public class NoValueAssignedToLogicalPkComponentFieldException : System.Exception
	{
		/// <summary>
		/// Rule from the message: every field that belongs to the logical PK must be assigned a
		/// value, because nullable fields are not allowed in the PK.
		/// </summary>
		public NoValueAssignedToLogicalPkComponentFieldException (string m) : base ("The field " + m + " , belongs to the logical PK and you haven't assigned it a value.NULLABLE fields are not alowed in the PK.") 
		{
		}
		public  NoValueAssignedToLogicalPkComponentFieldException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	
	[Serializable]
	public class FieldObjectNotInitializedException : System.Exception
	{
		/// <summary>
		/// Per its message, a field was declared but not instantiated in the class constructor; m
		/// names that field.
		/// </summary>
		public FieldObjectNotInitializedException (string m) : base ("You declared the field " + m + " , but you did not instantiate it in your class constructor.") 
		{
		}
		public  FieldObjectNotInitializedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class TargetFieldNameEmptyException : System.Exception
	{
		/// <summary>
		/// Two overloads: this one names the class field whose DB target name is empty, the
		/// parameterless one below reports an empty string passed to a target field attribute
		/// without naming a field.
		/// </summary>
		public TargetFieldNameEmptyException (string m) : base ("The DB target field name for class field " + m + " , is empty!") 
		{
		}
		public TargetFieldNameEmptyException () : base ("A target field attribute has an empty string as parameter.Correct that!") 
		{
		}
		public  TargetFieldNameEmptyException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class LinkFieldUnspecifiedException : System.Exception
	{
		/// <summary>
		/// Rule from the message: every RelatedClassAttribute must specify its link field.
		/// </summary>
		public LinkFieldUnspecifiedException () : base ("A RelatedClassAttribute does not specify its link field!!") 
		{
		}
		public  LinkFieldUnspecifiedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class CalculatedFieldOperandArrayMissingException : System.Exception
	{
		/// <summary>
		/// Per its message, a CalculatedFieldAttribute was given null where a string array of
		/// operands was expected.
		/// </summary>
		public CalculatedFieldOperandArrayMissingException() : base ("A CalculatedFieldAttribute received an null parameter instead of a string array!") 
		{
		}
		public  CalculatedFieldOperandArrayMissingException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class TableNameEmptyException : System.Exception
	{
		/// <summary>
		/// Rule from the message: a table name must not be empty; the text asks for the class
		/// attribute to be described again.
		/// </summary>
		public TableNameEmptyException() : base ("The table name is empty. Inacceptable value, redescribe this attribute of the class please!") 
		{
		}
		public  TableNameEmptyException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} // end class TableNameEmptyException

	[Serializable]
	public class PrimaryKeyUnspecifiedException : System.Exception
	{
		/// <summary>
		/// Same rule as the table name above, applied to the primary key name.
		/// </summary>
		public PrimaryKeyUnspecifiedException() : base ("The primary key name is empty. Inacceptable value, redescribe this attribute of the class please!") 
		{
		}
		public  PrimaryKeyUnspecifiedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} // end class PrimaryKeyUnspecifiedException

	[Serializable]
	public class NullFormatProvider : System.Exception
	{
		/// <summary>
		/// Per its message, a format provider must be supplied before DateTime values are handled;
		/// the text is fixed and takes no arguments.
		/// </summary>
		public NullFormatProvider() : base ("Please specify a format provider otherwize we're in  deep shit when working with DateTime values.") 
		{
		}
		public  NullFormatProvider ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} // end class NullFormatProvider

	[Serializable]
	public class FieldTargettedReadUncalledException : System.Exception
	{
		/// <summary>
		/// Order rule from the message: Read(keyvalue) must be called before class fields are read,
		/// and targeted fields must be public so QO can read their metadata.
		/// </summary>
		public FieldTargettedReadUncalledException() : base ("Call Read(keyvalue) first, then try to get the data from class fields! If you did targetted the field then you must have set the access modifier to  PRIVATE for the corresponding field. Make it public for QO to be able to transparently get metadata about the field.") 
		{
		}
		public  FieldTargettedReadUncalledException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class UnproperlyConsultedObjectDeletionAttemptException : System.Exception
	{
		/// <summary>
		/// Rule from the message: an object may be deleted only after all of its fields have been
		/// seen.
		/// </summary>
		public UnproperlyConsultedObjectDeletionAttemptException() : base ("You are trying to delete an object whose fields you haven't seen all. ") 
		{
		}
		public  UnproperlyConsultedObjectDeletionAttemptException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class NoTargetsSpecifiedException : System.Exception
	{
		/// <summary>
		/// Fixed text for a class that yields no targets; the message gives two causes, no target
		/// specified at all or attributes placed on private fields.
		/// </summary>
		public NoTargetsSpecifiedException() : base ("QO: No Targets specified: I am confused....Probable cause: you didn't specify any or you put the attributes on private fields") 
		{
		}
		public  NoTargetsSpecifiedException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class TargetUnspecifiedForOperandClassFieldException : System.Exception
	{
		/// <summary>
		/// Per its message, a class field used as an operand in a DB calculated field expression
		/// has no target specified.
		/// </summary>
		public TargetUnspecifiedForOperandClassFieldException () : base ("QO:  Target unspecified for a class field used as operand into an expression for a DB calculated Field") 
		{
		}
		public  TargetUnspecifiedForOperandClassFieldException( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} // end class TargetUnspecifiedForOperandClassFieldException

	
	[Serializable]
	public class InaccessibleFieldsException : System.Exception
	{
		/// <summary>
		/// Per its message, private fields were used as operands in an expression, so their
		/// properties cannot be consulted.
		/// </summary>
		public InaccessibleFieldsException () : base ("QO: you used PRIVATE fields as operands in an expression How am I supposed to consult their properties?") 
		{
		}
		public  InaccessibleFieldsException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} // end class InaccessibleFieldsException
	
	[Serializable]
	public class UknownOperatorException : System.Exception
	{
		/// <summary>
		/// Per its message, the selection operator is not one of the supported ones; the text
		/// suggests taking operator names from the SelOps enumeration, e.g.
		/// SelOps.Equal.ToString().
		/// </summary>
		public UknownOperatorException () : base ("You have specified an unsupported selection operator. Use SelOps enumaration to play safe. Ex: string s = SelOps.Equal.ToString()") 
		{
		}
		public  UknownOperatorException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class NoOperandsPresentException : System.Exception
	{
		/// <summary>
		/// Per its message, a selection operator was given but no operand was produced for it.
		/// </summary>
		public NoOperandsPresentException () : base ("You have specified a selection operator but did not produce any operand.") 
		{
		}
		public  NoOperandsPresentException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class DevTimeException : System.Exception
	{
		/// <summary>
		/// Fixed text reporting an unsupported type; nothing identifies which type it was.
		/// </summary>
		public DevTimeException () : base ("Unsupported Type. Please contact dev team.") 
		{
		}
		public  DevTimeException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class IncorrectNumberOfOperandsException : System.Exception
	{
		/// <summary>
		/// The field name m is appended at the end of the message, so "Qty" yields "Incorrect
		/// number of operands for the field Qty".
		/// </summary>
		public IncorrectNumberOfOperandsException (string m) : base ("Incorrect number of operands for the field " + m) 
		{
		}
		public  IncorrectNumberOfOperandsException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class DateTimeEqualException : System.Exception
	{
		/// <summary>
		/// Per its message, the '=' and 'IN' operators are not supported for DateTime values on the
		/// database it names, so such a selection is refused.
		/// </summary>
		public DateTimeEqualException () : base ("Oracle does not support '=' and 'IN'  as operators for DateTime type.") 
		{
		}
		public  DateTimeEqualException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class InexistentPropertyException : System.Exception
	{
		/// <summary>
		/// The calculated field's name m is appended to the message; raised per its text when that
		/// field's description names a property that does not exist.
		/// </summary>
		public InexistentPropertyException (string m) : base ("Inexistent property specified in the description of the calculated field " + m) 
		{
		}
		public  InexistentPropertyException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 


	[Serializable]
	public class CalculatedTypeOperandFieldTypeMismatchException : System.Exception
	{
		/// <summary>
		/// Property name first, calculated field second: ("Rate", "Total") says property Rate,
		/// named in the description of calculated field Total, does not inherit from FieldType.
		/// </summary>
		public CalculatedTypeOperandFieldTypeMismatchException (string i_strPropName, string i_strCalcFld ) : base ("The property " + i_strPropName + " ,specified in the description of the calculated field " + i_strCalcFld + " does not inherit from FieldType. This is not allowed.") 
		{
		}
		public  CalculatedTypeOperandFieldTypeMismatchException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class CalculatedFieldsCanNotBeUsedForFiltering : System.Exception
	{
		/// <summary>
		/// Rule from the message: a calculated field computed inside the class cannot be used in
		/// filtering; m names that field.
		/// </summary>
		public CalculatedFieldsCanNotBeUsedForFiltering (string m) : base ("The field " + m + " is a inside-class calculated one, it can not be used in filtering ") 
		{
		}
		public  CalculatedFieldsCanNotBeUsedForFiltering ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class VoidListOfOperandsException : System.Exception
	{
		/// <summary>
		/// Per its message, field m was enlisted for filtering but given no operands.
		/// </summary>
		public VoidListOfOperandsException (string m) : base ("You did not specified the operands for the field " + m + " ,but you enlisted it to be considered for filtering") 
		{
		}
		public  VoidListOfOperandsException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} 

	[Serializable]
	public class EmptyOperandNameException : System.Exception
	{
		/// <summary>
		/// The message reports a syntax error in DB calculated field expressions without naming
		/// which expression or operand was at fault.
		/// </summary>
		public EmptyOperandNameException () : base ("Expression Systax Error. Please review the expression definitions for DB calculated fields.") 
		{
		}
		public  EmptyOperandNameException ( 
			System.Runtime.Serialization.SerializationInfo sinfo, 
			System.Runtime.Serialization.StreamingContext scontext
			) : base ( sinfo, scontext)
			{
			}
	} //end class EmptyOperandNameException
}
