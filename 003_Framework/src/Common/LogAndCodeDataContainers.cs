using System; 
using System.Xml.Serialization;
using System.Reflection;
using System.Data.OleDb;
using System.Xml.Schema;

using Framework.FieldTypes;

namespace Framework.Common
{
	/// <summary>
	/// Data container carrying the audit fields: the users and the dates of insertion and of the last update.
	/// </summary>
	[ Serializable ]
	public class LogDataContainer : DataContainer
	{
    /// <summary>
    /// Each audit field carries a TargetName attribute that maps it to a column; the mapping layer
    /// reads these attributes by reflection, so the attribute has to stay on the public field, not
    /// on the property.
    /// </summary>
    [ TargetName( "InsUsr", true, "UserInsert") ]
    public FieldTypeInteger xUserInsert;

    [ TargetName( "UpdUsr", true, "UserUpdate") ]
    public FieldTypeInteger xUserUpdate;

    [ TargetName( "InsDt", true, "DataInsert") ]
    public FieldTypeDateTime xDataInsert;

    [ TargetName( "UpdDt", true, "DataUpdate") ]
    public FieldTypeDateTime xDataUpdate;

		public LogDataContainer()
		{
		}
    /// <summary>
    /// XmlIgnore keeps the property out of XML serialization so each value is written once, through
    /// the public field, and not a second time through its wrapper.
    /// </summary>
    [ XmlIgnore() ]
    public FieldTypeInteger UserInsert
    {
      // The getter creates the field object on first access, so callers can chain calls on it
      // without checking for null, and a field that was never touched stays null until then.
      get
      {
        if( xUserInsert == null )
        {
          xUserInsert = new FieldTypeInteger();
        }

        return xUserInsert;
      }
      set
      {
        xUserInsert = value;
      }
    }
    [ XmlIgnore() ]
    public FieldTypeInteger UserUpdate
    {
      get
      {
        if( xUserUpdate == null )
        {
          xUserUpdate = new FieldTypeInteger();
        }

        return xUserUpdate;
      }
      set
      {
        xUserUpdate = value;
      }
    }
    [ XmlIgnore() ]
    public FieldTypeDateTime DataInsert
    {
      get
      {
        if( xDataInsert == null )
        {
          xDataInsert = new FieldTypeDateTime();
        }

        return xDataInsert;
      }
      set
      {
        xDataInsert = value;
      }
    }

    [ XmlIgnore() ]
    public FieldTypeDateTime DataUpdate
    {
      get
      {
        if( xDataUpdate == null )
        {
          xDataUpdate = new FieldTypeDateTime();
        }

        return xDataUpdate;
      }
      set
      {
        xDataUpdate = value;
      }
    }

	} // end class LogDataContainer

[ Serializable ]
  public class CodeDataContainer : LogDataContainer
  {
    [ TargetName( "code", false, "CodeID") ]
    public FieldTypeInteger xCodeID;

    protected bool bSaveAsGeneral = false;

    public CodeDataContainer()
      : base()
    {
    }
    /// <summary>
    /// Builds a query-style object whose code condition depends on the class's TableName attribute.
    /// When no such attribute is present, only an exact match on the given code is used.
    /// </summary>
    public CodeDataContainer( int i_CodeID )
      : base()
    {
      bool bGeneralTable = false;
      // The attribute is looked up on the runtime type with inherit set to false, so a subclass
      // without its own TableName attribute is treated as a non-general table even when a base
      // class carries one.
      object[] attributes = GetType().GetCustomAttributes( typeof( TableNameAttribute ), false );
      if( attributes != null && attributes.Length > 0 )
      {
        bGeneralTable = ( (TableNameAttribute)attributes[ 0 ] ).GeneralTable;
      }

      // this means that the id of a document pertaining to a certain company can be picked
      // from another company
      if( bGeneralTable == true )
      {
        // For a general table the condition also accepts -1. For example, new X(5) matches rows
        // whose code is 5 or -1.
        CodeID.In( i_CodeID, -1 );
      }
      else
      {
        CodeID.Equal( i_CodeID );
      }
    }
    [ XmlIgnore() ]
    public FieldTypeInteger CodeID
    {
      get
      {
        if( xCodeID == null )
        {
          xCodeID = new FieldTypeInteger();
        }

        return xCodeID;
      }
      set
      {
        xCodeID = value;
      }
    }


    /// <summary>
    /// This is true only when both the flag has been set and the runtime type's TableName attribute
    /// marks the table as general. Setting it on a non-general class has no effect on reads.
    /// </summary>
    public bool SaveForAllCompanies 
    {
      get
      {
        bool bGeneralTableAux = false;
        if( bSaveAsGeneral )
        {
          object[] attributes = GetType().GetCustomAttributes( typeof( TableNameAttribute ), false );
          if( attributes != null && attributes.Length > 0 )
          {
            bGeneralTableAux = ( (TableNameAttribute)attributes[ 0 ] ).GeneralTable;
          }
        }

        // The flag is tested a second time here, as the attribute lookup above only runs
        // when the flag is set.
        if( bSaveAsGeneral )
        {
          return bGeneralTableAux;
        }
        else
        {
          return false;
        }
      }
      set
      {
        bSaveAsGeneral = value;
      }
    }
  }; // end class CodeDataContainer

/// <summary>
/// role: hold an object and its corresponding DB table name, with a view to bind the two on the lower
///       level of DAO
/// </summary>
[ Serializable ]
public struct BaseStruct
{
  /// <summary>
  /// The layer binds this object to the table named below. Being a struct, copying a BaseStruct
  /// copies only the reference to the container, not the container itself.
  /// </summary>
  public DataContainer BaseObject;
  public string TableName;

  public BaseStruct( DataContainer _baseObject, string _tableName )
  {
    this.BaseObject = _baseObject;
    this.TableName = _tableName;
  }
} // end struct BaseStruct

} // end namespace Framework.Common
