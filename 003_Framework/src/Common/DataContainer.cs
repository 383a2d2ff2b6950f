/*
 * Maps a table onto a serializable base class by reflection. Its instance fields are FieldType
 * wrappers tagged with TargetNameAttribute, and its class carries table, primary-key and
 * auto-increment attributes. Most methods walk the fields of the runtime type, often recursing
 * into nested DataContainer fields, to reset search operations, mark or unmark target columns,
 * build DataTable schemas, convert rows into objects and back, and find changed rows.
 * GetTableStructureBasedOnTargets gives duplicate column names an AliasInDB. The row readers
 * GetObjectFromRow(DataRow, DataContainer) and GetCopyFromRow then use that alias, so the target
 * table must be built before rows are read back. Custom fields live in a companion class, found
 * lazily by name among the loaded assemblies.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Data;
using System.Reflection;
using System.Xml.Serialization;
using System.Resources;

using Framework.FieldTypes;

namespace Framework.Common
{	
	/// <summary>
	/// Copy clones through BinaryFormatter, so this class and every object reachable from its
	/// fields must be serializable, or Copy throws.
	/// </summary>
	[Serializable]
	public class DataContainer 
	{
		#region constants
		 protected const string DEFAULT_STRING= "NIMIC";
		 protected const int DEFAULT_INT= 0;
		 protected const int DEFAULT_DECIMAL= 0;
		 protected const bool DEFAULT_BOOL= false;
		 protected const short DEFAULT_INT16= 0;
		 protected const byte DEFAULT_INT8=0;
		 protected const long DEFAULT_LONG=0;
		#endregion
		 #region declarations
		 public bool Filled;
		 /// <summary>
		 /// Set by SetCustomCondition. ResetSelOpRecursive clears it by looking the field up by
		 /// this exact name, so renaming it makes that lookup return null and the reset throw.
		 /// </summary>
		 protected string customFilterCondition=string.Empty;
		 /// <summary>
		 /// Set to true by AddToTarget and AddCaptionToTarget. In this class only the constructor
		 /// sets it to false; RemoveTarget leaves it as it is.
		 /// </summary>
		 public bool AllAddedToTarget;
		 /// <summary>
		 /// Tied to setPrimaryKey through the SelectDistinct setter, which always sets
		 /// setPrimaryKey to the opposite value.
		 /// </summary>
		 private bool selectDistinct=false;
		 private bool setPrimaryKey=true;
 
		 /// <summary>
		 /// Holds the fields passed to OrderBy. ResetOrderBy clears it on this object only, while
		 /// ResetSelOp and ResetSelSearchNameOp also clear it on every nested container they reach.
		 /// </summary>
		 public FieldType[] _orderby;
		 /// <summary>
		 /// Backs OperationType. GetObjectFromRow sets it to Insert for rows in the Added state and
		 /// to Update for any other state.
		 /// </summary>
		 private OperationTypes xmStoredProcRun=OperationTypes.None;
		 private ObjectRowStateValue xmRowState=ObjectRowStateValue.Unspecified;
		 private DBRelationType  xmParentRelation=DBRelationType.InnerJoin;
		 /// <summary>
		 /// When true, both table builders append an int "ObjectRowState" column, but with
		 /// different default values.
		 /// </summary>
		 private bool bAddObjectRowStateColumn=true;
		 /// <summary>
		 /// Filled lazily by the CustomFieldsData getter, or directly through
		 /// CustomFieldDataInternal.
		 /// </summary>
		 private DataContainer customFieldsData=null;
		 /// <summary>
		 /// Keeps CustomFieldsData from scanning the assemblies more than once. Resetting it to
		 /// false while customFieldsData is null forces a new scan.
		 /// </summary>
		 private bool customFieldsExistenceTested=false;
		#endregion
		#region properties
			   public OperationTypes OperationType 
			   {
					get 
					{
						 return xmStoredProcRun;
					}
					set 
					{  
						 xmStoredProcRun=value;
					}
			   }
			   public DBRelationType DBParentRelation 
			   {
					get 
					{
						return xmParentRelation;
					}
					set 
					{  
						xmParentRelation=value;
					}
			   }
 
			   public ObjectRowStateValue ObjectRowState 
			   {
					get 
					{
						 return xmRowState;
					}
					set 
					{  
						 xmRowState=value;
					}
			   }
			   public bool AddObjectRowStateColumn 
			   {
					get 
					{
						return bAddObjectRowStateColumn;
					}
					set 
					{  
						bAddObjectRowStateColumn=value;
					}
			   }
			   /// <summary>
			   /// The order of calls matters here. SelectDistinct=true followed by
			   /// SetPrimaryKey=true leaves both true, whereas the reverse order leaves
			   /// SetPrimaryKey false.
			   /// </summary>
			   public bool SelectDistinct 
			   {
					get 
					{
						return selectDistinct;
					}
					set 
					{  
						selectDistinct=value;
						//We cannot add primary key with Distinct select
						setPrimaryKey=!value;
					}
			   }
			   public bool SetPrimaryKey 
			   {
					get 
					{
						return setPrimaryKey;
					}
					set 
					{  
						setPrimaryKey=value;
					}
			   }
		#endregion
		

		#region methods
		public DataContainer()
		{
			AllAddedToTarget=false;
			Filled=false;
		}
		
		/// <summary>
		/// Clears every selection operation first and then finds the primary-key field with the
		/// case-insensitive column lookup. It reads the property named in that field's
		/// TargetNameAttribute and calls that property object's Equal method with the id through
		/// reflection. The class needs a PrimaryKeyAttribute matching a public field, and the
		/// property must return a non-null object; otherwise a NullReferenceException is thrown.
		/// </summary>
		public void SearchId(int i_SearchId)
		{
			ResetSelOp();
			FieldInfo f;
			f=GetFieldInfoByColumnName(GetPrimaryKeyName());
			string propName;
			propName=((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).PropertyName;
			object propObj;
			propObj=this.GetType().GetProperty(propName).GetValue(this,null);
			Type tbObj=propObj.GetType();
			tbObj.InvokeMember("Equal",BindingFlags.InvokeMethod,null,propObj,new object[]{i_SearchId});
		}


		/// <summary>
		/// Resets all operations to default
		/// </summary>
		public  void ResetSelOp()
		{
			// Starts at this object and recurses into every nested container, clearing custom
			// conditions, field operations and order-by lists.
			ResetSelOpRecursive(this);
		}
		/// <summary>
		/// Resets the search name operations to default
		/// </summary>
		public  void ResetSelSearchNameOp()
		{
			// Unlike ResetSelOp, it resets only fields that have a search name, and it keeps the
			// custom filter condition.
			ResetSelSearchNameOpRecursive(this);
		}
		public  void ResetOrderBy()
		{
			_orderby=null;
		}

		public  void ResetTargetOrder()
		{
			ResetTargetOrderRecursive(this);
		}
		/// <summary>
		/// Resets all search target order to FieldType.DEFAULT_TARGETORDER
		/// </summary>
		private void ResetTargetOrderRecursive(DataContainer obj) 
		{
	
			FieldInfo[] ci ;
			// GetFields with NonPublic returns private fields declared on the runtime type only.
			// Private fields of base classes, such as customFieldsData, are not visited, so the
			// custom fields object is not reset here.
			ci=obj.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			if (ci==null)
			{
				throw(new NoPublicFieldsFoundException(obj.GetType().Name));
			}
			// FieldType values have their target order reset and nested containers are walked; any
			// other value is ignored. The nested containers must not form a cycle, or this
			// recursion never ends.
			for (int i=0;i<=ci.Length-1;i++)
			{
				object o=ci[i].GetValue(obj);
				if (o!=null)
				{
					if (o is FieldType)
					{
						((FieldType)o).ResetTargetOrder();
					}
					else if  (o is DataContainer)
					{
						ResetTargetOrderRecursive(((DataContainer)o));
					}
				}
			}
		}

		/// <summary>
		/// The custom condition is cleared through reflection on obj's runtime type, which works
		/// because the field is protected and is inherited into that lookup.
		/// </summary>
		private void ResetSelOpRecursive(DataContainer obj) 
		{
			//reset custom filter condition
			obj.GetType().GetField("customFilterCondition",BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance).SetValue(obj,
							string.Empty);

			FieldInfo[] ci ;
			ci=obj.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			if (ci==null)
			{
				throw(new NoPublicFieldsFoundException(obj.GetType().Name));
			}
			for (int i=0;i<=ci.Length-1;i++)
			{
				object o=ci[i].GetValue(obj);
				if (o!=null)
				{
					if (o is FieldType)
					{
						((FieldType)o).ResetSelOp();
					}
					else if  (o is DataContainer)
					{
						ResetSelOpRecursive(((DataContainer)o));
					}
				}
			}
			// Cleared after the children have been walked, so every container visited ends with no
			// order-by list.
			obj._orderby=null;
		}


		/// <summary>
		/// Resets only the fields whose TargetNameAttribute has a non-empty SearchName, leaving the
		/// operations of every other field in place. Every FieldType-valued field must carry a
		/// TargetNameAttribute, or GetValue(0) on the empty attribute array throws
		/// IndexOutOfRangeException.
		/// </summary>
		private void ResetSelSearchNameOpRecursive(DataContainer obj) 
		{
			FieldInfo[] ci ;
			ci=obj.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			if (ci==null)
			{
				throw(new NoPublicFieldsFoundException(obj.GetType().Name));
			}
			for (int i=0;i<=ci.Length-1;i++)
			{
				object o=ci[i].GetValue(obj);
				if (o!=null)
				{
					if (o is FieldType)
					{
						TargetNameAttribute attr=(TargetNameAttribute)ci[i].GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0);
						if (attr.SearchName!=null && attr.SearchName!=string.Empty)
						{
							((FieldType)o).ResetSelOp();
						}
					}
					else if  (o is DataContainer)
					{
						ResetSelSearchNameOpRecursive(((DataContainer)o));
					}
				}
			}
			obj._orderby=null;
		}

		/// <summary>
		/// Keeps the caller's params array itself, so later changes to that array change the
		/// ordering. Calling OrderBy() with no arguments stores an empty array, not null.
		/// </summary>
		public  void OrderBy(params FieldType[] i_VariableLengthFiedTypeParamsList)
		{
			_orderby=new FieldType[i_VariableLengthFiedTypeParamsList.Length];
			_orderby=i_VariableLengthFiedTypeParamsList;

		}

		[XmlIgnoreAttribute()]
		public  FieldType[] OrderByFields
		{
			get
			{
				return _orderby;
			}
			set
			{
				_orderby=value;
			}
		}
		#region AddToTarget
		/// <summary>
		/// Marks only fields whose declared type derives directly from FieldType. A null field is
		/// first replaced by a new instance from its parameterless constructor, so after this call
		/// every such field is non-null. Unlike RemoveTarget, it does not recurse into nested
		/// containers.
		/// </summary>
		public virtual void AddToTarget()
		{
			FieldInfo[] ci ;
			ci=this.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			if (ci==null)
			{
				throw(new NoPublicFieldsFoundException(this.GetType().Name));
			}
			for (int i=0;i<=ci.Length-1;i++)
			{
				if (ci[i].FieldType.BaseType==typeof(FieldType))
				{
					FieldType o=(FieldType)ci[i].GetValue(this);
					if (o==null)
					{
						Type toCreate=ci[i].FieldType;
						ci[i].SetValue(this,Activator.CreateInstance(toCreate));
						o=(FieldType)ci[i].GetValue(this);
					}
					o.AddToTarget();
				}
			}
			AllAddedToTarget=true;
			// Reading CustomFieldsData here can trigger the one-time assembly scan. When a
			// companion class exists, its fields are marked as well.
			if (CustomFieldsData!=null)
				CustomFieldsData.AddToTarget();
		}
 
		
		/// <summary>
		/// Add the search caption to the Target table
		/// </summary>
		public void AddCaptionToTarget()
		{
			// GetFields() without flags returns only public fields, so non-public FieldType fields
			// are skipped here, unlike in AddToTarget. Custom fields are also not marked.
			FieldInfo[] ci ;
			ci=this.GetType().GetFields();
			for (int i=0;i<=ci.Length-1;i++)
			{
				if (ci[i].FieldType.BaseType==typeof(FieldType))
				{
					FieldType oToAdd=(FieldType)ci[i].GetValue(this);
					if (oToAdd==null)
					{
						Type toCreate=ci[i].FieldType;
						ci[i].SetValue(this,Activator.CreateInstance(toCreate));
						oToAdd=(FieldType)ci[i].GetValue(this);
					}
					object[] o=ci[i].GetCustomAttributes(typeof(TargetNameAttribute),false);
				
					// A field whose attribute has ShowName set is added with its SearchName as
					// caption. Fields without the attribute, or with ShowName false, use the plain
					// overload.
					if (o.Length>0 && ((TargetNameAttribute)o[0]).ShowName)
					{
						oToAdd.AddToTarget(((TargetNameAttribute)o[0]).SearchName);
					}
					else 
					{
						oToAdd.AddToTarget();
					}
				}
			}
			AllAddedToTarget=true;
		}
		#endregion

		/// <summary>
		/// The `is` tests match FieldType at any depth of derivation. Each nested container clears
		/// itself through its own RemoveTarget, so the whole tree is unmarked.
		/// </summary>
		public  void RemoveTarget()
		{
			//iterate through the class properties and remove the target flags
			FieldInfo[] ci ;
			ci=this.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			foreach(FieldInfo f in ci)
			{
				object o=f.GetValue(this);
				if (o!=null)
				{
					if (o is FieldType)
					{
						((FieldType)o).RemoveTarget();
					}
					else if (o is DataContainer)
					{
						((DataContainer)o).RemoveTarget();
					}
				}
			}
		}
		#region GetTableStructure
		/// <summary>
		/// Builds a column for every direct FieldType field, whether or not it is in the target.
		/// The class must carry TableName, PrimaryKey and AutoIncrementPrimaryKey attributes, since
		/// each GetValue(0) throws when one is missing. A column named by the primary key must also
		/// exist.
		/// </summary>
		public  DataTable GetTableStructure()
		{
			//get the table name;
			TableNameAttribute a=(TableNameAttribute)this.GetType().GetCustomAttributes(typeof(TableNameAttribute),false).GetValue(0);
			string TableName=a.TableName;
		
			PrimaryKeyAttribute p=(PrimaryKeyAttribute)this.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0);
			
			string PKeyName=p.PrimaryKey;

			AutoIncrementPrimaryKey att=(AutoIncrementPrimaryKey)this.GetType().GetCustomAttributes(typeof(AutoIncrementPrimaryKey),false).GetValue(0);
			bool Incr=att.AutoIncrement;

			DataTable tb=GetTableInternal(TableName);

			tb.PrimaryKey=new DataColumn[]{tb.Columns[PKeyName]};
			tb.Columns[PKeyName].AutoIncrement=Incr;
			// The negative seed keeps locally generated keys away from positive database keys.
			// With the default step of 1, the first two added rows get -10000000 and -9999999.
			if (Incr)
				tb.Columns[PKeyName].AutoIncrementSeed=-10000000;

			return tb;

		}

		/// <summary>
		/// Column names come from TargetName. Each column type is read from the Value property of a
		/// throwaway instance of the field type, so every field type needs a parameterless
		/// constructor and a Value property. Nested containers add no columns.
		/// </summary>
		private  DataTable GetTableInternal(string TableName)
		{   
			DataTable tb=new DataTable(TableName);
			FieldInfo[] members=this.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			foreach(FieldInfo f in members)
			{
				if (f.FieldType.BaseType==typeof(FieldType))
				{
					//get the attribute 
					TargetNameAttribute targetAtt=(TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0);
					//create a new instance of the class and drive the type of tb column from it
					Type t=f.FieldType;
					Object o=Activator.CreateInstance(t,new object[0]);
					DataColumn col=new DataColumn(targetAtt.TargetName,o.GetType().GetProperty("Value").PropertyType);
					if (targetAtt.ShowName)
					{
						col.Caption=targetAtt.SearchName;
					}
					tb.Columns.Add(col);
				}
			}
			if (this.AddObjectRowStateColumn)
			{
				// New rows default to FromDataBase here but to New in the target-based table, so
				// callers must set the state on rows they add.
				DataColumn colObjRowState=new DataColumn("ObjectRowState",typeof(int));
				colObjRowState.DefaultValue=(int)ObjectRowStateValue.FromDataBase;
				tb.Columns.Add(colObjRowState);
			}
			
			return tb;
		}
 
		public DataTable GetTableStructure(string TableName)
		{
			DataTable tb=GetTableStructure();;
			tb.TableName=TableName;
			return tb;
		}

		#endregion
		/// <summary>
		/// Cleared again by ResetSelOp.
		/// </summary>
		public void SetCustomCondition(string condition)
		{
			customFilterCondition=condition;
		}

		/// <summary>
		/// Produces a deep copy, so nested containers and FieldType instances in the copy are
		/// separate objects from the originals.
		/// </summary>
		public virtual DataContainer Copy()
		{
			try
			{
				//copy class using serialization
				System.Runtime.Serialization.IFormatter formatter =new BinaryFormatter();
				//Serialize the Class
				MemoryStream stream1 =new MemoryStream();
				formatter.Serialize(stream1,this);
				// GetBuffer can return an array longer than the bytes written, but Deserialize
				// stops at the end of the serialized graph, so the unused tail is never read.
				byte[] binaryData=stream1.GetBuffer();
				stream1.Close();
				//Deserilize into Copy
				MemoryStream stream2 =new MemoryStream(binaryData);
				DataContainer objCopy=(DataContainer)formatter.Deserialize(stream2);
				stream2.Close();
				//return the copy
				return objCopy;
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}
		#endregion
		#region Reflection

		/// <summary>
		/// Returns MemberInfo based on the given property, as opposed to column, name
		/// </summary>
		public FieldInfo GetFieldInfo(string _PropertyName)
		{
			// Searches public fields whose type derives directly from FieldType and compares the
			// attribute's PropertyName with a case-sensitive match. Fields without the attribute
			// are skipped, and the result is null when nothing matches.
			MemberInfo info=null;
			FieldInfo[] members=this.GetType().GetFields();
			for (int i=0;i<members.Length;i++)
			{
				MemberInfo mi=members[i];
				if (mi.ReflectedType==this.GetType() && members[i].FieldType.BaseType==typeof(FieldType) )
				{
					Object[] att=members[i].GetCustomAttributes(typeof(TargetNameAttribute),false);
					if (att.Length>0 && ((TargetNameAttribute)att[0]).PropertyName==_PropertyName)
					{
						info=members[i];
							break;
					}
				}
			}
			return (FieldInfo)info;
		}
		/// <summary>
		/// Returns MemberInfo based on the given property, as opposed to column, name
		/// </summary>
		/// <param name="_PropertyName">Denotes the name of the field to look for: part of the attribute RelatedClassAttribute</param>
		public FieldInfo GetClassInfo(string _PropertyName)
		{
			// Considers public fields whose type derives directly from CodeDataContainer,
			// LogDataContainer or DataContainer. It returns the first one, in GetFields order,
			// whose RelatedClassAttribute.PropertyName equals the argument, or null.
			MemberInfo info=null;
			FieldInfo[] members=this.GetType().GetFields();
			for (int i=0;i<members.Length;i++)
			{
				if ((members[i].ReflectedType==this.GetType() &&
					members[i].FieldType.BaseType==typeof(CodeDataContainer) )
					|| 
					((members[i].ReflectedType==this.GetType()) &&
					  (members[i].FieldType.BaseType==typeof(Framework.Common.LogDataContainer))))
				{
					Object[] att=members[i].GetCustomAttributes(typeof(RelatedClassAttribute),false);
					if (att.Length>0 && ((RelatedClassAttribute)att[0]).PropertyName==_PropertyName)
					{
						info=members[i];
							break;
					}
				}
				if ((members[i].ReflectedType==this.GetType() && 
					members[i].FieldType.BaseType==typeof(DataContainer)) 
						)
				{    
					//checking for some class attributes
					Object[] att=members[i].GetCustomAttributes(typeof(RelatedClassAttribute),false);
					if (att.Length>0 && ((RelatedClassAttribute)att[0]).PropertyName==_PropertyName)
					{
						info=members[i];
						break;
					}
				}

			}
			return (FieldInfo)info;
		}

		/// <summary>
		/// Unlike GetClassInfo, it applies no field-type filter. Any public field whose
		/// RelatedClassAttribute has a LinkField equal to the argument matches, and the first match
		/// wins.
		/// </summary>
		public FieldInfo GetRelatedBaseClass(string fieldNameRelated)
		{
			MemberInfo info=null;
			FieldInfo[] members=this.GetType().GetFields();
			for (int i=0;i<members.Length;i++)
			{
				Object[] att=members[i].GetCustomAttributes(typeof(RelatedClassAttribute),false);
				if (att.Length>0 && ((RelatedClassAttribute)att[0]).LinkField==fieldNameRelated)
				{
					info=members[i];
					break;
				}

			}
			return (FieldInfo)info;
		}

		#endregion

		#region GetCommonData
		/// <summary>
		/// returns a Fieldinfo classInfo object based on a given column name(found in the TargetAttribute)
		/// </summary>
		public FieldInfo GetFieldInfoByColumnName(string columnName)
		{
			// Compares upper-cased strings, so a lookup for "id" finds a field whose attribute
			// string is "ID". Only public fields are searched. Each FieldType field must carry the
			// attribute, and the result is null when nothing matches.
			FieldInfo info=null;
			FieldInfo[] members=this.GetType().GetFields();
			foreach(FieldInfo f in members)
			{
				if (f.FieldType.BaseType==typeof(FieldType))
				{
					TargetNameAttribute att=(TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0);
					if (att.ToString().ToUpper() == columnName.ToUpper())
  
					{
						info=f;
						break;
					}
				}
			}
			return info;
		}


		/// <summary>
		/// Returns the value of the class field based on a given column name(found in the TargetAttribute)
		/// </summary>
		/// <returns>An object representing the field value, or null if field doesn't exist</returns>
		public object GetFieldValueByColumnName(string columnName)
		{
			// Returns null when no field matches or the matching field is unassigned. When the
			// wrapper holds a value, that value is returned. When the wrapper exists but is not
			// valued, the FieldType wrapper object itself is returned, not null.
			object val=null;
			FieldInfo[] members=this.GetType().GetFields();
			foreach(FieldInfo f in members)
			{
				if (f.FieldType.BaseType==typeof(FieldType) && ((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString().ToUpper()==columnName.ToUpper())
				{
					val=f.GetValue(this);
					if (val!=null && ((FieldType)val).IsValuedAndNotNull)
					{
						val=val.GetType().GetProperty("Value").GetValue(val,null);
					}
					break;
				}
			}
			return val;
		}


		/// <summary>
		/// Returns the value of the primary key field
		/// </summary>
		/// <returns>An object representing the PK field value, or null if field doesn't exist</returns>
		public object GetPrimaryKeyValue()
		{
			// Needs a PrimaryKeyAttribute on the class, otherwise GetValue(0) throws; the
			// case-insensitive lookup does the rest.
			PrimaryKeyAttribute p=(PrimaryKeyAttribute)this.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0);
			return GetFieldValueByColumnName(p.PrimaryKey);
		}
		/// <summary>
		/// Returns the name of the primary key field
		/// </summary>
		public string GetPrimaryKeyName()
		{
			// Unlike GetPrimaryKeyValue, it returns an empty string instead of throwing when the
			// attribute is absent.
			string name=String.Empty;
			Object[] o=this.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false);
			if (o!=null && o.Length>0)
			{
				name=((PrimaryKeyAttribute)o[0]).PrimaryKey;
			}
			return name;
		}

		/// <summary>
		/// Returns the alias of the primary key field, or the primary key name if no alias is defined
		/// </summary>
		public string GetPrimaryKeyAlias()
		{
			// Unassigned fields fail the `is` test and are skipped. For example, a primary key
			// "Id" whose field got the alias "Id1" from CreateColumnsForTableRecursive returns
			// "Id1", while an empty alias keeps "Id".
			string name=String.Empty;
			Object[] o=this.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false);
			if (o!=null && o.Length>0)
			{
				name=((PrimaryKeyAttribute)o[0]).PrimaryKey;
			}
			if (name.Length>0)
			{
				FieldInfo[] members=this.GetType().GetFields();
				foreach(FieldInfo f in members)
				{
					object obj=f.GetValue(this);
					if (obj is FieldType && ((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString().ToUpper()==name.ToUpper())
					{
						if (((FieldType)obj).AliasInDB.Length>0)
						{
							name=((FieldType)obj).AliasInDB;
						}
						break;
					}			
				}
			}
			return name;
		}
		/// <summary>
		/// Returns an empty string when the type has no TableNameAttribute; attributes inherited
		/// from base classes are not searched.
		/// </summary>
		public static string GetTableName(DataContainer objBaseClass)
		{
			string name=String.Empty;
			Object[] o=objBaseClass.GetType().GetCustomAttributes(typeof(TableNameAttribute),false);
			if (o!=null && o.Length>0)
			{
				name=((TableNameAttribute)o[0]).TableName;
			}
			return name;
		}

		public string GetTableName()
		{
			return GetTableName(this);
		}

		public string GetTableDescription()
		{
			string name=String.Empty;
			Object[] o=this.GetType().GetCustomAttributes(typeof(TableNameAttribute),false);
			if (o!=null && o.Length>0)
			{
				name=((TableNameAttribute)o[0]).Description;
			}
			return name;
		}

		#endregion

		/// <summary>
		/// Unlike GetTableStructure, it includes only targeted fields, nested containers included.
		/// It sets the primary key only when that column exists, and seeds auto-increment at
		/// -100000, giving -100000 and -99999 for the first two added rows. Building the table also
		/// changes state, because duplicate names set AliasInDB on the fields.
		/// </summary>
		public DataTable GetTableStructureBasedOnTargets()
		{
			//get the table name;
			TableNameAttribute a=(TableNameAttribute)this.GetType().GetCustomAttributes(typeof(TableNameAttribute),false).GetValue(0);
			string TableName=a.TableName;
		
			PrimaryKeyAttribute p=(PrimaryKeyAttribute)this.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0);
			string PKeyName=p.PrimaryKey;
			
			AutoIncrementPrimaryKey att=(AutoIncrementPrimaryKey)this.GetType().GetCustomAttributes(typeof(AutoIncrementPrimaryKey),false).GetValue(0);
			bool Incr=att.AutoIncrement;

			DataTable tb=GetTableInternalBasedOnTargets(TableName,this);
			if (tb.Columns.Contains(PKeyName))
			{
				tb.PrimaryKey=new DataColumn[]{tb.Columns[PKeyName]};
				tb.Columns[PKeyName].AutoIncrement=Incr;
				if (Incr)
					tb.Columns[PKeyName].AutoIncrementSeed=-100000;
			}
			return tb;
		}
		
		public DataTable GetTableStructureBasedOnTargets(string TableName)
		{
			DataTable tb=GetTableStructureBasedOnTargets();
			tb.TableName=TableName;
			return tb;
		}



		/// <summary>
		/// A table with only the targeted columns are added
		/// </summary>
		private DataTable GetTableInternalBasedOnTargets(string TableName, DataContainer objBaseClass)
		{   
			// Here the row-state column defaults to New, whereas GetTableInternal uses
			// FromDataBase.
			DataTable tb=new DataTable(TableName);
			CreateColumnsForTableRecursive(tb,objBaseClass);
			if (objBaseClass.AddObjectRowStateColumn)
			{
				DataColumn colObjRowState=new DataColumn("ObjectRowState",typeof(int));
				colObjRowState.DefaultValue=(int)ObjectRowStateValue.New;
				tb.Columns.Add(colObjRowState);
			}
			return tb;
		}


		/// <summary>
		/// Fields are visited in GetFields order, and a nested container adds its columns at its
		/// own position. The first field that uses a name keeps it unchanged. An alias already
		/// present, for example from an earlier call, is used as the column name.
		/// </summary>
		private void CreateColumnsForTableRecursive(DataTable tb, DataContainer objBaseClass)
		{
			//Go through all the fields of this object once 
			FieldInfo[] members=objBaseClass.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			foreach(FieldInfo f in members)
			{
				object o=f.GetValue(objBaseClass);
				if (o!=null)
				{   
					if (o is FieldType)
					{
						bool bInTarget=(bool)o.GetType().GetField("InTarget").GetValue(o);
						if (bInTarget)
						{
							string targetName=(string)o.GetType().GetProperty("AliasInDB").GetValue(o,null);
							if (targetName==string.Empty)
							{
								targetName=((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).TargetName;
							}
							if (tb.Columns.Contains(targetName))
							{
								// A duplicate name gets the first free number appended, and the
								// field takes it as its alias, so the row values are read back
								// from its own column. Example: three "Id" fields give "Id",
								// "Id1" and "Id2".
								int n=1;
								while (tb.Columns.Contains(targetName+n)) n++;
								targetName+=n;
								((FieldType)o).AliasInDB=targetName;
							}
							DataColumn col=new DataColumn(targetName,o.GetType().GetProperty("Value").PropertyType);
							tb.Columns.Add(col);
						}
					}
					else if (o is DataContainer)
					{
						CreateColumnsForTableRecursive(tb,(DataContainer)o);
					}
	
				}
			}
		}

		
		#region DataChanges
		/// <summary>
		/// Returns rows whose RowState was added, modified or deleted
		/// </summary>
		public DataTable GetChanges(DataTable tbDatas)
		{
			// Uses the runtime type of this object to decide which columns are compared.
			return GetChanges(tbDatas,this.GetType());
		}

		/// <summary>
		/// Pairs tables with types by position, so the second table is compared by using the second
		/// type. The counts must be equal, or an ApplicationException is thrown.
		/// </summary>
		public static DataSet GetChanges(DataSet dsHolderData,params Type[] cmmObjectsData)
		{
			if (cmmObjectsData.Length!=dsHolderData.Tables.Count)
			{
				throw(new System.ApplicationException("The number in the params objects differs from the number of tables in data set."));
			}
			DataSet dsChanges=new DataSet();
			int index=0;
			foreach (DataTable tb in dsHolderData.Tables)
			{
				dsChanges.Tables.Add(GetChanges(tb,cmmObjectsData[index]));
				index+=1;
			}
			return dsChanges;
		}

		/// <summary>
		/// Returns a table with all rows that were added, modified or deleted
		/// </summary>
		public static DataTable GetChanges(DataTable tbData,Type objType)
		{
			// Clone copies only the schema. Deleted and Added rows are imported as they are, and
			// Unchanged or Detached rows are dropped. A Modified row is kept only when some
			// FieldType-backed column really differs from its original, so a row edited back to
			// its old values is left out. Other columns, such as ObjectRowState, are not compared.
			// Each field's column must exist in the table.
			DataTable tbCopy=tbData.Clone();
			tbCopy.TableName=tbData.TableName;
			bool bColumnsDifferent=false;
			
			//go through the datarow
			Object o;
			FieldInfo[] fi;
			string  colName;
			
			foreach (DataRow dr in tbData.Rows)
			{
				if (dr.RowState==DataRowState.Deleted)
				{
					  tbCopy.ImportRow(dr);
				}
				else if (dr.RowState==DataRowState.Added)
				{
					//we can not compare rows because they have different number of columns
					//or no column can be compared at all
					tbCopy.ImportRow(dr);
				}
				else if (dr.RowState==DataRowState.Modified)
				{
					//find if there is a difference in columns
					o=Activator.CreateInstance(objType,new object[0]);
					fi=o.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
					bColumnsDifferent=false;
					foreach(FieldInfo fInfo in fi)
					{   
						if (fInfo.FieldType.BaseType==typeof(FieldType))
						{
							colName=((TargetNameAttribute)fInfo.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString();
							// Both values null counts as equal. An original null with a current
							// value counts as a change, and a current DBNull against a non-null
							// original fails the Equals test below.
							if (dr.IsNull(tbData.Columns[colName],DataRowVersion.Original))//if the column is null then it should be null
							{   
								if (!dr.IsNull(colName))
								{
									bColumnsDifferent=true;
									break;
								}
								else
									continue;
							}
	
							if (!dr[colName,DataRowVersion.Original].Equals(dr[colName]))
							{
								bColumnsDifferent=true;
								break;
							}

						}
					}
				
					//adding a row to the changes table
					if (bColumnsDifferent)
					{
						tbCopy.ImportRow(dr);
					}
				}
			}
			return tbCopy;
		}
		#endregion
		
		#region TableSetRowValues
		/// <summary>
		/// Get a row containing all column values from a given object only for the targeted columns
		/// and uses the given row to set the values
		/// </summary>
		public void GetRowFromObject(DataContainer objWithValues,Type objType, DataRow row,DataTable dt)
		{
			// For each column of dt it finds a field of objType whose attribute string equals the
			// column name with case-sensitive matching. It reads the property named by that
			// attribute from objWithValues and writes its Value, or DBNull when the wrapper is not
			// valued. Columns without a matching field are left untouched, and that property must
			// return a non-null object.
			try
			{
				//iterate through the class properties
				FieldInfo[] members=objType.GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
				
				foreach(DataColumn cm in dt.Columns)
				{   
					string colName=cm.ColumnName;//the colums of the table must match the TargetAttribute values
					FieldInfo f=this.GetFieldInfoByColumnName(colName,members);
					
					if (f!=null)
					{
						//creating a instance of the property(FieldType  derived)
						object objNew=Activator.CreateInstance(f.FieldType);
						//using the target property name to get extract the value
						string propertyName=((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).PropertyName;
						//using the reflection to call the properties
						object objProp=objWithValues.GetType().InvokeMember(propertyName,BindingFlags.GetProperty,null,objWithValues,null);
						//setting the column
						if ((bool)objProp.GetType().InvokeMember("IsValuedAndNotNull",BindingFlags.GetProperty,null,objProp,null))
						{
							row[colName]= objProp.GetType().InvokeMember("Value",BindingFlags.GetProperty,null,objProp,null);
						}
						else
						{
							row[colName]=DBNull.Value;
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}

		/// <summary>
		/// Matches exactly, with case-sensitive comparison, unlike the public overload; returns
		/// null when no field matches.
		/// </summary>
		private FieldInfo GetFieldInfoByColumnName(string columnName,FieldInfo[] members)
		{
			foreach(FieldInfo f in members)
			{
				if (f.FieldType.BaseType==typeof(FieldType))
				{

					if (((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString()==columnName)
					{
						return f;
					}
				}
			}
			return null;
		}

		#endregion
		#region TableObjectConverting
		/// <summary>
		/// Creates a fresh object and a fresh wrapper for every direct FieldType field, so target
		/// flags, operations and aliases all start at their defaults. Each field's column, named by
		/// its attribute string, must exist in the row's table. Null cells become SetToNULL calls.
		/// </summary>
		public static DataContainer GetObjectFromRow(DataRow dr,Type objType)
		{
			Object o=Activator.CreateInstance(objType,new object[0]);
			FieldInfo[] fi=o.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			foreach(FieldInfo f in fi)
			{
				if (f.FieldType.BaseType==typeof(FieldType))
				{
					string columnName=((TargetNameAttribute)f.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString();
					Type t=f.FieldType;
					Object o1=Activator.CreateInstance(t,new object[0]);

					//get the value type
					Type vType=o1.GetType().GetProperty("Value").PropertyType;

					//setting the value if null
					if (!dr.IsNull(columnName))
					{
						// Some providers return numbers as decimal, which cannot be stored
						// straight into an int property. A value outside the int range throws;
						// a scale such as 12.0m is accepted and a fraction is dropped.
						if (vType==typeof(System.Int32) && dr[columnName].GetType()==typeof(decimal))
						{
							//verifying the integer convert
							if ((decimal)dr[columnName]>int.MaxValue || (decimal)dr[columnName]<int.MinValue)
							{
								throw(new DecimalToIntegerCastFailedException(objType.Name));
							}
							o1.GetType().GetProperty("Value").SetValue(o1,Decimal.ToInt32((decimal)dr[columnName]),null);
						}		
						else if (vType==typeof(System.Int64) && dr[columnName].GetType()==typeof(decimal))
						{
							//verifying the long
							if ((decimal)dr[columnName]>Int64.MaxValue || (decimal)dr[columnName]<Int64.MinValue)
							{
								throw(new DecimalToLongCastFailedException(objType.Name));
							}
							o1.GetType().GetProperty("Value").SetValue(o1,Decimal.ToInt64((decimal)dr[columnName]),null);
						}					
						else if (vType==typeof(decimal) && dr[columnName].GetType()==typeof(Int32))
						{
							// An Int32 or Int64 cell going into a decimal field is converted
							// through its string form, so 5 becomes 5m.
							o1.GetType().GetProperty("Value").SetValue(o1,decimal.Parse(dr[columnName].ToString()),null);
						}
						else if (vType==typeof(decimal) && dr[columnName].GetType()==typeof(Int64))
						{
							o1.GetType().GetProperty("Value").SetValue(o1,decimal.Parse(dr[columnName].ToString()),null);
						}
						else if (vType==typeof(bool))
						{
							//Access
							if (dr[columnName].GetType()==typeof(decimal) || dr[columnName].GetType()==typeof(System.Int32) || dr[columnName].GetType()==typeof(System.Int64) || dr[columnName].GetType()==typeof(short) || dr[columnName].GetType()==typeof(byte) ||dr[columnName].GetType()==typeof(double))
							{
								// A numeric cell going into a bool field maps zero to false and
								// any other value to true, so 2 gives true and 0 gives false.
								// Other cell types are assigned unchanged.
								if (decimal.Parse(dr[columnName].ToString())!=0)
								{
									o1.GetType().GetProperty("Value").SetValue(o1,true,null);
								}
								else
								{
									o1.GetType().GetProperty("Value").SetValue(o1,false,null);
								}
							}
							else
							{
								o1.GetType().GetProperty("Value").SetValue(o1,dr[columnName],null);
							}
						}
						else
						{
							o1.GetType().GetProperty("Value").SetValue(o1,dr[columnName],null);
						}
					}
					else
					{
						o1.GetType().InvokeMember("SetToNULL",BindingFlags.InvokeMethod,null,o1,null);
					}
					f.SetValue(o,o1);
				}
			}
			
			// Any row state other than Added, including Modified and Unchanged, produces Update.
			if (dr.RowState==DataRowState.Added)
			{
				((DataContainer)o).OperationType=OperationTypes.Insert;
			}
			else
			{
				((DataContainer)o).OperationType=OperationTypes.Update;
			}

			return (DataContainer)o;
		}
		/// <summary>
		/// Starts from a copy of objBase, so everything not refilled keeps the template's state.
		/// </summary>
		public static DataContainer GetObjectFromRow(DataRow dr, DataContainer objBase)
		{
			DataContainer objNew=objBase.Copy();
			FieldInfo[] fi=objBase.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
			foreach(FieldInfo f in fi)
			{
				object o=f.GetValue(objBase);
				// Only fields that are in the target and have a non-empty AliasInDB are refilled,
				// from the column named by that alias. Fields without an alias keep their copied
				// values, and nested containers are not visited.
				if (o!=null && o is FieldType && ((FieldType)o).InTarget && ((FieldType)o).AliasInDB!=string.Empty)
				{
					string columnName=((FieldType)o).AliasInDB;
					Type t=f.FieldType;
					Object o1=Activator.CreateInstance(t,new object[0]);

					//get the value type
					Type vType=o1.GetType().GetProperty("Value").PropertyType;
					//setting the value if null
					if (!dr.IsNull(columnName))
					{
						if (vType==typeof(System.Int32) && dr[columnName].GetType()==typeof(decimal))
						{
							//verifying the integer convert
							if ((decimal)dr[columnName]>int.MaxValue || (decimal)dr[columnName]<int.MinValue)
							{
								throw(new DecimalToIntegerCastFailedException(objBase.GetType().Name));
							}
							o1.GetType().GetProperty("Value").SetValue(o1,Decimal.ToInt32((decimal)dr[columnName]),null);
						}		
						else if (vType==typeof(System.Int64) && dr[columnName].GetType()==typeof(decimal))
						{
							//verifying the long
							if ((decimal)dr[columnName]>Int64.MaxValue || (decimal)dr[columnName]<Int64.MinValue)
							{
								throw(new DecimalToLongCastFailedException(objBase.GetType().Name));
							}
							o1.GetType().GetProperty("Value").SetValue(o1,Decimal.ToInt64((decimal)dr[columnName]),null);
						}					
						else if (vType==typeof(decimal) && dr[columnName].GetType()==typeof(Int32))
						{
							o1.GetType().GetProperty("Value").SetValue(o1,decimal.Parse(dr[columnName].ToString()),null);
						}
						else if (vType==typeof(decimal) && dr[columnName].GetType()==typeof(Int64))
						{
							o1.GetType().GetProperty("Value").SetValue(o1,decimal.Parse(dr[columnName].ToString()),null);
						}
						else if (vType==typeof(bool))
						{
							//Access
							if (dr[columnName].GetType()==typeof(decimal) || dr[columnName].GetType()==typeof(System.Int32) || dr[columnName].GetType()==typeof(System.Int64) || dr[columnName].GetType()==typeof(short) || dr[columnName].GetType()==typeof(byte) ||dr[columnName].GetType()==typeof(double))
							{
								if (decimal.Parse(dr[columnName].ToString())!=0)
								{
									o1.GetType().GetProperty("Value").SetValue(o1,true,null);
								}
								else
								{
									o1.GetType().GetProperty("Value").SetValue(o1,false,null);
								}
							}
							else
							{
								o1.GetType().GetProperty("Value").SetValue(o1,dr[columnName],null);
							}
						}
						else
						{
							o1.GetType().GetProperty("Value").SetValue(o1,dr[columnName],null);
						}
					}
					else
					{
						o1.GetType().InvokeMember("SetToNULL",BindingFlags.InvokeMethod,null,o1,null);
					}
					// The copied wrapper is replaced by a fresh instance, so this field's target
					// flag and alias in the result are those of a new object.
					f.SetValue(objNew,o1);
				}
				
			}
			
			if (dr.RowState==DataRowState.Added)
			{
				objNew.OperationType=OperationTypes.Insert;
			}
			else
			{
				objNew.OperationType=OperationTypes.Update;
			}
			
			return objNew;
		}
		/// <summary>
		/// Unlike GetObjectFromRow, it writes into the existing wrappers of the copy, keeping their
		/// flags and aliases, and recurses into nested containers.
		/// </summary>
		public DataContainer GetCopyFromRow(DataRow rowSource)
		{
			//using serialization get a copy of the all class
			DataContainer objToFill=this.Copy();
			//move recursiv through all the classes hierarchy
			SetRowValues(objToFill,rowSource);
			return objToFill;
		}
		#endregion
		#region MergeTables
		/// <summary>
		/// Only public fields are walked here. A targeted field reads the column named by its
		/// alias, or by its TargetName when the alias is empty, and is skipped when that column is
		/// absent. Values are stored raw, without the numeric and bool conversions of
		/// GetObjectFromRow.
		/// </summary>
		private void SetRowValues(DataContainer objBaseClass,DataRow rowSource)
		{
			//get all the fields and iterate
			FieldInfo[] fields=objBaseClass.GetType().GetFields();
			for (int i=0;i<=fields.Length-1;i++)
			{
				object o=fields[i].GetValue(objBaseClass);
				if (o!=null)
				{   
					if (o is FieldType)
					{
						//to be sure we only fill the fields in the target
						if (((FieldType)o).InTarget)
						{
							string aliasName=((FieldType)o).AliasInDB;
							if (aliasName.Length==0)
							{
								aliasName=((TargetNameAttribute)fields[i].GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).TargetName;
							}

							if (rowSource.Table.Columns.Contains(aliasName))
							{
								//set the value
								if (!rowSource.IsNull(aliasName))
								{
									FieldInfo ff;
									// Writes the current and original values straight into the
									// wrapper's backing fields, found by name. Both get the row
									// value and the Value setter is bypassed, and renaming either
									// backing field makes GetField return null.
									ff=o.GetType().GetField("xmFieldValue",BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
									ff.SetValue(o,rowSource[aliasName]);
									ff=o.GetType().GetField("xmOriginalFieldValue",BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
									ff.SetValue(o,rowSource[aliasName]);
									//mark the null field
								}
								else
								{
									// A null cell only sets the null flag and leaves the stored
									// values as they were.
									FieldInfo ff=o.GetType().GetField("xDBNull",BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
									ff.SetValue(o,true);
								}
								// Filled is set on both paths, so a null cell also counts as
								// filled.
								o.GetType().GetProperty("Filled").SetValue(o,true,null);
							}
						}
					}
					else if (o is DataContainer)
					{
						SetRowValues((DataContainer)o,rowSource);
					}
				}
			}
		}
		#endregion
		
		#region CustomFields
		public bool CustomFieldsExistenceTested
		{
			get{return customFieldsExistenceTested;}
			set{customFieldsExistenceTested=value;}
		}
		/// <summary>
		/// Looks up a type named "Framework.Common.CustomFields" plus the table name plus "Class",
		/// so the table "Orders" gives "Framework.Common.CustomFieldsOrdersClass". The lookup
		/// ignores case and runs over every assembly loaded in the current domain, and the first
		/// match is created with its parameterless constructor. Unlike the other lookups, the table
		/// attribute here may be inherited.
		/// </summary>
		public DataContainer CustomFieldsData
		{
			get
			{
				if (customFieldsData==null && !customFieldsExistenceTested)
				{

					//let's check for an existing custom fields class
					//get the object's table name
					Object[] att=this.GetType().GetCustomAttributes(typeof(TableNameAttribute),true);
					if (att.Length>0)
					{
						string tableName=((TableNameAttribute)att.GetValue(0)).TableName;
						Assembly[] a=AppDomain.CurrentDomain.GetAssemblies();
						string typeName="Framework.Common.CustomFields"+tableName+"Class";
						

						try
						{
							foreach (Assembly ass in a)
							{
								Type t=ass.GetType(typeName,false,true);
								if (t!=null) 
								{
									//initialize the customFields class
									customFieldsData=(DataContainer)Activator.CreateInstance(t);
									break;
								}
							}
						}
						catch
						{
							// Any failure, such as a matching type that is not a DataContainer or
							// a throwing constructor, is swallowed and leaves no custom fields.
							customFieldsData=null; //we will not test again the existence
						}
					}
					// Set after every attempt, whether or not a type was found. Assemblies loaded
					// later are therefore not searched unless CustomFieldsExistenceTested is reset
					// to false.
					CustomFieldsExistenceTested=true;
				}
	
				return customFieldsData;
			}
		}
		
		/// <summary>
		/// A non-null value set here is returned by CustomFieldsData without any scan. A null value
		/// set after the scan has run makes the getter return null.
		/// </summary>
		protected DataContainer CustomFieldDataInternal
		{
			get	{return customFieldsData;}
			set {customFieldsData=value;}
		}

		#endregion
	}
}
