/*
 * Builds SQL Server queries and stored-procedure calls by reflecting over attributed
 * data-container objects, runs them, and maps the results back into objects or DataTables. For
 * reads, BuildNode walks an object and its related objects into an XmlDocument of Table, Field and
 * Relationship nodes, adding WHERE text and parameters to the shared command as it goes.
 * ParseTreeForSelectClause and the Build methods then turn that tree into SELECT, FROM and ORDER
 * BY text. Writes turn fields marked with OperationInfoFields into positional stored-procedure
 * parameters and run them inside a transaction. Connection, command, reader, tree and builder
 * collections are instance fields shared by every step. After BeginTransaction, all methods reuse
 * one connection and one command.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Reflection;
using ObroVik.Dal.Xdo;
using Framework.FieldTypes;
using Framework.Common;

namespace Framework.DataAccess
{

	#region Class DataAccessComponent Definition
	/// <summary>
	/// Each instance holds the state of one operation at a time in its fields. The three
	/// constructors differ only in whether the user id and code id start at -1, and every
	/// constructor also empties the static mConnStr.
	/// </summary>
	public class DataAccessComponent
	{
		/// <summary>
		/// Raised once per stored-procedure write by ExecuteOperationInternal through
		/// RaiseBaseClassSavedEvent. It fires after the command has run and before custom-field
		/// values are saved.
		/// </summary>
		public event BaseClassSaved	BaseClassSaved;

		#region attributes
        /// <summary>
        /// When true, and only if BaseClassSaved has a subscriber, the value of every non-input
        /// parameter is written back onto the saved object and also passed in the event arguments.
        /// </summary>
        private bool bReadOutputParams = false;

		/// <summary>
		/// BuildNode sets these in lower case from the TableNameAttribute and PrimaryKeyAttribute
		/// of each class it visits. After a walk that includes related classes, they hold the
		/// values of the last class visited. SetCustomFieldParameters uses mTableName as its
		/// parameter prefix.
		/// </summary>
		internal string							mTableName					;
		internal string							mPrimaryKey					;
		private string							_strOrderBy					;
		/// <summary>
		/// Shared by all instances. Every constructor sets it to empty, and the ConnectionString
		/// getter overwrites it from the ConnString setting on each read.
		/// </summary>
		internal static string					mConnStr					;
		/// <summary>
		/// Runtime type of the object BuildNode is currently walking; strClassName holds its name.
		/// </summary>
		internal System.Type										type	=	null	;
		/// <summary>
		/// Builder tree whose root is the Table node of the object being read.
		/// ParseTreeForSelectClause later appends Route nodes to it, and
		/// InstantiateFieldsAndFillThemFromDataReader walks it again after execution, so it must
		/// stay intact until the reader is done. Reset replaces it with a new document.
		/// </summary>
		internal System.Xml.XmlDocument								xdoc					;
		/// <summary>
		/// BuildRelationshipNode increments this when a related object has the same class as the
		/// node it hangs from, and sets it back to 0 otherwise.
		/// </summary>
		internal int							selfref				=	0	;
		/// <summary>
		/// Source of the table aliases table0, table1 and so on. Reset(false) keeps the counter
		/// running, so the statements of a batched read get distinct aliases and therefore distinct
		/// parameter names on the one command.
		/// </summary>
		internal int							mintTableAlias			=	0	;
		/// <summary>
		/// Operand values, in the order BuildNode added them as parameters. BuildQueryCommand adds
		/// them again when it reuses the cached command text.
		/// </summary>
		internal ArrayList						mSearchParVal			;
		/// <summary>
		/// Map from alias to table name, filled by ParseTreeForSelectClause. StringDictionary.Add
		/// rejects a duplicate key, and the alias counter keeps duplicates from arising.
		/// </summary>
		internal StringDictionary				mFrom					;
		/// <summary>
		/// Join chains, one per table that has Field nodes. A chain that extends a stored chain
		/// replaces it, and BuildFromClause splits the chains and merges them.
		/// </summary>
		internal StringCollection				mRoutes					;
		internal StringCollection				mWhere					;
		internal string							mObjectName				;
		/// <summary>
		/// Reset sets this and BuildQueryCommand clears it. While it is true, the command text is
		/// always rebuilt rather than taken from mSelCmdText.
		/// </summary>
		internal bool							reset					;
		internal string							strClassName			;
		/// <summary>
		/// CreateConnection creates the connection and command for each operation, or
		/// BeginTransaction creates them once and keeps them while bTransactionRunning is true.
		/// dtRdr is the reader from which FillData, InstantiateFieldsAndFillThemFromDataReader and
		/// SetCustomFieldClass read the current row.
		/// </summary>
		internal SqlConnection					cn						;
		internal SqlDataReader					dtRdr					;
		internal SqlDataAdapter					dtAdt;
		/// <summary>
		/// The last search parameter built. BuildNode and SetCustomFieldParameters both reuse this
		/// field while adding parameters.
		/// </summary>
		internal SqlParameter					olepar;

		/// <summary>
		/// BuildNode and SetCustomFieldParameters add search parameters straight to this command,
		/// so it has to exist before the tree is built. That is why InitializeSelect creates it, or
		/// clears it, first.
		/// </summary>
		private SqlCommand						cmd						;
		/// <summary>
		/// WHERE conditions gathered by BuildNode, joined with AND and kept without the WHERE
		/// keyword. An empty string means there is no WHERE clause, which GetCustomCondition also
		/// checks.
		/// </summary>
		internal string							strcond					;
		
		private int								mUserId			=	-1	;

		private int								mCodeID			=	-1	;
		/// <summary>
		/// Cache of the last SELECT text built; BuildQueryCommand uses it while reset is false.
		/// </summary>
		private string							mSelCmdText				;
		/// <summary>
		/// Copied from the container's SelectDistinct before each build, and makes
		/// BuildSelectClause emit SELECT distinct.
		/// </summary>
		private bool							SelectDistinct		=	false	;
		/// <summary>
		/// Aggregate expressions collected by SynthInfo; they are appended after the plain targets
		/// in the select list.
		/// </summary>
		private string							_strSyntSelect		=	string.Empty;

		public static string ConnectionString
		{
			get
			{
				// The ConnString setting is read again on every access and stored in mConnStr
				// before being returned.
				mConnStr = new SqlServerConnectionString("ConnString").GetValue();
				return mConnStr;
			}
			set { mConnStr = value; }
		}

		public int UserID
		{
			get { return mUserId; }
			set { mUserId = value; }
		}
		public int CodeID
		{
			get { return mCodeID; }
			set { mCodeID = value; }
		}
		
		//flag for signal if it is a transacted operation
		protected bool bTransactionRunning			= false ;

		/// <summary>
		/// When true, BuildRelationshipNode calls AddToTarget on the Id of each related object
		/// before walking it, so that key is selected as well. Reset sets it back to false.
		/// </summary>
		internal	bool							addimplicittargets;

		//order by fields
		private FieldType[]						OrderByParams;
		/// <summary>
		/// OrderByParams lists the sort fields in priority order, and orderByStrings has one slot
		/// per entry. BuildNode finds a field's slot by GUID, and ParseTreeForSelectClause writes
		/// "alias.column ASC" or "alias.column DESC" into that slot.
		/// </summary>
		private	string[]						orderByStrings;

		//custom fields
		private string customConditions=string.Empty;
		/// <summary>
		/// One row per selected column: the select-list expression, its sort order, the CLR type
		/// name, the reader column name, the alias used as caption, whether it is a custom field,
		/// and that field's property name. GetContainerTable builds DataTables from it and
		/// SelectContainsCustomFields inspects it.
		/// </summary>
		private DataTable targetsSorted;
		/// <summary>
		/// Holds one targetsSorted table per statement of a batched read, at the statement's index.
		/// </summary>
		private DataSet dsTargetsSorted;


		//SP name
		private string OperationName=string.Empty;

		#endregion

		#region Constructors
		public DataAccessComponent(int i_UserId, int i_CodeID)
		{
			mUserId					=	i_UserId			;
			mCodeID					=	i_CodeID			;
			mFrom					=	new StringDictionary()		;
			mRoutes					=	new StringCollection()		;
			mWhere					=	new StringCollection()		;
			strcond					=	string.Empty				;
			mSearchParVal			=	new ArrayList()				;
			addimplicittargets		=	false						;
			_strOrderBy				=	string.Empty				;
			mConnStr				=	string.Empty				;
			xdoc					=	new XmlDocument()			;
			selfref					=	0							;
			reset					=	false						;
		}

		/// <summary>
		/// Leaves mCodeID at -1, so writes of a CodeDataContainer other than deletes are refused.
		/// </summary>
		public DataAccessComponent(int i_UserId)
		{
			mUserId					=	i_UserId			;
			mFrom					=	new StringDictionary()		;
			mRoutes					=	new StringCollection()		;
			mWhere					=	new StringCollection()		;
			strcond					=	string.Empty				;
			mSearchParVal			=	new ArrayList()				;
			addimplicittargets		=	false						;
			_strOrderBy				=	string.Empty				;
			mConnStr				=	string.Empty				;
			xdoc					=	new XmlDocument()			;
			selfref					=	0							;
			reset					=	false						;
		}

        /// <summary>
        /// Leaves both ids at -1. Only reads, deletes, and writes of containers that are neither
        /// log nor code containers pass the id checks.
        /// </summary>
        public DataAccessComponent()
		{
			mUserId					=	-1							;
			mFrom					=	new StringDictionary()		;
			mRoutes					=	new StringCollection()		;
			mWhere					=	new StringCollection()		;
			strcond					=	string.Empty				;
			mSearchParVal			=	new ArrayList()				;
			addimplicittargets		=	false						;
			_strOrderBy				=	string.Empty				;
			mConnStr				=	string.Empty				;
			xdoc					=	new XmlDocument()			;
			selfref					=	0							;
			reset					=	false						;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Clears all per-query state. ClearCollections runs first and, outside a transaction,
		/// disposes the command and connection, so a caller must create a new connection after
		/// Reset. Passing false for resetMinTables keeps the alias counter running across the
		/// statements of one batch.
		/// </summary>
		private void Reset(bool resetMinTables)
		{
			ClearCollections();
			_strOrderBy				=	string.Empty				;
			mFrom					=	new StringDictionary()		;
			mRoutes					=	new StringCollection()		;
			mWhere					=	new StringCollection()		;
			mSearchParVal			=	new ArrayList()				;
			OrderByParams			=	null						;
			orderByStrings			=	null						;
			xdoc					=	new XmlDocument()			;
			strcond					=	string.Empty				;
			addimplicittargets		=	false						;
			selfref					=	0							;
            if(resetMinTables)
				mintTableAlias          =	0							;
			// Forces the next BuildQueryCommand to rebuild its text instead of reusing
			// mSelCmdText.
			reset					=	true						;
			mSelCmdText				=	string.Empty				;
            _strSyntSelect			=	string.Empty				;
			customConditions		=	string.Empty				;
		}

        private void Reset()
		{
			Reset(true);
		}

		private void ClearCollections()
		{
			mFrom					=	null						;
			mRoutes					=	null						;
			mWhere					=	null						;
			xdoc					=	null						;
			// Inside a transaction, the command and connection belong to the transaction and must
			// outlive each single read.
			if (!bTransactionRunning)
			{
				if (cmd != null)
					cmd.Dispose();
				if (cn != null)
				{
					cn.Close();
					cn.Dispose();
				}
			}
		}

		/// <summary>
		/// Joins the orderByStrings slots into an ORDER BY clause appended to _strOrderBy, which
		/// Reset must already have emptied. Example: {"table0.name ASC", "table1.created DESC"}
		/// first gives "table0.name ASC, table1.created DESC, ". Substring then drops the last two
		/// characters, and Insert puts " ORDER BY " in front.
		/// </summary>
		internal void BuilOrderByClause()
		{
			if(orderByStrings != null)
			{
				for(int i=0;i<orderByStrings.Length;i++)
				{
					_strOrderBy=_strOrderBy + orderByStrings[i]+", ";
				}
				_strOrderBy							=	_strOrderBy.Substring(0, _strOrderBy.Length-2)	;
				_strOrderBy							=	_strOrderBy.Insert(0," ORDER BY ")				;
			}
		}

		/// <summary>
		/// The first call stores its expression alone and later calls append after ", ", giving a
		/// comma-separated list with no trailing separator.
		/// </summary>
		private void SynthInfo(string s)
		{
			if(""==_strSyntSelect)
			{
				_strSyntSelect = s;
				return;
			}
			_strSyntSelect = _strSyntSelect + ", " + s;
		}
		
		/// <summary>
		/// Creates a fresh targetsSorted for a single-statement read. Sorting the default view on
		/// Order is what puts GetContainerTable's columns and BuildSelectClause's targets in
		/// TargetOrder sequence.
		/// </summary>
		internal void CreateTableTargets()
		{
			targetsSorted=new DataTable();
			targetsSorted.Columns.Add(new DataColumn("Target",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("Order",typeof(int)));
			targetsSorted.Columns.Add(new DataColumn("ColumnType",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("ColumnName",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("Alias",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("IsCustomField",typeof(bool)));
			targetsSorted.Columns.Add(new DataColumn("PropertyName",typeof(string)));
			targetsSorted.DefaultView.Sort="Order";
		}


		/// <summary>
		/// Same layout as the overload above, but it also stores the table in dsTargetsSorted. The
		/// batched read therefore finds the column layout of statement i at Tables[i];
		/// InitializeSelect(BaseStruct[]) creates dsTargetsSorted anew so that indexes start at 0.
		/// </summary>
		internal void CreateTableTargets(int i)
		{
			targetsSorted=new DataTable();
			targetsSorted.Columns.Add(new DataColumn("Target",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("Order",typeof(int)));
			targetsSorted.Columns.Add(new DataColumn("ColumnType",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("ColumnName",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("Alias",typeof(string)));
			targetsSorted.Columns.Add(new DataColumn("IsCustomField",typeof(bool)));
			targetsSorted.Columns.Add(new DataColumn("PropertyName",typeof(string)));
			targetsSorted.DefaultView.Sort="Order";
			if(dsTargetsSorted==null)
				dsTargetsSorted=new DataSet();
			dsTargetsSorted.Tables.Add(targetsSorted);
		}
		#endregion

		#region building

		#region parsing code

		//
		// traverse the classes using each classes attributes to produce
		// a builder code tree and relational dictionaries
		//
		#region building the tree
		internal XmlNode BuildNode(XmlNode i_parentNode, Object i_type)
		{
			// Builds one Table element for i_type with Class, ObjectName, Name, PK and a new alias
			// such as table0. It then adds a Field element for each public field whose FieldType
			// value is targeted, filtered, sorted or aggregated, and a Relationship element for
			// each non-null related object. Along the way it appends conditions to strcond and
			// parameters to cmd. The returned node is not attached to anything; the caller appends
			// it.
			string strrel=string.Empty;		// store the types relationship type
			type						=	i_type.GetType()							;
			strClassName				=	type.Name								;

			//	Deal with attributes attached to the class instance, including table path
			object[]				atts = type.GetCustomAttributes(false)					;
			// Only TableNameAttribute and PrimaryKeyAttribute matter here. Both names are
			// lower-cased, so the FROM clause and the PK node use lower-case names.
			foreach (object	i in atts)
			{

				Type at											=	i.GetType()				;
				if (at == typeof(TableNameAttribute))
					mTableName									=	((TableNameAttribute)i).ToString().ToLower();
				if (at == typeof(PrimaryKeyAttribute))
					mPrimaryKey									=	((PrimaryKeyAttribute)i).ToString().ToLower()	;
				}
			//	Check that primary key attribute specified in target class
			if(mPrimaryKey == null || mPrimaryKey==String.Empty)
				throw new Exception("Framework: Use PrimaryKeyAttribute to specify the freakin' primary key field!");
			//	Create xml branch for current table
			XmlNode					inode						=	xdoc.CreateElement("Table");
			//	Get the class
			XmlElement				ielem						=	xdoc.CreateElement("Class");
			//	Create the text value for node
			XmlText					itext						=	xdoc.CreateTextNode(i_type.GetType().Name);
			//	Append text to node
			ielem.AppendChild(itext);
			//	Append this element to top level objects class node for table
			inode.AppendChild(ielem);
			//	Create the object name element to hold the current object name
			ielem									 			=	xdoc.CreateElement("ObjectName");
			//	Place current objects name in text value to reflect object path in XML
			itext												=	xdoc.CreateTextNode(mObjectName);
			//	Append object path to document
			ielem.AppendChild(itext);
			//	Append object path for this table to this node branch
			inode.AppendChild(ielem);
			//	Create table name node
			ielem												=	xdoc.CreateElement("Name");
			//	Set text for table according to top level attribute 
			itext												=	xdoc.CreateTextNode(mTableName);
			//	Append table name to document
			ielem.AppendChild(itext);
			//	Append table name to this branch
			inode.AppendChild(ielem);
			//	Create element to hold the name of the primary key
			ielem												=	xdoc.CreateElement("PK");
			//	Set document level primary key attribute value into local variable
			itext												=	xdoc.CreateTextNode(mPrimaryKey);
			//	Append the primary key to document
			ielem.AppendChild(itext);
			//	Append primary key attribute to branch
			inode.AppendChild(ielem);
			//	Set name of alias from the internal table counter
			string aliasName									=	"table" + mintTableAlias++;
			//	Create in document alias
			ielem												=	xdoc.CreateElement("Alias");
			//	Store value of alias in local variable to pass to Xml
			itext												=	xdoc.CreateTextNode(aliasName);
			//	Append the alias to the document
			ielem.AppendChild(itext);
			//	Append the alias to the current objects branch
			inode.AppendChild(ielem);
			//	Get fields as local variable to avoid repeated interogation of the framework for the array
			System.Reflection.FieldInfo[]	ifields					=	i_type.GetType().GetFields();
			//	Set the detector booleans to toggle the condition test
			bool							boolTargetField			=	false	;	
			// These detector flags decide whether a Field node is emitted. They are recomputed for
			// each non-null TargetName field and cleared when the field value is null.
			bool							boolHasOperator			=	false	;
			bool							boolOrderByField		=	false	;
			bool							boolSyntF				=	false	;
			//	Arry of attributes in class instance representing the current class instance
			Object[]						attrs					=	null	;
			//	Declare orderby index
			int								intOrderBy				=	-1		;
			//	Declare NOT flag
			bool							NOT						=	false	;
			
			// GetFields() without binding flags returns only public fields, so non-public
			// FieldType members never take part in a query.
			for (int j = 0;j<= ifields.Length - 1; j++)
			{
				attrs								=	(ifields[j].GetCustomAttributes(true))	;
				foreach(object	it in attrs)
				{
					Type attType					=	it.GetType()			;
					// Both attribute kinds also reach the condition code further down. There, only
					// a value whose class derives directly from FieldType supplies a selection
					// operator.
					if((attType==typeof(TargetNameAttribute))||(attType == typeof(RelatedClassAttribute)))
					{
						// The attribute's text. It is used as the column name in conditions and as
						// the second half of the parameter prefix.
						string strRel				=	it.ToString();

						//we need to initialize the detectors
						string synFlags				=	string.Empty;
						string targetName			=	string.Empty;
						string alias				=	string.Empty;
						// NOT applies per field. It is cleared here and is taken from the field
						// value only when a Field node is built.
						NOT							=	false;

						//do we want to annotate this object as part of the search target data
						// get the string target for the data
						if (attType == typeof(TargetNameAttribute))
						{
							//Capture the object
							Object objCheckInTarget				=	ifields[j].GetValue(i_type)				;
							//Do not build xml from null objects
							if (objCheckInTarget == null)
							{
								//reset our test conditions to non-synthetic
								boolTargetField					=	false	;
								boolHasOperator					=	false	;
								boolOrderByField				=	false	;
								boolSyntF						=	false	;
							}
							else
							{
								// Runtime resolution of the field- the library throws a 
								// specialized exception when the field type does not support targetting
								FieldInfo				finfo		=	ifields[j].FieldType.GetField("InTarget", BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public);
								// The field's declared type must have an InTarget member;
								// otherwise the type cannot be targeted and
								// FieldTypeNotSupportedForTargettingFieldsException is thrown.
								if (finfo == null)
								{
									throw new FieldTypeNotSupportedForTargettingFieldsException();
								}
								// set detector
								boolTargetField						=	((FieldType)objCheckInTarget).InTarget?true:false;
								boolHasOperator						=	(((FieldType)objCheckInTarget).SelectionOperator != string.Empty)?true:false;
								// The field's position in OrderByParams, or -1 when it is not a
								// sort field. This becomes the index written into the OrderByField
								// text below.
								intOrderBy							=	GetPositionInOrderBy((FieldType)objCheckInTarget);
								boolOrderByField					=	(intOrderBy >= 0)?true:false;
								boolSyntF							=	((FieldType)objCheckInTarget).GetSyntheticInfo();
							}
							//	Only create fields for targets and things 
							//	with synthetic information attached
							if (boolHasOperator||boolTargetField||boolOrderByField||boolSyntF)
							{
								//
								// create field node
								ielem								=	xdoc.CreateElement("Field");
								//	Append field as part of current object level branch
								inode.AppendChild(ielem);
								// Only a targeted field gets SelOrder, ColumnType and a non-empty
								// Name. A field that is only filtered, sorted or aggregated still
								// gets a Field node, but with an empty Name.
								// ParseTreeForSelectClause keeps such a node out of the select
								// list while still reading its OrderByField.
								XmlElement childElem;
								//	Append the selection oder element if the field is a target
								if (boolTargetField)
								{
									//	Create element order in select
									XmlElement orderElem			=	xdoc.CreateElement("SelOrder");
									//	Set value of element
									XmlText orderTxt				=	xdoc.CreateTextNode(((FieldType)objCheckInTarget).TargetOrder.ToString());
									//	Append text to element
									orderElem.AppendChild(orderTxt);
									//	Append element to field
									ielem.AppendChild(orderElem);

									//	Repeat for column type to ensure objects properly built by data layer
									orderElem						=	xdoc.CreateElement("ColumnType");
									// The full name of the Value property's type, such as
									// System.Int32. GetContainerTable resolves it with
									// Type.GetType to type the DataTable column.
									orderTxt						=	xdoc.CreateTextNode(objCheckInTarget.GetType().GetProperty("Value").PropertyType.FullName);
									orderElem.AppendChild(orderTxt);
									ielem.AppendChild(orderElem);

									//	Set targetname to attribute value
									targetName						=	it.ToString();
								}

								//	Check alias
								if ((string)objCheckInTarget.GetType().GetProperty("AliasInDB").GetValue(objCheckInTarget, null) != string.Empty)
									alias							=	(string)objCheckInTarget.GetType().GetProperty("AliasInDB").GetValue(objCheckInTarget, null);

								//	Create xml element naming target
								childElem							=	xdoc.CreateElement("Name");
								//	Create target object node
								itext								=	xdoc.CreateTextNode(targetName);
								//	Append target to element
								childElem.AppendChild(itext);
								//	Append target to field
								ielem.AppendChild(childElem);
								//	Create element targetting class field
								childElem							=	xdoc.CreateElement("ClassField");
								//	Create xml text to hold target field
								itext								=	xdoc.CreateTextNode(ifields[j].Name);
								//	Append class to element
								childElem.AppendChild(itext);
								//	Append class to field
								ielem.AppendChild(childElem);
								//	Create xml element to hold target field alias
								childElem							=	xdoc.CreateElement("Alias");
								//	Create xml text to hold tagret alias
								itext								=	xdoc.CreateTextNode(alias);
								//	Append target alias to element
								childElem.AppendChild(itext);
								//	Append target alias to field
								ielem.AppendChild(childElem);
								//	Take the not flag of the field
								NOT									=	((FieldType)objCheckInTarget).NOT;
							
								//	Begin the processing for order by if the order by flag
								if (boolOrderByField)
								{
									//	Start by initializing a string to hold the order by
									string	sortDirection					=	((FieldType)objCheckInTarget).OrderBy == 0?"ASC":"DESC"	;
									childElem						=	xdoc.CreateElement("OrderByField");
									// Encoded as position|direction|column. For example, position
									// 1, OrderBy 1 and column created give "1|DESC|created", which
									// ParseTreeForSelectClause turns into "table0.created DESC" in
									// slot 1. Any OrderBy value other than 0 means DESC.
									itext							=	xdoc.CreateTextNode(intOrderBy.ToString() + "|" + sortDirection + "|" + it);
									childElem.AppendChild(itext);
									ielem.AppendChild(childElem);
								}
								// Process synthetic flags
								//	if the target is a synthetic field
								if (boolSyntF)
								{
									// An aggregate column is named from the field's database alias
									// or, without one, from the table alias and the field name,
									// plus a suffix. Example: field Amount in table0 with xmSum
									// gives " ISNULL(SUM(table0.amount),0) as table0_Amount__SUM".
									// InstantiateFieldsAndFillThemFromDataReader rebuilds the same
									// name to read the value back.
									alias							=	(alias.Length > 0)?alias:aliasName + "_" + ifields[j].Name;
								
									if (((FieldType)objCheckInTarget).xmAvg)
										SynthInfo(" ISNULL(AVG(" + aliasName + "." + it + "),0) as " + alias + "__AVG");
								
									if (((FieldType)objCheckInTarget).xmCount)
										SynthInfo(" ISNULL(COUNT(" + aliasName + "." + it + "),0) as " + alias + "__COUNT");
								
									if (((FieldType)objCheckInTarget).xmMax)
										SynthInfo(" ISNULL(MAX(" + aliasName + "." + it + "),0) as " + alias + "__MAX");
								
									if (((FieldType)objCheckInTarget).xmMin)
										SynthInfo(" ISNULL(MIN(" + aliasName + "." + it + "),0) as " + alias + "__MIN");
								
									if (((FieldType)objCheckInTarget).xmSum)
										SynthInfo(" ISNULL(SUM(" + aliasName + "." + it + "),0) as " + alias + "__SUM");
								}
								// The custom filter text refers to fields through placeholders,
								// and each field's aliasCustomCond text is replaced by its
								// qualified column. Example: with aliasCustomCond "PRICE", the
								// filter "PRICE > 5" becomes "table0.price > 5". Only fields that
								// produced a Field node take part.
								if (customConditions.Length > 0)
								{
									string custCond=(string)objCheckInTarget.GetType().GetField("aliasCustomCond",BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public).GetValue(objCheckInTarget);
									if (custCond.Length > 0)
										customConditions=customConditions.Replace(custCond,aliasName+"."+it);
								}
							}
						}
						// Reads the field again to build its WHERE condition. A null value, or one
						// whose class does not derive directly from FieldType, leaves strSelOp
						// empty and adds no condition.
						object objIter						=	ifields[j].GetValue(i_type)				;
						string strSelOp						=	string.Empty							;
						if (objIter != null)
							if (objIter.GetType().BaseType == typeof(FieldType))
								strSelOp						=	(string)objIter.GetType().GetProperty("SelectionOperator").GetValue(objIter,null);
						// The operator text "False" is treated like an empty operator: no
						// condition is added.
						if (strSelOp != "False" && strSelOp != string.Empty)
						{
							// Parameter names join the table alias, the column text and the
							// operand index, e.g. @table0price0 and @table0price1. The same column
							// in two different tables therefore never produces a name clash.
							string				strParmPrefix		=	aliasName + strRel					;
							//
							// create field node                                                                                                          
							if(synFlags.ToUpper()!="TRUE")
							{
								// This Field node gets no children. The Alias check in
								// InstantiateFieldsAndFillThemFromDataReader and the Name check in
								// ParseTreeForSelectClause skip such nodes.
								ielem							=	xdoc.CreateElement("Field");
								inode.AppendChild(ielem);
							}
							//
							Object		searchParams					=	null							;
							//
							if ( objIter != null)
								searchParams							=	objIter.GetType().GetField("xSearchParams").GetValue(objIter);
							//                        
							if (searchParams == null && strSelOp != "IsNull")
								throw new NoOperandsPresentException()		;
							//
							int			intOperandCount				=	(strSelOp != "IsNull")?((System.Array)searchParams).GetLength(0):0;
							//
							switch (strSelOp)
							{
								// Operand counts: Between needs exactly two, In needs at least
								// one, and every other operator takes at most one. IsNull takes
								// none and never reads xSearchParams. A null operand array for
								// another operator has already raised NoOperandsPresentException,
								// and an empty one raises VoidListOfOperandsException below.
								case "Between":
								{
									if(intOperandCount != 2)
										throw new IncorrectNumberOfOperandsException(targetName);
									break;
								}
								case "In" :
								{
									if(intOperandCount == 0)
										throw new IncorrectNumberOfOperandsException(targetName);
									break;
								}
								default :
								{
									if(intOperandCount > 1)
										throw new IncorrectNumberOfOperandsException(targetName);
									break;
								}
							}
							//
							string			strOperandType			=	string.Empty		;
							if (strSelOp != "IsNull")
							{
								if(intOperandCount > 0)
								{
									strOperandType					=	((System.Array)searchParams).GetValue(0).GetType().Name;
								}
								else
									throw new VoidListOfOperandsException(targetName);
							}
							// The type of the first operand decides here: DateTime operands are
							// refused for Equal and In with DateTimeEqualException.
							if(strSelOp == "Equal" || strSelOp == "In")
								if(strOperandType=="DateTime")
									throw new DateTimeEqualException();
							//
							//
							for (int k=0;k<intOperandCount;k++)
							{
								//
								object		operandValue					=	((System.Array)searchParams).GetValue(k);
								// Adds one parameter per operand, typed by the field's
								// OledbTypeField. The value is also recorded in mSearchParVal so
								// that a cached command can be given the same values again.
								string		strParmNam				=	"@" + strParmPrefix + k;
								olepar								=	new SqlParameter(strParmNam, ((FieldType)objIter).OledbTypeField);
								olepar.Value						=	operandValue;
								cmd.Parameters.Add(olepar);
								mSearchParVal.Add(operandValue);
								((FieldType)objIter).mTargetField	=	aliasName + "." + targetName;
							}
							//
							//
							string		strFieldCond			=	" ";
							// NOT is placed in front of the whole comparison, e.g. " NOT
							// table0.price = @table0price0 ".
							if (NOT)
								strFieldCond				=	" NOT ";
							strFieldCond					+=	aliasName + "." + it;
							switch (strSelOp)
							{
								case "Between" :
								{
									strFieldCond				+=	" BETWEEN @" + strParmPrefix + "0 ";
									strFieldCond				+=	" AND @" + strParmPrefix + "1 ";
									break;
								}
								case "IsNull" :
								{
									strFieldCond				+=	" IS NULL ";
									break;
								}
								case "In" :
								{
									// Example: three operands give " table0.code
									// IN(@table0code0,@table0code1,@table0code2)". Remove drops
									// the comma after the last name.
									string returnValue			=	"(";
									for (int i=0;i<intOperandCount;i++)
									{
										returnValue				+=	"@" + strParmPrefix + i + ",";
									}
									returnValue					=	returnValue.Remove(returnValue.Length - 1, 1);
									returnValue					+=	")";
									strFieldCond				+=	" IN" + returnValue;
									break;
								}
								case "Like" :
								{
									strFieldCond				+=	" LIKE @" + strParmPrefix + "0 ";
									break;
								}
								case "LessThanOrEqual" :
								{
									strFieldCond				+=	" <= @" + strParmPrefix + "0 ";
									break;
								}
								case "LessThan" :
								{
									strFieldCond				+=	" < @" + strParmPrefix + "0 ";
									break;
								}
								case "GreaterThanOrEqual" :
								{
									strFieldCond				+=	" >= @" + strParmPrefix + "0 ";
									break;
								}
								case "GreaterThan" :
								{
									strFieldCond				+=	" > @" + strParmPrefix + "0 ";
									break;
								}
								case "Equal" :
								{
									strFieldCond				+=	" = @" + strParmPrefix + "0 ";
									break;
								}
							}
							// The conditions of all fields at all levels of the tree are joined
							// with AND into one string.
							if(strcond.Length == 0)
								strcond							+=	strFieldCond;
							else
								strcond							+=	" AND " + strFieldCond;
						}
						//                    
						if (attType == typeof(RelatedClassAttribute))
							if (ifields[j].GetValue(i_type) != null)
							{
								// Records the related object's field name. BuildNode writes it as
								// the ObjectName of the child Table node, and
								// InstantiateFieldsAndFillThemFromDataReader uses that name to
								// find the same field on the object it fills.
								mObjectName							=	ifields[j].Name;
								// The join type comes from the related container's
								// DBParentRelation and is stored as integer text.
								// ParseTreeForSelectClause maps it back to a JOIN keyword.
								int				intRelType				=	(int)((DataContainer)ifields[j].GetValue(i_type)).DBParentRelation;
								strrel								=	intRelType.ToString();
								string			parentLinkField					=	string.Empty;
								//
								if (((RelatedClassAttribute)it).LinkParentName.Length > 0)
								{
									// When LinkParentName is set, the child joins on that field's
									// column instead of its primary key. The FK passed below is
									// the column of the parent's field named by the
									// RelatedClassAttribute text, so the join reads ON parent.FK =
									// child.link.
									parentLinkField								=	GetDbField(ifields[j].GetValue(i_type)
										, ((RelatedClassAttribute)it).LinkParentName			);
								}
								//
								inode.AppendChild(inode.AppendChild(BuildRelationshipNode(inode
									, ifields[j].GetValue(i_type)
									, GetDbField(i_type, it.ToString())
									, strrel
									, parentLinkField															)));
							}
					}
				}
			}
			return inode;
		}
		
		/// <summary>
		/// Matches by GUID rather than by reference, so any FieldType with the same GUID counts as
		/// a match. Returns the index in OrderByParams, or -1 when there is no match or no sort
		/// order is set.
		/// </summary>
		internal int GetPositionInOrderBy(FieldType obj)
		{
			int result=-1;
			if(OrderByParams!=null)
			{
				int i=0;
				foreach (FieldType fld in OrderByParams)
				{
					if (obj.GUID==fld.GUID)
					{
						result=i;
						break;
					}
					i++;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Looks up the public field by name and returns its TargetName. A missing field or a
		/// missing attribute throws.
		/// </summary>
		internal string GetDbField(object objType, string i_strFieldName)
		{
			Object[] target							=	objType.GetType().GetField(i_strFieldName).GetCustomAttributes(typeof(TargetNameAttribute),false);
			return ((TargetNameAttribute)target[0]).TargetName;
		}
		
		/// <summary>
		/// Wraps a related object as Relationship(FK, RelType, ParentFLDLink) followed by its Table
		/// node, so the tree alternates Table, Relationship, Table. The recursion into BuildNode
		/// comes last, after the caller has set mObjectName.
		/// </summary>
		internal XmlNode BuildRelationshipNode(XmlNode i_parentNode, object i_type, string i_strFK, string i_RelType,string i_parentFld)
		{
			XmlElement	irelelem		=	xdoc.CreateElement("Relationship"			);
			XmlElement	ielem			=	xdoc.CreateElement("FK"						);
			XmlText		itext			=	xdoc.CreateTextNode(i_strFK					);
			irelelem.AppendChild(ielem																			);
			irelelem.LastChild.AppendChild(itext																);
			ielem						=	xdoc.CreateElement("RelType"				);
			itext						=	xdoc.CreateTextNode(i_RelType				);
			ielem.AppendChild(itext																				);
			irelelem.AppendChild(ielem																			);
			ielem						=	xdoc.CreateElement("ParentFLDLink"			);
			itext						=	xdoc.CreateTextNode(i_parentFld				);
			ielem.AppendChild(itext																				);
			irelelem.AppendChild(ielem																			);
			//Recursive relationships: count how deep a class refers to itself
			//otherwise it will loop for ever if the parent = the child
			if(i_parentNode["Class"].FirstChild.Value == i_type.GetType().Name)
				selfref++;
			else
				selfref = 0;
			//Target then FK this field becomes the FK that this class links to it's parent
			if(addimplicittargets)
			{
				// Reads the related object's Id property and invokes AddToTarget on its value by
				// reflection, so the child's key is added to the select list.
				object obj=i_type.GetType().GetProperty("Id",BindingFlags.Public|BindingFlags.Instance).GetValue(i_type,null);
				obj.GetType().InvokeMember("AddToTarget",BindingFlags.InvokeMethod|BindingFlags.Public|BindingFlags.Instance,null,obj,new object[0]);
			}
			irelelem.AppendChild(BuildNode(irelelem, i_type)									);
			return irelelem;
		}
		//
		#endregion

		#region parsing xml
		//Instatiating the Search Target Object to be returned to the presentation layer
		private void InitializeSelect(object i_objWithReadConditions)
		{
			//Added for select distinct clause
			SelectDistinct=((DataContainer)i_objWithReadConditions).SelectDistinct;

			//clear data structures, such as collections
			Reset();
			
			//reset AddCustFields
			customConditions=(string)i_objWithReadConditions.GetType().GetField("customFilterCondition",BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public).GetValue(i_objWithReadConditions);
			//Create table to hold search targets
			CreateTableTargets();
			//Set OrderBy Collection
			OrderByParams							=	((DataContainer)i_objWithReadConditions)._orderby					;
			// The order of steps matters. SelectDistinct is read before Reset, and the command is
			// created only after Reset, because Reset disposes the previous connection and
			// BuildNode adds parameters to cmd. orderByStrings gets one slot per sort field for
			// ParseTreeForSelectClause to fill.
			if (OrderByParams != null)
				orderByStrings						=	new string[OrderByParams.Length]					;
			//if there is not an open transation create new command
			if (!bTransactionRunning)
				CreateConnection(CommandType.Text, false, false);
			else
			{
				// Inside a transaction the shared command is reused, so the text and parameters of
				// the previous call are cleared.
				cmd.CommandText					=	string.Empty;
				cmd.CommandType					=	CommandType.Text;
				cmd.Parameters.Clear();
			}
			//Build Xml Document
			if (xdoc.DocumentElement == null)
				xdoc.AppendChild(BuildNode(xdoc.CreateElement("bogusnode"), i_objWithReadConditions));
			//
			BuildQueryCommand(xdoc.DocumentElement, cmd);
			//
			BuilOrderByClause();
			// The custom condition joins with AND when search conditions already wrote a WHERE;
			// otherwise it starts the WHERE itself.
			if(customConditions.Length>0)
			{
				// Appended after the WHERE clause written by BuildQueryCommand and before ORDER
				// BY.
				cmd.CommandText+=GetCustomCondition(customConditions);
			}
			// With custom fields, the query is wrapped in nested derived tables: s[0] goes in
			// front and s[1] behind. In that case _strOrderBy is not added, so the result has no
			// ORDER BY.
			string[] s=GetCustomSelectClause((DataContainer)i_objWithReadConditions);
			if (s==null)
				cmd.CommandText					+=	_strOrderBy	;
			else
			{
				cmd.CommandText=cmd.CommandText.Insert(0, s[0]);
				cmd.CommandText+=s[1];
			}
		}
		
		/// <summary>
		/// Returns " AND (cond)" when the search conditions wrote a WHERE, " WHERE cond" when
		/// there are none, and an empty string for an empty condition.
		/// </summary>
		private string GetCustomCondition(string condition)
		{
			string conditionResult=string.Empty;
			if(condition.Length>0)
				if(strcond.Length>0)
					conditionResult=" AND "+"("+condition+")";
				else
					conditionResult=" WHERE "+condition;
			return conditionResult;
		}
		/// <summary>
		/// Builds one command holding a SELECT per container, separated by new lines, so a single
		/// ExecuteReader returns one result set per container. Aliases keep counting across
		/// statements because Reset(false) keeps the counter, which keeps all parameter names on
		/// the shared command distinct.
		/// </summary>
		private void InitializeSelect(params BaseStruct[] _baseStruct)
		{
			string builtCmdText=string.Empty;
			dsTargetsSorted=new DataSet();
			if (!bTransactionRunning)
				CreateConnection(CommandType.Text, false, false);
			else
			{
				cmd.CommandType=CommandType.Text;
				cmd.Parameters.Clear();
			}
			for(int i=0;i<_baseStruct.GetLength(0);i++)
			{
				//Added for select distinct clause
				SelectDistinct=_baseStruct[i].BaseObject.SelectDistinct;
				//clear data structures, such as collections
				Reset(false);

				//customConditions
				customConditions=(string)_baseStruct[i].BaseObject.GetType().GetField("customFilterCondition",BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public).GetValue(_baseStruct[i].BaseObject);
				// Stores this statement's column layout at index i of dsTargetsSorted, where
				// ReadAll pairs it with the i-th result set.
				CreateTableTargets(i);
				//Set OrderBy Collection
				OrderByParams							=	_baseStruct[i].BaseObject._orderby				;
				if (OrderByParams != null)
					orderByStrings						=	new string[OrderByParams.Length];
				if (xdoc.DocumentElement == null)
					xdoc.AppendChild(BuildNode(xdoc.CreateElement("bogusnode"), _baseStruct[i].BaseObject));
				//
				builtCmdText							+=	BuildQueryString(xdoc.DocumentElement);
				if(customConditions.Length>0)
				{
					// Each statement gets its own custom condition and ORDER BY, placed after its
					// own WHERE clause.
					builtCmdText+=GetCustomCondition(customConditions);
				}
				BuilOrderByClause();
				builtCmdText							+=	_strOrderBy;
				builtCmdText							+=	System.Environment.NewLine;
			}
			// Reset(false) in the loop disposed the connection made above
			if (!bTransactionRunning)
				cn = cmd.Connection = new SqlConnection(DataAccessComponent.ConnectionString);
			cmd.CommandText							=	builtCmdText;
		}
		#endregion

		#endregion

		#endregion

		#region Retrieving Data as DataSet
		/// <summary>
		/// Reads several objects with one batched command and returns one table per object
		/// </summary>
		/// <param name="_baseStruct">collection of objects to read</param>
		/// <returns>DataSet with one table per object</returns>
		public DataSet ReadAll(params BaseStruct[] _baseStruct)
		{
			// Returns one DataTable per container, named from BaseStruct.TableName. If the reader
			// yields fewer result sets than there are containers, the loop stops and the remaining
			// containers get no table.
			DataSet DS								=	new DataSet()	;
			DateTime st								=	DateTime.Now	;
			InitializeSelect(_baseStruct);
			try
			{
				// Opens the connection that InitializeSelect assigned after its loop.
				if(!bTransactionRunning)
					cmd.Connection.Open();
				dtRdr								=	cmd.ExecuteReader();
				for(int i=0;i<_baseStruct.GetLength(0);i++)
				{
					DataTable dt					=	GetContainerTable(dsTargetsSorted.Tables[i],
																		_baseStruct[i].TableName);
					while(dtRdr.Read())
					{
						FillData(dt);
					}
					// Runs after filling, so the ObjectRowState default reaches every row and
					// AcceptChanges marks all rows unchanged.
					SetPrimaryKey(_baseStruct[i].BaseObject,dt);
					DS.Tables.Add(dt);
					if(!dtRdr.NextResult())
						break;
				
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
				}
			}
			return DS;
		}
		#endregion

		#region Retrieving Data As ArrayList of Object
		/// <summary>
		/// Returns one new object per row, each filled through the tree built for the template
		/// object. No rows gives an empty list.
		/// </summary>
		public ArrayList ReadAll(object i_objWithReadConditions)
		{
			DateTime st								=	DateTime.Now	;
			InitializeSelect(i_objWithReadConditions);
			ArrayList rtarr							=	new ArrayList()	;
			// Must run after InitializeSelect, because GetCustomSelectClause adds the custom
			// columns to targetsSorted there.
			bool containsCustomField				=	SelectContainsCustomFields();

            try
			{
                if (!bTransactionRunning)
                    cn.Open();
				dtRdr								=	cmd.ExecuteReader();
				while(dtRdr.Read())
				{
					// Creates a new instance through the parameterless constructor. The template
					// only tells which fields are read; its own values are not written.
					object objBaseClass				=	System.Activator.CreateInstance(i_objWithReadConditions.GetType()
														, null
														, null);

					((DataContainer)objBaseClass).Filled = true;
					InstantiateFieldsAndFillThemFromDataReader(objBaseClass
						,i_objWithReadConditions
						,xdoc.DocumentElement);
					if (containsCustomField)
					{
						// Custom-field values are read from the same reader row into a copy of the
						// template's custom container, and attached through the non-public
						// CustomFieldDataInternal property.
						objBaseClass.GetType().GetProperty("CustomFieldDataInternal",BindingFlags.NonPublic|BindingFlags.Instance).SetValue(objBaseClass,SetCustomFieldClass((DataContainer)i_objWithReadConditions),null);
					}
					rtarr.Add(objBaseClass);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
                    if (cn != null)
                    {
                        cn.Close();
                        cn.Dispose();
                    }
                    cmd.Dispose();
				}
			}
			if (rtarr != null) 
				return rtarr;
			else
				throw new RecordsNotFoundException();
		}
		#endregion

		#region Read as One Record Object
		/// <summary>
		/// Returns the first row as an object, or null when the query returns no rows. The loop
		/// runs at most once, and the remaining rows are never read.
		/// </summary>
		public DataContainer Read(DataContainer i_objWithReadConditions)
		{
			DateTime st								=	DateTime.Now;
			InitializeSelect(i_objWithReadConditions);
			ArrayList							rtarr	=	new ArrayList();
			bool containsCustomField				=	SelectContainsCustomFields();

            try
			{
                if (!bTransactionRunning)
                    cn.Open();
				dtRdr								=	cmd.ExecuteReader();
				for(bool first=true;(first) && dtRdr.Read();first=false)
				{
					object objBaseClass				=	System.Activator.CreateInstance(i_objWithReadConditions.GetType()
														, null
														, null);

					((DataContainer)objBaseClass).Filled = true;
					InstantiateFieldsAndFillThemFromDataReader(objBaseClass
						,i_objWithReadConditions
						,xdoc.DocumentElement);
					if (containsCustomField)
					{
						objBaseClass.GetType().GetProperty("CustomFieldDataInternal",BindingFlags.NonPublic|BindingFlags.Instance).SetValue(objBaseClass,SetCustomFieldClass(i_objWithReadConditions),null);
					}
					rtarr.Add(objBaseClass);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
                    if (cn != null)
                    {
                        cn.Close();
                        cn.Dispose();
                    }
                    cmd.Dispose();
				}
			}
			DataContainer result=null;
			if(rtarr.Count>0)
				result=(DataContainer)rtarr[0];
			return result;
		}
		#endregion

		#region Retreiving Data as DataSet using a string command
		/// <summary>
		/// Wraps the DataTable overload's result in a new DataSet.
		/// </summary>
		public DataSet ReadAll(object i_objWithReadConditions, string TableName)
		{
			DataSet DS = new DataSet();
			DateTime st = DateTime.Now;
			DS.Tables.Add(ReadAll((DataContainer)i_objWithReadConditions, TableName, 0));

			return DS;
		}

		/// <summary>
		/// Copies every row into a table laid out from targetsSorted, then applies the primary-key
		/// and ObjectRowState settings through SetPrimaryKey.
		/// </summary>
		public DataTable ReadAll(DataContainer i_objWithReadConditions, string TableName,int tmp)
		{
			DateTime st								=	DateTime.Now;
			InitializeSelect(i_objWithReadConditions);
			// Built after InitializeSelect, so custom-field columns added to targetsSorted are
			// included.
			DataTable dt							=	GetContainerTable(targetsSorted, TableName);

            try
			{
                if (!bTransactionRunning)
                    cmd.Connection.Open();
				dtRdr								=	cmd.ExecuteReader();
				while(dtRdr.Read())
				{
					FillData(dt);
				}
				SetPrimaryKey(i_objWithReadConditions,dt);
			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
				}
			}

			return dt;
		}
		#endregion

		#region ReadPage as ArrayList of Objects
		/// <summary>
		/// startPage is a 1-based row number, not a page index. Example: startPage 11 and sizePage
		/// 10 keep rows 11 to 20; rows 1 to 10 are read and dropped, and reading stops when row 21
		/// arrives.
		/// </summary>
		public ArrayList ReadPage(DataContainer i_objWithReadConditions,int startPage, int sizePage)
		{
			DateTime st								=	DateTime.Now;
			InitializeSelect(i_objWithReadConditions);
            ArrayList							arrayOfObjects	=	new System.Collections.ArrayList()				;
			try
			{
                if (!bTransactionRunning)
                    cn.Open();
				dtRdr								=	cmd.ExecuteReader();
				object		objBaseClass;
				int pagecount							=	0;
				while(dtRdr.Read())
				{
					pagecount++;
					if(startPage<=pagecount && pagecount<startPage+sizePage)
					{
						objBaseClass					=	System.Activator.CreateInstance(i_objWithReadConditions.GetType()
															, null
															, null);

						((DataContainer)objBaseClass).Filled = true;

						InstantiateFieldsAndFillThemFromDataReader(objBaseClass
							,i_objWithReadConditions
							, xdoc.DocumentElement		);
						arrayOfObjects.Add(objBaseClass);
					}
					else if (pagecount >= startPage+sizePage)
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
                    if (cn != null)
                    {
                        cn.Close();
                        cn.Dispose();
                    }
                    cmd.Dispose();
				}
			}
			return arrayOfObjects;
		}
		#endregion

		#region Readpage as DataSet
		/// <summary>
		/// Uses the same row window as the object version, but reads the reader to its end instead
		/// of stopping after the window.
		/// </summary>
		public DataSet ReadPage(DataContainer i_objWithReadConditions,string TableName,int startPage, int sizePage)
		{
			InitializeSelect(i_objWithReadConditions);
			DataTable						dt		=	GetContainerTable(targetsSorted, TableName);
			try
			{
                if (!bTransactionRunning)
                    cmd.Connection.Open();
				dtRdr								=	cmd.ExecuteReader();
				//
				int							pagecount=	0;
				//

				while(dtRdr.Read())
				{
					pagecount++;
					if(startPage<=pagecount && pagecount<startPage+sizePage)
					{
						FillData(dt);
					}
				}
				//
				SetPrimaryKey(i_objWithReadConditions,dt);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
				}
			}
			DataSet		DS_Results	=	new DataSet()				;
			DS_Results.Tables.Add(dt)									;
			//
			return DS_Results;
		}
		#endregion

		#region ReadPage using string
		/// <summary>
		/// Runs the caller's text query and copies the rows in the window into tbData by column
		/// name. Every column of tbData must exist in the result, since FillData looks each one up
		/// with GetOrdinal. tbData is returned inside a new DataSet, so it must not already belong
		/// to another DataSet.
		/// </summary>
		public DataSet ReadPage(string selectQuery,int startPage, int sizePage, DataTable tbData)
		{
			if (!bTransactionRunning)
			{
				cn							=	new SqlConnection(DataAccessComponent.ConnectionString);
				cmd							=	new SqlCommand(selectQuery, cn);
			}
			else
			{
				cmd.Parameters.Clear();
				cmd.CommandType				=	CommandType.Text;
				cmd.CommandText				=	selectQuery;
			}

			try
			{
                if (!bTransactionRunning)
                    cmd.Connection.Open();
				dtRdr						=	cmd.ExecuteReader();
				int							pagecount=0;
				while(dtRdr.Read())
				{
					pagecount				++;
					if(startPage<=pagecount && pagecount<startPage+sizePage)
					{
						FillData(tbData);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
				}
			}
			DataSet DS					=	new DataSet()				;
			DS.Tables.Add(tbData)										;
			return DS;
		}

		/// <summary>
		/// Copies each caller parameter into a new SqlParameter with only its name, type and value,
		/// because a parameter can belong to only one command's collection at a time. The caller's
		/// list can then be reused.
		/// </summary>
		public DataSet ReadPage(string selectQuery, IList parameters, int startPage, int sizePage, DataTable tbData)
		{
			if (!bTransactionRunning)
			{
				cn							=	new SqlConnection(DataAccessComponent.ConnectionString);
				cmd							=	new SqlCommand(selectQuery, cn);
			}
			else
			{
				cmd.CommandType				=	CommandType.Text;
				cmd.CommandText				=	selectQuery;
				cmd.Parameters.Clear();
			}
			foreach (SqlParameter param in parameters)
			{
				SqlParameter newParam		=	new SqlParameter(param.ParameterName,param.SqlDbType);
				newParam.Value				=	param.Value;
				cmd.Parameters.Add(newParam);
			}
			try
			{
                if (!bTransactionRunning)
                    cmd.Connection.Open();
				dtRdr						=	cmd.ExecuteReader();
				int							pagecount=0;
				while(dtRdr.Read())
				{
					pagecount++;
					if(startPage<=pagecount && pagecount<startPage+sizePage)
					{
						FillData(tbData);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dtRdr != null)
					dtRdr.Close();
				if(!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
				}
			}
			DataSet DS					=	new DataSet()				;
			DS.Tables.Add(tbData)										;
			return DS;
		}
		#endregion

		#region Helpers for DataSet
		/// <summary>
		/// Creates an empty table with one column per targetsSorted row, in Order sequence, named
		/// and typed by ColumnName and ColumnType and captioned by Alias. Custom-field columns also
		/// get an extended property holding their property name, which DataTableCustomColumns looks
		/// for when the table is saved back.
		/// </summary>
		private DataTable GetContainerTable(DataTable tbColumns, string tableName)
		{
			DataTable results						=	new DataTable(tableName);
			for (int i=0; i<tbColumns.DefaultView.Count; i++)
			{
				DataColumn dc						=	new DataColumn(	tbColumns.DefaultView[i]["ColumnName"].ToString()
														,System.Type.GetType(tbColumns.DefaultView[i]["ColumnType"].ToString()));
				if((bool)tbColumns.DefaultView[i]["IsCustomField"])
					dc.ExtendedProperties.Add(extended,tbColumns.DefaultView[i]["PropertyName"].ToString());
				dc.Caption							=	tbColumns.DefaultView[i]["Alias"].ToString()!=string.Empty?tbColumns.DefaultView[i]["Alias"].ToString():string.Empty;
				results.Columns.Add(dc);
			}
			return results;
		}
		/// <summary>
		/// Copies the reader's current row into a new row by column name. DBNull values are
		/// skipped, leaving that column at its default.
		/// </summary>
		private void FillData(DataTable tbHolder)
		{
			DataRow dr								=	tbHolder.NewRow();
			for (int i=0 ;i<tbHolder.Columns.Count ; i++)
			{
				string colName						=	tbHolder.Columns[i].ColumnName;
				if(!dtRdr.IsDBNull(dtRdr.GetOrdinal(colName)))
					dr[colName]						=	dtRdr[colName];
			}
			tbHolder.Rows.Add(dr);
		}
		/// <summary>
		/// Applies the key settings only when the container's SetPrimaryKey is true and the class
		/// carries AutoIncrementPrimaryKey. With auto-increment on, rows added later are numbered
		/// from the seed of -10000000. The primary key must be among the selected columns,
		/// otherwise the exception below is thrown.
		/// </summary>
		private void SetPrimaryKey(DataContainer objBaseClass, DataTable dtData)
		{
			object[]		autoIncrementPK			=	objBaseClass.GetType().GetCustomAttributes(typeof(AutoIncrementPrimaryKey),false);
			if(objBaseClass.SetPrimaryKey && autoIncrementPK !=null && autoIncrementPK.Length >0)
			{
				string			pk						=	((PrimaryKeyAttribute)objBaseClass.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0)).PrimaryKey;
				bool			bAutoIncrement			=	((AutoIncrementPrimaryKey)autoIncrementPK[0]).AutoIncrement;
				if (dtData.Columns.Contains(pk))
				{
					dtData.PrimaryKey						=	new DataColumn[]{dtData.Columns[pk]}					;
					dtData.Columns[pk].AutoIncrement		=	bAutoIncrement;
					if(bAutoIncrement)
						dtData.Columns[pk].AutoIncrementSeed	=	-10000000;
				}
				else
					throw new Exception("You did not add to target the primary key. Set the property 'SetPrimaryKey' to false if you don't want it in target.");
			}
			//
			if(objBaseClass.AddObjectRowStateColumn)
			{
				// Added after filling, so every row already read takes the non-null default
				// FromDataBase (1). AcceptChanges then marks all rows Unchanged, so only later
				// edits show up as Added, Modified or Deleted when the table is saved.
				DataColumn		objRowState				=	new DataColumn("ObjectRowState", typeof(int));
				objRowState.AllowDBNull					=	false;
				// Rows default ObjectRowState to FromDataBase (1).
				objRowState.DefaultValue					=	(int)ObjectRowStateValue.FromDataBase;
				objRowState.Caption						=	string.Empty;
				dtData.Columns.Add(objRowState);
			}
			//	Accept changes after setting and adding everything
			dtData.AcceptChanges();
		}
		#endregion

		#region Return DataTable from String Command
		/// <summary>
		/// SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, so no
		/// explicit Open is needed here.
		/// </summary>
		public DataTable ReadAll(string SelectCommand)
		{
			if (!bTransactionRunning)
				CreateConnection(CommandType.Text, false, false);
			else
				cmd.CommandType						=	CommandType.Text;
			cmd.CommandText							=	SelectCommand;
			dtAdt									=	new SqlDataAdapter(cmd);
			DataTable dtr							=	new DataTable();

            try
			{	
				dtAdt.Fill(dtr);								
			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					cmd.Dispose();
					dtAdt.Dispose();
				}
			}
			return dtr;
		}
		#endregion


		#region Read using Select and Parameters
		/// <summary>
		/// The caller's parameters are copied by name, type and value onto the adapter's select
		/// command, which is cmd itself.
		/// </summary>
		public DataTable ReadAll(string SelectCommand,SqlParameter[] _params)
		{
			if (!bTransactionRunning)
				CreateConnection(CommandType.Text, false, false);
			else
				cmd.CommandType						=	CommandType.Text;
			cmd.CommandText							=	SelectCommand;
			dtAdt									=	new SqlDataAdapter(cmd);
			foreach (SqlParameter prm in _params)
			{
				SqlParameter						sqlPrm=	new SqlParameter(prm.ParameterName, prm.SqlDbType);
				sqlPrm.Value						=	prm.Value;
				dtAdt.SelectCommand.Parameters.Add(sqlPrm);
			}
			DataTable dtr=new DataTable();
			try
			{
				dtAdt.Fill(dtr);								
			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					dtAdt.Dispose();
				}
			}
			return dtr;
		}

		#endregion

		#region Read using Command
		/// <summary>
		/// Runs the caller's command on a new connection, or on the connection of the running
		/// transaction.
		/// </summary>
		public DataTable ReadAll(SqlCommand SelectCommand)
		{
			if (!bTransactionRunning)
				cn								=	new SqlConnection(DataAccessComponent.ConnectionString);
			SelectCommand.Connection				=	cn;
			dtAdt									=	new SqlDataAdapter(SelectCommand);
			DataTable dtr=new DataTable();

            try
            {	
				dtAdt.Fill(dtr);								
			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (!bTransactionRunning)
				{
					cn.Close();
					cn.Dispose();
					dtAdt.Dispose();
				}
			}
			return dtr;
		}
		#endregion

		#region Read Xml from Stored Procedure
		/// <summary>
		/// Meant for a stored procedure that returns XML: the first node read from the XML reader
		/// is loaded as the whole document. Setting XmlResolver to null keeps LoadXml from
		/// resolving external resources. The caller's parameters are added as they are, not copied.
		/// </summary>
		public XmlDocument ExecuteXmlReader(string spName, SqlParameter[] parameters)
		{
			XmlDocument xmlResult							=	new XmlDocument();
			xmlResult.XmlResolver							=	null;
			try
			{
				CreateConnection(CommandType.StoredProcedure, true, false);
				cmd.Parameters.Clear();
				for (int i=0;i<parameters.Length ;i++)
				{
					cmd.Parameters.Add(parameters[i]);
				}
				cmd.CommandText								=	spName;
				cmd.CommandType								=	CommandType.StoredProcedure;
				XmlReader xmlRdr							=	cmd.ExecuteXmlReader();
				xmlRdr.Read();
				xmlResult.LoadXml(xmlRdr.ReadOuterXml());
				xmlRdr.Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DestroyConnection();
			}
			return xmlResult;
		}
		#endregion

		#region Filling objects from the data reader
		/// <summary>
		/// Fills i_ObjToFill from the reader's current row by walking the Table node that BuildNode
		/// made for the template i_refobject. Each targeted or aggregated field gets a new
		/// FieldType instance carrying the template's settings. Each Relationship node creates the
		/// related object and recurses with the child Table node, reading from the same row.
		/// </summary>
		internal void InstantiateFieldsAndFillThemFromDataReader(object i_ObjToFill, object i_refobject, XmlNode itablenode)
		{
			XmlNamespaceManager nsManager					=	new XmlNamespaceManager(xdoc.NameTable);
			XmlNodeList relationNodes						=	itablenode.SelectNodes("Relationship", nsManager);
			XmlNodeList fieldNodes							=	itablenode.SelectNodes("Field", nsManager);
			string columnAlias								=	string.Empty;
			string classFieldName							=	string.Empty;
			FieldInfo field;
			object fieldObject								=	new object();
			Type objType;
			if (fieldNodes.Count != 0)
			{
				foreach (XmlNode fieldNode in fieldNodes)
				{
					bool inTarget							=	false;
					bool synthetic							=	false;
					// Skips the childless Field nodes that were added only for search conditions.
					if (fieldNode["Alias"] == null)
						continue;
					objType									=	i_ObjToFill.GetType();
					field									=	objType.GetField(fieldNode["ClassField"].FirstChild.Value, BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public);
					if (field == null)
						throw new Exception("Framework, QO.InstantiateFieldsAndFillThemFromDataReader: the field named " + fieldNode["ClassField"].FirstChild.Value + " could not been found in the structure of the object");
					object refValue							=	field.GetValue(i_refobject);
					// A value that is not a FieldType counts as targeted.
					if (refValue is FieldType)
					{
						inTarget							=	((FieldType)refValue).InTarget;
						synthetic							=	((FieldType)refValue).GetSyntheticInfo();
					}
					else
						inTarget							=	true;

					if (inTarget || synthetic)
					{
						// The new instance keeps the template's settings, so the filled field can
						// serve as a template again; AddToTarget then puts it in target.
						FieldType newField					=	(FieldType)Activator.CreateInstance(field.FieldType);
						KeepUserSettingsOnFieldType(newField, (FieldType)field.GetValue(i_refobject));
						field.SetValue(i_ObjToFill, newField);
						fieldObject							=	field.GetValue(i_ObjToFill);
						((FieldType)fieldObject).AddToTarget();
						// The reader column is the alias when one was given, otherwise the column
						// name. This is the same choice ParseTreeForSelectClause made for the
						// select list.
						columnAlias							=	fieldNode["Alias"].FirstChild.Value;
						if (columnAlias == string.Empty)
							columnAlias						=	fieldNode["Name"].FirstChild.Value;
						classFieldName						=	fieldNode["ClassField"].FirstChild.Value;
					}

					if (inTarget)
					{
						try
						{
							// A reader that lacks the column raises IndexOutOfRangeException here.
							// The catch below swallows it, leaving the field unfilled.
							if (dtRdr[columnAlias] != DBNull.Value)
							{
								// the current and the original value are filled the same way
								foreach (string valueFieldName in new string[] { "xmFieldValue", "xmOriginalFieldValue" })
								{
									FieldInfo valueField	=	fieldObject.GetType().GetField(valueFieldName, BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public);
									try
									{
										object readerValue	=	dtRdr[columnAlias];
										Type readerType		=	readerValue.GetType();
										// SQL numeric columns arrive as decimal. Values outside
										// the int range raise DecimalToIntegerCastFailedException
										// rather than overflowing; a scale such as 12.0 is
										// accepted. Nonzero numeric values map to true for bool
										// fields.
										if (valueField.FieldType == typeof(int) && readerType == typeof(decimal))
										{
											// Decimal.ToInt32 truncates toward zero, so 12.7
											// becomes 12, while 3000000000 fails the range check.
											// For a bool field, numeric values go through their
											// text, so 2 gives true and 0 gives false.
											if ((decimal)readerValue > int.MaxValue || (decimal)readerValue < int.MinValue)
												throw new DecimalToIntegerCastFailedException(this.GetType().Name);
											valueField.SetValue(fieldObject, Decimal.ToInt32((decimal)readerValue));
										}
										else if (valueField.FieldType == typeof(decimal) && readerType == typeof(int))
											valueField.SetValue(fieldObject, decimal.Parse(readerValue.ToString()));
										else if (valueField.FieldType == typeof(bool)
											&& (readerType == typeof(decimal) || readerType == typeof(int) || readerType == typeof(short) || readerType == typeof(byte) || readerType == typeof(double)))
											valueField.SetValue(fieldObject, decimal.Parse(readerValue.ToString()) != 0);
										else if (valueField.FieldType == typeof(byte[]))
											valueField.SetValue(fieldObject, (byte[])readerValue);
										else
											valueField.SetValue(fieldObject, readerValue);
									}
									catch (Exception exValue)
									{
										// Type-conversion failures are rethrown as
										// ClassFieldTypeMismatchException, any other exception
										// raised while setting a value as it is.
										if (exValue.Message.StartsWith("Object type cannot be converted to target type"))
											throw new ClassFieldTypeMismatchException(classFieldName, objType.Name, dtRdr[columnAlias].GetType().Name);
										throw;
									}
								}
							}
							else
								fieldObject.GetType().GetField("xDBNull", BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public).SetValue(fieldObject, true);
							// Filled is set for null values too; for those, xDBNull marks the
							// null.
							fieldObject.GetType().GetProperty("Filled").SetValue(fieldObject, true, null);
						}
						catch (Exception ex)
						{
							// The outer handler drops only a column that the reader lacks; the
							// missing-method case and the errors of setting a value go on.
							if (ex.Message == "Cannot find the method on the object instance.")
								throw ex;
							if (!(ex is IndexOutOfRangeException))
								throw;
						}
					}

					if (synthetic)
					{
						// Uses the same naming rule as BuildNode's aggregate aliases, e.g.
						// table0_Amount plus "__SUM". Each flagged aggregate is read from its own
						// column.
						string synthAlias					=	fieldNode["Alias"].FirstChild.Value.Length > 0 ? fieldNode["Alias"].FirstChild.Value : itablenode["Alias"].FirstChild.Value + "_" + classFieldName;
						if (((FieldType)fieldObject).xmMin)
							SetSyntheticInField(fieldObject, dtRdr[synthAlias + "__MIN"], "Min");
						if (((FieldType)fieldObject).xmMax)
							SetSyntheticInField(fieldObject, dtRdr[synthAlias + "__MAX"], "Max");
						if (((FieldType)fieldObject).xmSum)
							SetSyntheticInField(fieldObject, dtRdr[synthAlias + "__SUM"], "Sum");
						if (((FieldType)fieldObject).xmAvg)
							SetSyntheticInField(fieldObject, dtRdr[synthAlias + "__AVG"], "Avg");
						if (((FieldType)fieldObject).xmCount)
							SetSyntheticInField(fieldObject, dtRdr[synthAlias + "__COUNT"], "Count");
					}
				}
			}

			foreach (XmlNode relationNode in relationNodes)
			{
				objType										=	i_ObjToFill.GetType();
				string objectName							=	relationNode["Table"]["ObjectName"].FirstChild.Value;
				// The ObjectName recorded by BuildNode names the field on both the template and
				// the new object.
				object refChild								=	i_refobject.GetType().GetField(objectName, BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public).GetValue(i_refobject);
				if (refChild != null)
				{
					field									=	objType.GetField(objectName, BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.Public);
					if (field == null)
						throw new Exception("Framework, QO.InstantiateFieldsAndFillThemFromDataReader: the field named " + objectName + " could not been found in the structure of the object");
					// The related object is created through its parameterless constructor and then
					// filled recursively.
					field.SetValue(i_ObjToFill, System.Activator.CreateInstance(field.FieldType, null, null));
					fieldObject								=	field.GetValue(i_ObjToFill);
					InstantiateFieldsAndFillThemFromDataReader(fieldObject, refChild, relationNode["Table"]);
				}
			}
		}

		/// <summary>
		/// Copies targeting, search, sort, alias and aggregate settings from the template field.
		/// For FieldTypeString it also copies Length, which relies on both fields having the same
		/// type, as they do when taken from the same field of the same class.
		/// </summary>
		private void KeepUserSettingsOnFieldType(FieldType newfld, FieldType ofld)
		{
			newfld.InTarget									=	ofld.InTarget;
			newfld.mFilled									=	ofld.mFilled;
			newfld.mTargetField								=	ofld.mTargetField;
			newfld.mSelOp									=	ofld.mSelOp;
			newfld.xmAssigned								=	ofld.xmAssigned;
			newfld.xDBNull									=	ofld.xDBNull;
			newfld.OrderBy									=	ofld.OrderBy;
			newfld.NOT										=	ofld.NOT;
			newfld.TargetOrder								=	ofld.TargetOrder;
			newfld.AliasInDB								=	ofld.AliasInDB;
			newfld.xmSum									=	ofld.xmSum;
			newfld.xmCount									=	ofld.xmCount;
			newfld.xmAvg									=	ofld.xmAvg;
			newfld.xmMin									=	ofld.xmMin;
			newfld.xmMax									=	ofld.xmMax;
			if (newfld is FieldTypeString)
				((FieldTypeString)newfld).Length			=	((FieldTypeString)ofld).Length;
		}

		/// <summary>
		/// Converts through the value's text to the property's type. Properties of types other than
		/// decimal, int and string are not set. Example: a COUNT result of 7 set on an int Count
		/// property becomes int.Parse("7").
		/// </summary>
		private void SetSyntheticInField(object objfld, object val, string syntheticField)
		{
			PropertyInfo synthProperty						=	objfld.GetType().GetProperty(syntheticField);
			Type synthType									=	synthProperty.PropertyType;
			if (synthType == typeof(decimal))
				synthProperty.SetValue(objfld, decimal.Parse(val.ToString()), null);
			else if (synthType == typeof(int))
				synthProperty.SetValue(objfld, int.Parse(val.ToString()), null);
			else if (synthType == typeof(string))
				synthProperty.SetValue(objfld, val.ToString(), null);
		}
		#endregion

		#region Building the SQL command
		/// <summary>
		/// Calls ParseTreeForSelectClause first, which fills targetsSorted, the routes and the sort
		/// slots. Example: targets "table0.id" and "table0.name as [Nm]" with no aggregates give
		/// "SELECT table0.id, table0.name as [Nm]". Aggregates follow the targets; with neither
		/// targets nor aggregates, NoTargetsSpecifiedException is thrown.
		/// </summary>
		internal string BuildSelectClause(XmlNode itablenode)
		{
			StringBuilder selectClause						=	new StringBuilder();
			ParseTreeForSelectClause(itablenode);
			if (targetsSorted.Rows.Count > 0)
			{
				for (int i=0; i<targetsSorted.DefaultView.Count; i++)
					selectClause.Append(targetsSorted.DefaultView[i]["Target"].ToString() + ", ");
			}
			else if (_strSyntSelect == string.Empty)
				throw new NoTargetsSpecifiedException();

			// With aggregates, the trailing ", " after the targets is followed by the aggregate
			// list. Without them, the last two characters are removed.
			if (_strSyntSelect != string.Empty)
				selectClause.Append(_strSyntSelect);
			else
				selectClause								=	selectClause.Remove(selectClause.Length - 2, 2);

			if (SelectDistinct)
				selectClause.Insert(0, "SELECT distinct ");
			else
				selectClause.Insert(0, "SELECT ");
			return selectClause.ToString();
		}

		/// <summary>
		/// Walks the tree depth-first. For each Table it writes a Route node, registers the alias
		/// in mFrom, adds a targetsSorted row per targeted Field, fills the sort slots and records
		/// its route in mRoutes, then recurses into each Relationship's Table.
		/// </summary>
		internal void ParseTreeForSelectClause(XmlNode itablenode)
		{
			string tableAlias								=	itablenode["Alias"].FirstChild.Value;
			string route									=	string.Empty;
			XmlNode routeNode;
			XmlText routeText;
			// The root Table is the document element, so its parent is the XmlDocument. Its route
			// is "name  alias ", e.g. "orders  table0 ".
			if (itablenode.ParentNode.GetType() == typeof(XmlDocument))
			{
				// root table: its route is the table itself
				routeNode									=	xdoc.CreateElement("Route");
				routeText									=	xdoc.CreateTextNode(itablenode["Name"].FirstChild.Value + "  " + itablenode["Alias"].FirstChild.Value + " ");
				routeNode.AppendChild(routeText);
				itablenode.AppendChild(routeNode);
			}
			else
			{
				// A child route is the parent route plus "| " plus the join. Example: parent
				// "orders  table0 ", FK custid, and child customers as table1 with PK id, joined
				// inner, give "orders  table0 | INNER JOIN customers  table1 ON
				// table0.custid=table1.id".
				string parentRoute							=	itablenode.ParentNode.ParentNode["Route"].FirstChild.Value;
				string foreignKey							=	itablenode.ParentNode["FK"].FirstChild.Value;
				string parentAlias							=	itablenode.ParentNode.ParentNode["Alias"].FirstChild.Value;
				string linkField							=	itablenode.ParentNode["ParentFLDLink"].FirstChild.Value == string.Empty
																?	itablenode["PK"].FirstChild.Value
																:	itablenode.ParentNode["ParentFLDLink"].FirstChild.Value;
				string tableName							=	itablenode["Name"].FirstChild.Value;
				// Relation types other than inner, left and right produce FULL OUTER JOIN.
				int relType									=	int.Parse(itablenode.ParentNode["RelType"].FirstChild.Value);
				string joinType;
				if (relType == (int)DBRelationType.InnerJoin)
					joinType								=	"INNER JOIN";
				else if (relType == (int)DBRelationType.Leftjoin)
					joinType								=	"LEFT OUTER JOIN";
				else if (relType == (int)DBRelationType.RightJoin)
					joinType								=	"RIGHT OUTER JOIN";
				else
					joinType								=	"FULL OUTER JOIN";

				// The root route is never empty, and every child route extends its parent's, so
				// this first branch is the one taken.
				if (parentRoute != string.Empty)
					route									=	parentRoute + "| " + joinType + " " + tableName + "  " + tableAlias
																+ " ON " + parentAlias + "." + foreignKey + "=" + tableAlias + "." + linkField;
				else
					route									=	" " + joinType + " " + tableName + " AS " + tableAlias
																+ " ON " + parentAlias + "." + foreignKey + "=" + tableAlias + "." + linkField;

				routeNode									=	xdoc.CreateElement("Route");
				routeText									=	xdoc.CreateTextNode(route);
				routeNode.AppendChild(routeText);
				itablenode.AppendChild(routeNode);
			}

			XmlNamespaceManager nsManager					=	new XmlNamespaceManager(xdoc.NameTable);
			XmlNodeList relationNodes						=	itablenode.SelectNodes("Relationship", nsManager);
			XmlNodeList fieldNodes							=	itablenode.SelectNodes("Field", nsManager);
			// mFrom.Add throws on a duplicate alias.
			mFrom.Add(tableAlias, itablenode["Name"].FirstChild.Value);
			if (fieldNodes.Count != 0)
			{
				foreach (XmlNode fieldNode in fieldNodes)
				{
					// Field nodes without a Name are the nodes that exist only for search
					// conditions.
					if (fieldNode["Name"] == null)
						continue;
					if (fieldNode["Name"].FirstChild.Value != string.Empty)
					{
						string columnName					=	fieldNode["Name"].FirstChild.Value;
						string aliasValue					=	fieldNode["Alias"].FirstChild.Value;
						string asClause						=	aliasValue != string.Empty ? " as [" + aliasValue + "]" : string.Empty;
						// TargetOrder -1 maps to -10000 so that such targets sort ahead of
						// numbered ones. Targets with TargetOrder 2, -1 and 0 are selected in the
						// order -1, 0, 2.
						int selOrder						=	fieldNode["SelOrder"].FirstChild.Value == "-1"
																?	-10000
																:	Convert.ToInt32(fieldNode["SelOrder"].FirstChild.Value);
						// ColumnName is the alias when the column is aliased, otherwise the bare
						// column name. It is the name the reader column will carry.
						targetsSorted.Rows.Add(new object[]{
															tableAlias + "." + columnName + asClause,
															selOrder,
															fieldNode["ColumnType"].FirstChild.Value,
															asClause == string.Empty ? columnName : aliasValue,
															aliasValue,
															false,
															string.Empty});
					}
					if (fieldNode["OrderByField"] != null)
					{
						string[] orderParts					=	fieldNode["OrderByField"].FirstChild.Value.Split('|');
						// The slot index comes from the first part of the OrderByField text, and
						// the direction from the second.
						orderByStrings[int.Parse(orderParts[0])]	=	tableAlias + "." + orderParts[2] + " " + orderParts[1];
					}
				}
				// Routes are recorded only for tables that have Field nodes. A table without
				// fields still appears in FROM through the longer route of any descendant that has
				// fields.
				route										=	itablenode["Route"].FirstChild.Value;
				string replacedRoute						=	string.Empty;
				if (route != string.Empty)
				{
					// a longer route replaces the route it extends
					foreach (string knownRoute in mRoutes)
					{
						// Example: with "A" stored, a new route "A| B" starts with "A" and
						// replaces it. If several stored routes match, only the last match is
						// removed.
						if (route.StartsWith(knownRoute))
							replacedRoute					=	knownRoute;
					}
					if (replacedRoute != string.Empty)
						mRoutes.Remove(replacedRoute);
					mRoutes.Add(route);
				}
			}
			foreach (XmlNode relationNode in relationNodes)
				ParseTreeForSelectClause(relationNode["Table"]);
		}

		/// <summary>
		/// Splits each route on '|' and keeps each distinct segment once, in first-seen order, so a
		/// join shared by two branches appears only once. Example: "orders  table0 | INNER JOIN x
		/// ..." and "orders  table0 | LEFT OUTER JOIN y ..." yield the root, then both joins.
		/// </summary>
		internal string BuildFromClause()
		{
			string fromClause								=	string.Empty;
			StringCollection joins							=	new StringCollection();
			foreach (string route in mRoutes)
			{
				string[] routeParts							=	route.Split('|');
				for (int i=0; i<routeParts.Length; i++)
				{
					if (!joins.Contains(routeParts[i]))
						joins.Add(routeParts[i]);
				}
			}
			foreach (string join in joins)
				fromClause									=	fromClause + " " + join + " ";
			return fromClause;
		}

		/// <summary>
		/// Rebuilds the text when there is no cached text or after Reset. Otherwise it reuses
		/// mSelCmdText and adds the recorded operand values as parameters again, in recorded order.
		/// In both cases reset is cleared.
		/// </summary>
		internal SqlCommand BuildQueryCommand(XmlNode itablenode, SqlCommand command)
		{
			if (mSelCmdText == string.Empty || mSelCmdText == null || reset)
			{
				string selectText							=	BuildSelectClause(itablenode);
				string fromText								=	" FROM " + BuildFromClause();
				selectText									+=	fromText;
				if (strcond != string.Empty)
					selectText								=	selectText + " WHERE " + strcond;
				mSelCmdText									=	selectText;
				command.CommandText							=	selectText;
			}
			else
			{
				command.CommandText							=	mSelCmdText;
				foreach (object parValue in mSearchParVal)
					command.Parameters.Add(new SqlParameter(string.Empty, parValue));
			}
			reset											=	false;
			return command;
		}

		/// <summary>
		/// Produces the same SELECT text without touching a command or the cache; the batched read
		/// uses it.
		/// </summary>
		internal string BuildQueryString(XmlNode itablenode)
		{
			string selectText								=	BuildSelectClause(itablenode);
			string fromText									=	" FROM " + BuildFromClause();
			selectText										+=	fromText;
			if (strcond != string.Empty)
				selectText									=	selectText + " WHERE " + strcond;
			reset											=	false;
			return selectText;
		}
		#endregion

		// execute operation functions and submethods
		// handle transactions and connections
		#region Run Procedure
        public void ExecuteOperation(DataContainer objWithValues)
        {
            // An OperationType of None is refused before any connection is opened.
            if (objWithValues.OperationType == OperationTypes.None)
                throw new Exception("You did not specify the type of operation in " + objWithValues.GetType().Name + ".");

            ExecuteOperation(objWithValues, objWithValues.OperationType);
        }
		/// <summary>
		/// Runs one write in its own transaction; deletes skip the user-id and code-id checks. When
		/// BeginTransaction is active, CreateConnection reuses the shared command, and
		/// CommitTransaction, RollBackTransaction and DestroyConnection do nothing, so the outer
		/// transaction decides.
		/// </summary>
		public void ExecuteOperation(DataContainer objWithValues, OperationTypes procType)
		{
			if(procType!=OperationTypes.Delete)
			{
				if (((objWithValues is CodeDataContainer) && mCodeID == -1) || ((objWithValues is LogDataContainer) && mUserId == -1))
				{
					throw new Exception("You did not specify UserId or CodeName.");
				}
			}

            try
			{
				CreateConnection(CommandType.StoredProcedure, true, true);
				ExecuteOperationInternal(objWithValues, procType);
				CommitTransaction();
			}	
			catch (Exception ex)
			{
				RollBackTransaction();
				throw ex;
			}
			finally
			{
				DestroyConnection();
			}
        }

		/// <summary>
		/// Runs all objects in one transaction with the given operation. The id check looks at the
		/// first element on every pass, and an empty list commits an empty transaction.
		/// </summary>
		public void RunMultipleObjects(ArrayList arrayWithObjects, OperationTypes spType)
		{
            try
			{
				CreateConnection(CommandType.StoredProcedure, true, true);
				for(int i=0; i<arrayWithObjects.Count; i++)
				{
					if(spType!=OperationTypes.Delete)
					{
						if (((arrayWithObjects[0] is CodeDataContainer) && mCodeID == -1) || ((arrayWithObjects[0] is LogDataContainer) && mUserId == -1))
							throw new Exception("You did not specify UserId or CodeName.");
					}
					ExecuteOperationInternal((DataContainer)arrayWithObjects[i], spType);
				}
				CommitTransaction();
			}	
			catch (Exception ex)
			{
				RollBackTransaction();
				throw ex;
			}
			finally
			{
				DestroyConnection();
			}
		}

        /// <summary>
        /// Each object supplies its own OperationType. A value of None stops the batch and rolls
        /// back everything done so far.
        /// </summary>
        public void RunMultipleObjects(ArrayList arrayWithObjects)
        {
            if (arrayWithObjects.Count > 0)
                if ((arrayWithObjects[0] is LogDataContainer) && mUserId == -1)
                    throw new Exception("You did not speccify User Id");

            try
            {
                CreateConnection(CommandType.StoredProcedure, true, true);
                for (int i = 0; i < arrayWithObjects.Count; i++)
                {
                    if (((DataContainer)arrayWithObjects[i]).OperationType == OperationTypes.None)
                        throw new Exception("You did not specify the type of stored procedure in " + arrayWithObjects[i].GetType().Name + ".");

                    if (((DataContainer)arrayWithObjects[i]).OperationType != OperationTypes.Delete)
                    {
                        if (((arrayWithObjects[i] is CodeDataContainer) && mCodeID == -1) || ((arrayWithObjects[i] is LogDataContainer) && mUserId == -1))
                            throw new Exception("You did not specify UserId or CodeName.");
                    }
                    ExecuteOperationInternal((DataContainer)arrayWithObjects[i], ((DataContainer)arrayWithObjects[i]).OperationType);
                }
                CommitTransaction();
            }
            catch (Exception ex)
            {
                RollBackTransaction();
                throw ex;
            }
            finally
            {
                DestroyConnection();
            }
        }

		/// <summary>
		/// The order matters. SaveCustomData first reads an inserted key from the parameters of the
		/// procedure just run, then runs further procedures that clear and replace them. The event
		/// must therefore read output parameters from cmd before SaveCustomData runs.
		/// </summary>
		internal void ExecuteOperationInternal(DataContainer objWithValues, OperationTypes procType)
		{
			SqlParameter[]				paramsInObject								=	ReturnParametersFromObjects(objWithValues, procType);
			ExecuteNonQuery(paramsInObject);
			RaiseBaseClassSavedEvent(objWithValues);
			SaveCustomData(objWithValues,procType);
		}
		
		/// <summary>
		/// Replaces all parameters of the shared command with the given array and runs it. Every
		/// slot must hold a parameter, since the collection does not accept null.
		/// </summary>
		internal void ExecuteNonQuery(SqlParameter[] paramsInObject)
		{
			cmd.Parameters.Clear();
			foreach (SqlParameter p in paramsInObject)
				cmd.Parameters.Add(p);
			cmd.ExecuteNonQuery();
		}
		internal SqlParameter[] ReturnParametersFromObjects(DataContainer obj, OperationTypes spType)
		{
			// Array layout: StoredProcNumber slots are filled by fields at their
			// PositionInStoredProc. For non-deletes, @INSUSR or @UPDUSR goes at index
			// StoredProcNumber for log containers, and @code at StoredProcNumber + 1 for code
			// containers except on Update. Example: a log-container insert with StoredProcNumber 4
			// gets an array of 5 with @INSUSR in slot 4.
			int		checkStoreProcParam				=	-1;
			bool	logtable						=	(obj is LogDataContainer);
			// add parameter for the code and user if necessary
			int		spnum							=	0;
			if(spType!=OperationTypes.Delete)
			{
				if (logtable)
					++spnum;
				if (obj is CodeDataContainer && spType != OperationTypes.Update)
					++spnum;
			}
			// The first OperationInfoClass with the requested ProcType chooses the procedure, sets
			// the command text and type, and supplies the parameter count.
			object[] spInfo			=	obj.GetType().GetCustomAttributes(typeof(OperationInfoClass),false);
			if (spInfo == null || spInfo.Length == 0) 
				throw new Exception("The class " + obj.GetType().Name + " doesn't have any stored procedure.");
			bool bfnd				=	false;
			foreach (object spi in spInfo)
			{
				if ( ((OperationInfoClass)spi).ProcType == spType)
				{
					OperationName	=	((OperationInfoClass)spi).OperationName;
					cmd.CommandText	=	OperationName;
					cmd.CommandType	=	CommandType.StoredProcedure;
					checkStoreProcParam					=	((OperationInfoClass)spi).StoredProcNumber;
					bfnd								=	true;
					break;
				}
			}
			if (!bfnd)
				throw new Exception("The class " + obj.GetType().Name + " doesn't have stored procedure for " + spType.ToString() + ".");
			
			// Public and non-public instance fields are both scanned, unlike BuildNode's walk over
			// public fields only.
			System.Reflection.FieldInfo[]		outParams							=	obj.GetType().GetFields(BindingFlags.NonPublic|
				BindingFlags.Instance|
				BindingFlags.Public);
			SqlParameter[] paramsInObject										=	new SqlParameter[checkStoreProcParam + spnum];
			foreach (System.Reflection.FieldInfo field in outParams)
			{
				Object[] attrs													=	field.GetCustomAttributes(typeof(OperationInfoFields), false);
				if ((attrs != null) && (attrs.Length > 0))
				foreach (OperationInfoFields attrs1 in attrs)
				{
					
					if ( (attrs1).ProcType == spType)
					{
						bool valueNullable										=	false;
						Object[] ext											=	field.GetCustomAttributes(typeof(TargetNameAttribute),false);
						//
						if ( (ext != null) && ext.Length > 0)
							valueNullable										=	((TargetNameAttribute)ext[0]).IsNullable;
						//
						else
							throw new Exception("You didn't specify TargetNameAttribute for " + field.Name + " class " + obj.GetType().Name);
						//
						Object objField											=	field.GetValue(obj);
						if (objField != null)
						{
							// A valued field passes its Value. An unvalued or null field passes
							// the TargetNameAttribute DefaultValue, or DBNull, when IsNullable is
							// set; otherwise the write stops with an exception.
							bool		fldIsUsed									=	(bool)objField.GetType().GetProperty("IsValuedAndNotNull").GetValue(objField, null);
							if(fldIsUsed)
								paramsInObject[attrs1.PositionInStoredProc]				=	GetParameterInParams(field, objField, attrs1);
							else
							{
								if(valueNullable)
								{
									Object		tempVal									=	System.Convert.DBNull;
									if(((TargetNameAttribute)ext[0]).DefaultValue!=null)
										tempVal												=	((TargetNameAttribute)ext[0]).DefaultValue;
									SqlParameter	TargetNameParameter						=	new SqlParameter("@" + ((TargetNameAttribute)ext[0]).ToString(), (SqlDbType)objField.GetType().GetProperty("OledbTypeField").GetValue(objField, null));
									TargetNameParameter.Value								=	tempVal;
									TargetNameParameter.Direction							=	attrs1.ParamDirection;
									paramsInObject[attrs1.PositionInStoredProc]				=	TargetNameParameter;
								}
								else
									throw new Exception("You did not specify value for " + field.Name + " class " + obj.GetType().Name + " and doesn't have either default value specified " );
								//
							}
						}
						else
						{
							if(valueNullable)
							{
								Object		tempVal									=	System.Convert.DBNull;
								if(((TargetNameAttribute)ext[0]).DefaultValue!=null)
									tempVal												=	((TargetNameAttribute)ext[0]).DefaultValue;
								System.Type				objType						=	field.FieldType;
								// A throwaway instance, created only to learn the SqlDbType when
								// the field itself is null.
								Object					obje						=	System.Activator.CreateInstance(objType, new Object[0]);
								SqlParameter	TargetNameParameter						=	new SqlParameter("@" + ((TargetNameAttribute)ext[0]).ToString(), (SqlDbType)obje.GetType().GetProperty("OledbTypeField").GetValue(obje, null));
								TargetNameParameter.Value								=	tempVal;
								TargetNameParameter.Direction							=	attrs1.ParamDirection;
								paramsInObject[attrs1.PositionInStoredProc]				=	TargetNameParameter;
							}
							else
								throw new Exception("You did not specify value for " + field.Name + " class " + obj.GetType().Name );
							//
						}
					}
				}
			}
			if (spType != OperationTypes.Delete)
			{
				if (logtable)
				{
					// Deletes were excluded above, so any operation other than Insert names the
					// user parameter @UPDUSR.
					if (spType == OperationTypes.Insert)
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@INSUSR", SqlDbType.Int);
					else if(spType == OperationTypes.Update)
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@UPDUSR", SqlDbType.Int);
					else
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@UPDUSR", SqlDbType.Int);
					paramsInObject[checkStoreProcParam].Value				=	mUserId;
				}
				if(obj is CodeDataContainer && spType != OperationTypes.Update)
				{
					paramsInObject[checkStoreProcParam+1]					=	new SqlParameter("@code", SqlDbType.Int);
					// SaveForAllCompanies sends -1 instead of the code id.
					paramsInObject[checkStoreProcParam+1].Value				=	((CodeDataContainer)obj).SaveForAllCompanies ? -1 : mCodeID;
				}
			}
			return paramsInObject;
		}

		// assemble parameters for a stored procedure from the values of a data row
		internal SqlParameter[]	ReturnParametersFromRow(DataContainer obj, object rowSource, OperationTypes spType)
		{
			// declare the number of SP parameters to be assigned
			int		checkStoreProcParam				=	-1;
			// Uses the same parameter layout as ReturnParametersFromObjects, but each value comes
			// from the row column named by the field's TargetName; a missing or null column counts
			// as no value. Parameter names are upper-cased here, which ExecuteOperation(DataTable)
			// relies on when it looks up "@" plus the upper-cased primary key.
			bool	logtable						=	(obj is LogDataContainer);
			// add parameter for the code and user if necessary
			int		spnum							=	0;
			if(spType!=OperationTypes.Delete)
			{
				if (logtable)
					++spnum;
				if (obj is CodeDataContainer && spType != OperationTypes.Update)
					++spnum;
			}
			// get the class attributes describing the stored procedures
			object[] spInfo			=	obj.GetType().GetCustomAttributes(typeof(OperationInfoClass),false);
			if (spInfo == null || spInfo.Length == 0) 
				throw new Exception("The class " + obj.GetType().Name + " doesn't have any stored procedure.");
			bool bfnd				=	false;
			foreach (object spi in spInfo)
			{
				if ( ((OperationInfoClass)spi).ProcType == spType)
				{
					OperationName	=	((OperationInfoClass)spi).OperationName;
					cmd.CommandText	=	OperationName;
					cmd.CommandType	=	CommandType.StoredProcedure;
					checkStoreProcParam					=	((OperationInfoClass)spi).StoredProcNumber;
					bfnd								=	true;
					break;
				}
			}
			if (!bfnd)
				throw new Exception("The class " + obj.GetType().Name + " doesn't have stored procedure for " + spType.ToString() + ".");
			
			System.Reflection.FieldInfo[]		outParams							=	obj.GetType().GetFields(BindingFlags.NonPublic|
				BindingFlags.Instance|
				BindingFlags.Public);
			SqlParameter[] paramsInObject										=	new SqlParameter[checkStoreProcParam + spnum];
			foreach (System.Reflection.FieldInfo field in outParams)
			{
				Object[] attrs													=	field.GetCustomAttributes(typeof(OperationInfoFields), false);
				if ((attrs != null) && (attrs.Length > 0))
					foreach (OperationInfoFields attrs1 in attrs)
					{
						if ( (attrs1).ProcType == spType)
						{
							bool valueNullable										=	false;
							Object[] ext											=	field.GetCustomAttributes(typeof(TargetNameAttribute),false);
							//
							if ( (ext != null) && ext.Length > 0)
								valueNullable										=	((TargetNameAttribute)ext[0]).IsNullable;
							//
							else
								throw new Exception("You didn't specify TargetNameAttribute for " + field.Name + " class " + obj.GetType().Name);
							//
							Object objField											=	field.GetValue(obj);
							string colname										=	((TargetNameAttribute)ext[0]).TargetName;
							Object	colValue													=	GetDataFromRow(rowSource, colname);
							if (colValue == null && !valueNullable)
								throw new Exception("You did not specify value for " + colname + " class " + obj.GetType().Name);
							if (colValue == null)
							{
								if(((TargetNameAttribute)ext[0]).DefaultValue!=null)
									colValue												=	((TargetNameAttribute)ext[0]).DefaultValue	;
								else
									colValue												=	DBNull.Value								;
							}
							// An instance created only to read the field type's SqlDbType.
							System.Type					objType						=	field.FieldType;
							Object						obje						=	System.Activator.CreateInstance(objType, new Object[0]);

							SqlParameter				TargetNameParameter			=	new SqlParameter("@" + ((TargetNameAttribute)ext[0]).ToString().ToUpper(), (SqlDbType)obje.GetType().GetProperty("OledbTypeField").GetValue(obje, null));
							TargetNameParameter.Value								=	colValue;
							TargetNameParameter.Direction							=	attrs1.ParamDirection;
							paramsInObject[attrs1.PositionInStoredProc]				=	TargetNameParameter;
						}
					}
			}
			if (spType != OperationTypes.Delete)
			{
				if (logtable)
				{
					if (spType == OperationTypes.Insert)
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@INSUSR", SqlDbType.Int);
					else if(spType == OperationTypes.Update)
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@UPDUSR", SqlDbType.Int);
					else
						paramsInObject[checkStoreProcParam]					=	new SqlParameter("@UPDUSR", SqlDbType.Int);
					paramsInObject[checkStoreProcParam].Value				=	mUserId;
				}
				if(obj is CodeDataContainer && spType != OperationTypes.Update)
				{
					paramsInObject[checkStoreProcParam+1]					=	new SqlParameter("@code", SqlDbType.Int);
					paramsInObject[checkStoreProcParam+1].Value				=	((CodeDataContainer)obj).SaveForAllCompanies ? -1 : mCodeID;
				}
			}
			return paramsInObject;
		}

		// subroutine called by the sp routine that assembles the ADO parameter collection
		private SqlParameter GetParameterInParams(System.Reflection.FieldInfo finfo, object objField, OperationInfoFields infoSP)
		{
			// The name is "@" plus the TargetName, the type comes from OledbTypeField and the
			// direction from the attribute, so output and input-output values can be read back
			// from cmd after execution.
			string			fieldName												=	((TargetNameAttribute)finfo.GetCustomAttributes(typeof(TargetNameAttribute), false)[0]).ToString();
			Object			objVal													=	objField.GetType().GetProperty("Value").GetValue(objField, null);
			SqlParameter	objDest													=	new SqlParameter("@" + fieldName
														, (SqlDbType)objField.GetType().GetProperty("OledbTypeField").GetValue(objField, null));
			objDest.Direction														=	infoSP.ParamDirection;
			objDest.Value															=	objVal;
			return	objDest;
		}

		// reads a column value from a DataRow or DataRowView; null when missing or DBNull
		private object GetDataFromRow(object rowSource, string colName)
		{
			// Anything that is not a DataRow is cast to DataRowView. For rows from a view filtered
			// on Deleted, the DataRowView exposes the original values, which is how deleted rows
			// still yield their keys.
			object objReturn						=	null;

			if (rowSource is  System.Data.DataRow)
			{
				if(((DataRow)rowSource).Table.Columns.Contains(colName) && !((DataRow)rowSource).IsNull(colName))
					objReturn						=	((DataRow)rowSource)[colName];
			}
			else
			{
				if(((DataRowView)rowSource).DataView.Table.Columns.Contains(colName) && ((DataRowView)rowSource)[colName] != DBNull.Value)
					objReturn						=	((DataRowView)rowSource)[colName];
			}

			return objReturn;
		}

        /// <summary>
        /// Creates one object per row. Each field whose type derives directly from FieldType gets a
        /// new instance, with Value set when the column named by its TargetName is not null. The
        /// ObjectRowState column must exist and hold an ObjectRowStateValue number.
        /// </summary>
        [Obsolete("Don't use this method any more. Use instead  method SetValuesInObjectsWithState (This is used only in Insurance project.)",false)]
		public ArrayList SetValuesInObjects(DataTable table ,Type objType)
		{
			ArrayList arrayOfObjs						=	new ArrayList();
			foreach (DataRow dr in table.Rows)
			{
                Object objDataContainer					= System.Activator.CreateInstance(objType, new object[0]);

				Type							myType	=	objDataContainer.GetType();

				System.Reflection.FieldInfo[]	fields	=	myType.GetFields(BindingFlags.NonPublic|
																BindingFlags.Instance|
																BindingFlags.Public	);
				foreach(System.Reflection.FieldInfo field in fields)
				{
					if(field.FieldType.BaseType == typeof(FieldType))
					{
						string fieldName				=	((TargetNameAttribute)field.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString();
						Type					objType1=	field.FieldType;
						Object					objectWithValue
														=	Activator.CreateInstance(objType1, new object[0]);
						//
						if (!dr.IsNull(fieldName))
						{
							objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,dr[fieldName],null);
						}
						field.SetValue(objDataContainer, objectWithValue);
					}
				}
				objDataContainer.GetType().GetProperty("ObjectRowState").SetValue(objDataContainer,(ObjectRowStateValue)int.Parse(dr["ObjectRowState"].ToString()),null);
				arrayOfObjs.Add(objDataContainer);
			}
			return arrayOfObjs;
		}

		/// <summary>
		/// Turns a changed DataTable into objects for writing. It first makes one object per
		/// deleted row, holding only its primary key and OperationType Delete, then one per added
		/// or modified row with Insert or Update and all non-null columns. Deletes therefore come
		/// first in the returned list. The view's row-state filter is restored afterwards.
		/// </summary>
		public ArrayList SetValuesInObjectsWithState(DataTable table ,Type objType)
		{
            ArrayList arrayOfObjs = new ArrayList();

			DataViewRowState currFilter=table.DefaultView.RowStateFilter;
			try
			{
				table.DefaultView.RowStateFilter=DataViewRowState.Deleted;
				DataView dv=table.DefaultView;
				for(int i=0;i<dv.Count;i++)
				{
					Object objClass							=	System.Activator.CreateInstance(objType,new object[]{});
					//
					string							pkName	=	((PrimaryKeyAttribute)objClass.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute), false).GetValue(0)).PrimaryKey;
					FieldInfo[]						ffields	=	objClass.GetType().GetFields(BindingFlags.NonPublic|
																	BindingFlags.Instance|
																	BindingFlags.Public	);
					foreach(FieldInfo field in ffields)
					{
						if(field.FieldType.BaseType == typeof(FieldType))
						{
							string fieldName				=	((TargetNameAttribute)field.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString();
							// Only the primary-key field is set for a deleted row, and the break
							// stops the field loop after it.
							if(fieldName == pkName && dv[i][fieldName]!=DBNull.Value)
							{
								Type					objFieldType=	field.FieldType;
								Object					objectWithValue
																=	Activator.CreateInstance(objFieldType, new object[0]);
								//
                                Type propValueType = objectWithValue.GetType().GetProperty("Value").PropertyType;
								// A decimal above int.MaxValue raises
								// DecimalToIntegerCastFailedException. Int-to-decimal and
								// numeric-to-bool conversions follow, with any nonzero value
								// meaning true.
								if (propValueType == typeof(int) && dv[i][fieldName].GetType() == typeof(decimal))
                                {
									if((decimal)dv[i][fieldName]>int.MaxValue)
										throw new DecimalToIntegerCastFailedException(this.GetType().Name);
									else
										objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,int.Parse(dv[i][fieldName].ToString()),null);
								}
								else
                                    if (propValueType == typeof(decimal) && dv[i][fieldName].GetType() == typeof(int))
									objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,decimal.Parse(dv[i][fieldName].ToString()),null);
								else
                                        if (propValueType == typeof(bool))
									if(dv[i][fieldName].GetType() == typeof(decimal) || dv[i][fieldName].GetType() == typeof(int) || dv[i][fieldName].GetType() == typeof(short) || dv[i][fieldName].GetType() == typeof(byte) || dv[i][fieldName].GetType() == typeof(double))
										if(decimal.Parse(dv[i][fieldName].ToString())!=0)
											objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,true,null);
										else
											objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,false,null);
									else
										objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,dv[i][fieldName],null);
								else
									objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,dv[i][fieldName],null);
								field.SetValue(objClass, objectWithValue);
								break;
							}
						}
					}
					((DataContainer)objClass).OperationType = OperationTypes.Delete;
					arrayOfObjs.Add(objClass);
				}
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				table.DefaultView.RowStateFilter=currFilter;
			}
			//
			Type				customFieldsType					=	null;
			DataColumn[]		custColumns			=	null;
			object[]			constructorPars		=	new Object[0];
			// A probe instance tells whether the type has a custom-field container; only then are
			// custom columns looked for.
			object				customFieldsData					=	((DataContainer)System.Activator.CreateInstance(objType, constructorPars)).CustomFieldsData;
			if(customFieldsData!=null)
			{
				customFieldsType								=	customFieldsData.GetType();
				//Added so that Custom Fields can work for merges
				custColumns						=	DataTableCustomColumns(table);
			}
			foreach (System.Data.DataRow dr in table.Rows)
			{
				// Unchanged, deleted and detached rows produce no object in this pass.
				if(dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Unchanged && dr.RowState != DataRowState.Detached)
				{
					object							myObj	=	System.Activator.CreateInstance(objType, constructorPars);

					System.Reflection.FieldInfo[]	fields	=	myObj.GetType().GetFields(BindingFlags.NonPublic|
						BindingFlags.Instance|
						BindingFlags.Public);
					foreach(System.Reflection.FieldInfo field in fields)
					{
						if(field.FieldType.BaseType == typeof(FieldType))
						{
							string fieldName				=	((TargetNameAttribute)field.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0)).ToString();
							if (!dr.IsNull(fieldName))
							{
								Type					objType2=	field.FieldType;
								Object					objectWithValue
																=	Activator.CreateInstance(objType2, new object[0]);
								//
								Type propValueType = objectWithValue.GetType().GetProperty("Value").PropertyType;
								if (propValueType == typeof(int) && dr[fieldName].GetType() == typeof(decimal))
								{
									if((decimal)dr[fieldName]>int.MaxValue)
										throw new DecimalToIntegerCastFailedException(this.GetType().Name);
									else
										objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,int.Parse(dr[fieldName].ToString()),null);
								}
								else
                                    if (propValueType == typeof(decimal) && dr[fieldName].GetType() == typeof(int))
									objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,decimal.Parse(dr[fieldName].ToString()),null);
								else
                                        if (propValueType == typeof(bool))
									if(dr[fieldName].GetType() == typeof(decimal) || dr[fieldName].GetType() == typeof(int) || dr[fieldName].GetType() == typeof(short) || dr[fieldName].GetType() == typeof(byte) || dr[fieldName].GetType() == typeof(double))
										if(decimal.Parse(dr[fieldName].ToString())!=0)
											objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,true,null);
										else
											objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,false,null);
									else
										objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,dr[fieldName],null);
								else
									objectWithValue.GetType().GetProperty("Value").SetValue(objectWithValue,dr[fieldName],null);
								field.SetValue(myObj, objectWithValue);
							}
						}
					}
					if (dr.RowState == DataRowState.Added)
						((DataContainer)myObj).OperationType = OperationTypes.Insert;
					else
						((DataContainer)myObj).OperationType = OperationTypes.Update;

					if(custColumns!=null)
					{
						// CreateCustomFields decides, per custom column, whether its value is
						// inserted, updated or deleted, based on the row's versions.
						DataContainer objCustomFields	=	CreateCustomFields(custColumns,dr,customFieldsType);
						myObj.GetType().GetProperty("CustomFieldDataInternal",BindingFlags.NonPublic|BindingFlags.Instance).SetValue(myObj,objCustomFields,null);
					}
					arrayOfObjs.Add(myObj);
				}
			}
			return arrayOfObjs;
		}
		#endregion

		#region Execute Procedure with DataTable/DataSet/Return Value
		/// <summary>
		/// Executes a stored procedure which handles data base changes and return data
		/// It builds the call using the string, tags it with these parameters and 
		/// returns the data as a dataset which can then be typed to a table in the context
		/// of your calling code.
		/// </summary>
		/// <param name="spName">The name of the stored procedure</param>
		/// <param name="parameters">The collections of SQLParameters to be tagged to the SP call</param>
		/// <param name="tableName">Name given to the first returned table</param>
		/// <returns>Dataset of the returned filled table</returns>
		public System.Data.DataSet ExecuteOperation(string spName, SqlParameter[] parameters, string tableName)
		{
			// Opens a connection without starting a transaction of its own, or uses the running
			// one. The adapter leaves an already open connection open, and DestroyConnection
			// closes it.
			DataSet dataOfSp = new DataSet();
		
            try
			{
				CreateConnection(CommandType.StoredProcedure, true, false);
				cmd.CommandText	=	spName;
				cmd.Parameters.Clear();
				for (int i=0;i<parameters.Length ;i++)
				{
					cmd.Parameters.Add(parameters[i]);
				}
				dtAdt										=	new SqlDataAdapter(cmd);
				dtAdt.Fill(dataOfSp);
				// Only the first returned table is renamed, and only when a name is given.
				if(tableName.Length>0 && dataOfSp.Tables.Count>0)
				dataOfSp.Tables[0].TableName					=	tableName;
				
			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DestroyConnection();
				if(dtAdt!=null)
					dtAdt.Dispose();
			}
			return dataOfSp;
		}

        /// <summary>
        /// Runs a procedure and returns the values of its Output and InputOutput parameters in
        /// collection order. ReturnValue parameters are not included.
        /// </summary>
        public System.Collections.ArrayList ExecuteOperation(string spName, SqlParameter[] parameters)
        {
            ArrayList dataOfSp = new ArrayList();

			try
			{
				CreateConnection(CommandType.StoredProcedure, true, false);
				cmd.Parameters.Clear();
				for (int i=0;i<parameters.Length ;i++)
				{
					cmd.Parameters.Add(parameters[i]);
				}
				cmd.CommandText	=	spName;
				cmd.ExecuteNonQuery();
				foreach(SqlParameter param in cmd.Parameters)
				{
					if(param.Direction==ParameterDirection.InputOutput || param.Direction==ParameterDirection.Output)
						dataOfSp.Add(param.Value);
				}

			}	
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DestroyConnection();
			}
			return dataOfSp;
		}
		#endregion

		#region Execute Procedure with DataTable
		/// <summary>
		/// Saves a changed DataTable in one transaction. Each added or modified row runs the type's
		/// Insert or Update procedure, followed by its custom-field values keyed by the primary-key
		/// parameter. Then each deleted row, read through a view filtered on Deleted, runs the
		/// Delete procedure. Rows keep their row states, since AcceptChanges is not called.
		/// </summary>
		public void ExecuteOperation(DataTable table, Type objType)
		{
			bool commited=false;
			try
			{
				Type				customFieldsType					=	null;
				DataColumn[]		custColumns			=	null;
				object[]			constructorPars		=	new Object[0];
				object				customFieldsData					=	((DataContainer)System.Activator.CreateInstance(objType, constructorPars)).CustomFieldsData;
				if(customFieldsData!=null)
				{
					customFieldsType								=	customFieldsData.GetType();
					//Added so that Custom Fields can work for merges
					custColumns						=	DataTableCustomColumns(table);
				}
				//
				CreateConnection(CommandType.StoredProcedure, true, true);
				foreach (DataRow dr in table.Rows)
				{
					if(dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Unchanged && dr.RowState != DataRowState.Detached)
					{
						object							myObj	=	System.Activator.CreateInstance(objType, constructorPars);
						SqlParameter[]					myParams;
						if (dr.RowState == DataRowState.Added)
							myParams						=	ReturnParametersFromRow((DataContainer)myObj, dr, OperationTypes.Insert);
						else
							myParams						=	ReturnParametersFromRow((DataContainer)myObj, dr, OperationTypes.Update);

						ExecuteNonQuery(myParams);

						if(custColumns!=null)
						{
							//
							DataContainer objWithCustFields	=	CreateCustomFields(custColumns,dr,customFieldsType);
							string PKname					=	((PrimaryKeyAttribute)objType.GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0)).PrimaryKey.ToUpper();
							// The key is read from the just-executed command's parameters, under
							// the upper-cased name that ReturnParametersFromRow gave it. A DBNull
							// key skips the custom values.
							if(cmd.Parameters.Contains("@" + PKname) && cmd.Parameters["@" + PKname].Value != DBNull.Value)
								SaveCustomData(objWithCustFields,Convert.ToInt32(cmd.Parameters["@" + PKname].Value));
						}
					}
				}
				//
				table.DefaultView.RowStateFilter				=	DataViewRowState.Deleted;
				DataView dvIter									=	table.DefaultView;
				// From this point, the finally block resets the view filter to CurrentRows with
				// Unchanged. A failure before this point leaves the filter as it was.
				commited										=	true;
				for(int i=0;i<dvIter.Count;i++)
				{
					Object myObj								=	System.Activator.CreateInstance(objType, constructorPars);
					ExecuteNonQuery(ReturnParametersFromRow((DataContainer)myObj, dvIter[i], OperationTypes.Delete));
				}
				CommitTransaction();
			}
			catch(Exception ex)
			{
				RollBackTransaction();
				throw ex;
			}
			finally
			{
				//
				if (commited)
					table.DefaultView.RowStateFilter				=	DataViewRowState.CurrentRows
																		| DataViewRowState.Unchanged;
				//
				DestroyConnection();
			}
		}
		#endregion

		#region Methods for Locking in Transaction Mode
		/// <summary>
		/// Outside a transaction, each call makes a new command and connection. openConnection
		/// false leaves the connection closed for the caller to open, and openTransaction starts a
		/// transaction on cmd. Inside a transaction, only the command type changes.
		/// </summary>
		private void CreateConnection(CommandType cmdType, bool openConnection, bool openTransaction)
		{
			if (!bTransactionRunning)
			{
				cmd												=	new SqlCommand();
				cmd.CommandType									=	cmdType;
				cn												=	new SqlConnection(DataAccessComponent.ConnectionString);
				cmd.Connection									=	cn;
				if(openConnection)
				{
					cn.Open();
					if (openTransaction)
						cmd.Transaction							=	cn.BeginTransaction();
				}
			}
			else
			{
				cmd.CommandType									=	cmdType;
			}
		}

		/// <summary>
		/// Closes only what this operation opened; a running transaction's connection stays open.
		/// </summary>
		private void DestroyConnection()
		{
			if (!bTransactionRunning)
			{
				cn.Close();
				cn.Dispose();
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Rolls back only a transaction that CreateConnection started for this call.
		/// </summary>
		private void RollBackTransaction()
		{
			if (!bTransactionRunning && cmd.Transaction != null)
				cmd.Transaction.Rollback();
		}

		/// <summary>
		/// Relies on CreateConnection having opened a transaction; every caller passes
		/// openTransaction true.
		/// </summary>
		private void CommitTransaction()
		{
			if (!bTransactionRunning)
				cmd.Transaction.Commit();
		}

		/// <summary>
		/// Opens the shared connection and transaction, and from then on every method reuses cn and
		/// cmd. Commit or RollBack ends the transaction but leaves the connection open;
		/// CloseConnection releases it.
		/// </summary>
		public void BeginTransaction(System.Data.IsolationLevel _isolationLevel)
		{
			cn												=	new SqlConnection(DataAccessComponent.ConnectionString);
			cmd												=	new SqlCommand();
			cmd.Connection									=	cn;
			cmd.Connection.Open();
			cmd.Transaction									=	cn.BeginTransaction(_isolationLevel);
			bTransactionRunning								=	true;
		}

		public void BeginTransaction()
		{
			cn												=	new SqlConnection(DataAccessComponent.ConnectionString);
			cmd												=	new SqlCommand();
			cmd.Connection									=	cn;
			cmd.Connection.Open();
			cmd.Transaction									=	cn.BeginTransaction();
			bTransactionRunning								=	true;
		}

		/// <summary>
		/// Ends the transaction and clears the flag, but the connection stays open until
		/// CloseConnection.
		/// </summary>
		public void Commit()
		{
			if (cn == null || cmd == null || cmd.Transaction == null)
				throw new Exception("You did not open a transaction");
			cmd.Transaction.Commit();
			bTransactionRunning								=	false;
		}

		public void RollBack()
		{
			if (cn == null || cmd == null || cmd.Transaction == null)
				throw new Exception("You did not open a transaction");
			cmd.Transaction.Rollback();
			bTransactionRunning								=	false;
		}

		/// <summary>
		/// Closes and disposes the connection, command and adapter, and clears the transaction flag
		/// even when closing throws.
		/// </summary>
		public void CloseConnection()
		{
			if (cn == null || cmd == null)
				throw new Exception("You did not open a connection");
			try
			{
				cmd.Connection.Close();
				cn.Dispose();
				cmd.Dispose();
				if(dtAdt!=null)
					dtAdt.Dispose();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				bTransactionRunning							=	false;
			}
		}
		#endregion

		#region BaseClass Event Handling
		protected virtual void OnBaseClassSaved(BaseClassSavedEventArgs e)
		{
			if (BaseClassSaved != null)
				BaseClassSaved(this, e);
		}
		protected void RaiseBaseClassSavedEvent(DataContainer objSource)
		{
			if (BaseClassSaved != null)
			{
				if(bReadOutputParams)
				{
					ArrayList outputesParams						=	new System.Collections.ArrayList();
					foreach(SqlParameter param in cmd.Parameters)
					{
						if(param.Direction != System.Data.ParameterDirection.Input)
						{
							outputesParams.Add(param.Value);
							SetFieldValue(objSource, param.ParameterName.Substring(1), param.Value);
						}
					}
					if(outputesParams.Count>0)
					{
						object[] outPutValues						=	outputesParams.ToArray();
						BaseClassSaved(this, new BaseClassSavedEventArgs(objSource,outPutValues));
					}
					else
						BaseClassSaved(this, new BaseClassSavedEventArgs(objSource));
				}
				else
					BaseClassSaved(this, new BaseClassSavedEventArgs(objSource));
			}
		}
		/// <summary>
		/// Creates the field's FieldType instance when it is null, then sets its Value.
		/// </summary>
		private void SetFieldValue(DataContainer objBaseClass, string ColName, object Value)
		{
			System.Reflection.FieldInfo		field							=	objBaseClass.GetFieldInfoByColumnName(ColName);
			Object							objectField						=	field.GetValue(objBaseClass);
			if (objectField == null)
			{
				Type						objType							=	field.FieldType;
				objectField													=	Activator.CreateInstance(objType, new Object[0]);
				field.SetValue(objBaseClass, objectField);
			}
			objectField.GetType().GetProperty("Value").SetValue(objectField,Value,null);
		}

		public bool TransactionRunning
		{
			get{return bTransactionRunning;}
		}
		#endregion

		#region Methods to Support Constraint
		public static int GetNextId(DataContainer obj)
		{
			int lastVal						=	-1;
			string tableName				=	((TableNameAttribute)obj.GetType().GetCustomAttributes(typeof(TableNameAttribute), false).GetValue(0)).TableName;
			//
			SqlConnection dbCnn				=	new SqlConnection(DataAccessComponent.ConnectionString	);
			SqlCommand cmdInfo				=	new SqlCommand("GBL_GETNEXTID", dbCnn					);
			cmdInfo.CommandType				=	CommandType.StoredProcedure								;
			SqlParameter paramInfo			=	new SqlParameter("@tblName", SqlDbType.VarChar, 32		);
			paramInfo.Value					=	tableName												;
			cmdInfo.Parameters.Add(paramInfo)																	;
			paramInfo						=	new SqlParameter("@LastVal", SqlDbType.Int, 4			);
			paramInfo.Direction				=	ParameterDirection.Output								;
			cmdInfo.Parameters.Add(paramInfo)																	;
			//
            try
            {
                cmdInfo.Connection.Open();
                cmdInfo.ExecuteNonQuery();
                //
                lastVal = (int)cmdInfo.Parameters["@LastVal"].Value;
                //Set value of primary key
                string pkFieldName = ((PrimaryKeyAttribute)obj.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute), false).GetValue(0)).PrimaryKey;
                FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                foreach (FieldInfo field in fields)
                {
                    if (field.FieldType.BaseType == typeof(FieldType))
                    {
                        // The TargetName must equal the primary-key name exactly, case included.
                        if (pkFieldName == ((TargetNameAttribute)field.GetCustomAttributes(typeof(TargetNameAttribute), false).GetValue(0)).ToString())
                        {
                            object objVal = field.GetValue(obj);
                            if (objVal != null)
                                objVal.GetType().GetProperty("Value").SetValue(objVal, lastVal, null);
                            else
                            {
                                Type objType = field.FieldType;
                                objVal = Activator.CreateInstance(objType, new Object[0]);
                                objVal.GetType().GetProperty("Value").SetValue(objVal, lastVal, null);
                                field.SetValue(obj, objVal);
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                cmdInfo.Connection.Close();
                cmdInfo.Connection.Dispose();
                cmdInfo.Dispose();
            }
			return lastVal;
		}

		/// <summary>
		/// Same procedure call as the overload above, but it only returns the id.
		/// </summary>
		public static int GetNextId(Type objType)
		{
			int lastVal						=	-1;
			string tableName				=	((TableNameAttribute)objType.GetCustomAttributes(typeof(TableNameAttribute), false).GetValue(0)).TableName;
			//
			SqlConnection dbCnn				=	new SqlConnection(DataAccessComponent.ConnectionString	);
			SqlCommand cmdInfo				=	new SqlCommand("GBL_GETNEXTID", dbCnn					);
			cmdInfo.CommandType				=	CommandType.StoredProcedure								;
			SqlParameter paramInfo			=	new SqlParameter("@tblName", SqlDbType.VarChar, 32		);
			paramInfo.Value					=	tableName												;
			cmdInfo.Parameters.Add(paramInfo)																	;
			paramInfo						=	new SqlParameter("@LastVal", SqlDbType.Int, 4			);
			paramInfo.Direction				=	ParameterDirection.Output								;
			cmdInfo.Parameters.Add(paramInfo)																	;
			//
			try
			{
				cmdInfo.Connection.Open();
				cmdInfo.ExecuteNonQuery();
				//
				lastVal						=	(int)cmdInfo.Parameters["@LastVal"].Value;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				cmdInfo.Connection.Close();
				cmdInfo.Connection.Dispose();
				cmdInfo.Dispose();
			}
			return lastVal;
		} 
		#endregion

		#region Output parameters
		public bool ReadOutputParams
		{
			set{ bReadOutputParams = value; }
			get{ return bReadOutputParams; }
		}
		#endregion

		#region Private methods that support custom fields
		//Adding custom fields
		private string[] GetCustomSelectClause(DataContainer objBaseClass)
		{
			// Wraps the main query once per custom field that is targeted or filtered. Prefixes
			// are inserted in front and suffixes appended, so field 0 is the innermost level: "
			// SELECT V_PROP1.* ... FROM ( SELECT V_PROP0.* ... FROM ( main ) V_PROP0 LEFT JOIN ...
			// ) V_PROP1 LEFT JOIN ...". Each level joins on the parent's primary key, so that key
			// must be selected. Returns null when there are no such fields.
			string[] res=null;
			DataContainer objCust = GetCustomFields(objBaseClass);
			if(objCust!=null)
			{
				StringBuilder sPrefix = new StringBuilder();
				StringBuilder sSufix = new StringBuilder();

				FieldInfo[] fields=objCust.GetType().GetFields();
	
				int custFieldOrder=0;

				foreach(FieldInfo fInfo in fields)
				{
					object obj=fInfo.GetValue(objCust);

					if(obj!=null && obj is FieldType)
						if(((FieldType)obj).InTarget || ((FieldType)obj).mSelOp.Length>0)
						{	
							sPrefix.Insert(0,ProcessFirstSelectClause(fInfo, (FieldType)obj, custFieldOrder));
							sSufix.Append(ProcessSecondSelectClause(fInfo, (FieldType)obj, ((PrimaryKeyAttribute)objBaseClass.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0)).PrimaryKey, custFieldOrder));
							custFieldOrder++;
						}
				}
				if(sPrefix.Length>0 && sSufix.Length>0)
				{
					res	=	new string[2];
					res[0]=sPrefix.ToString();
					res[1]=sSufix.ToString();
				}
			}
			return res;
		}
	
		private DataContainer GetCustomFields(DataContainer objMain)
		{
			object obj=objMain.GetType().GetProperty("CustomFieldDataInternal",BindingFlags.NonPublic|BindingFlags.Instance).GetValue(objMain,null);
			if(obj!=null)
				return (DataContainer)obj;
			return null;
		}

		private string ProcessFirstSelectClause(System.Reflection.FieldInfo fInfo, FieldType objField, int custFieldOrder)
		{
			// The value column is added to targetsSorted with an Order one above the current
			// maximum, or 1 when the table is empty, so it lands after all normal columns. Target
			// stays empty because the select list has already been built.
			string firstPortion=" SELECT V_PROP"+custFieldOrder+".* ";
			if(objField.InTarget)
			{
				TargetNameAttribute fieldName=(TargetNameAttribute)fInfo.GetCustomAttributes(typeof(TargetNameAttribute),false).GetValue(0);
				string newCol=fieldName.SearchName;
				firstPortion+=", T_PROP"+custFieldOrder+".PropertyValue AS ["+newCol+"]";

				object obj=targetsSorted.Compute("max(Order)",string.Empty);
				if(obj==System.DBNull.Value)
					obj=Convert.ToInt32("0");
				obj=Convert.ToInt32(obj)+1;
				targetsSorted.Rows.Add(new object[]{string.Empty,obj,objField.GetType().GetProperty("Value").PropertyType.FullName,newCol,newCol,true,fieldName.PropertyName});
			}
			firstPortion+=" FROM ( ";
			//
			return firstPortion;
		}

		private string ProcessSecondSelectClause(System.Reflection.FieldInfo fInfo, FieldType objField, string pkParentName, int custFieldOrder)
		{
			// Joins the rows of the custom-values table for this property ID on FKParent = the
			// main row's primary key. The LEFT JOIN keeps main rows that have no value.
			string secondPortion=" ) V_PROP"+custFieldOrder+" LEFT JOIN (SELECT * FROM ";
			secondPortion+=((CustomPropertyInfo)fInfo.GetCustomAttributes(typeof(CustomPropertyInfo),false).GetValue(0)).DataTableName;
			secondPortion+=" WHERE FKProperty = "+((CustomPropertyInfo)fInfo.GetCustomAttributes(typeof(CustomPropertyInfo),false).GetValue(0)).ID+" ) AS T_PROP"+custFieldOrder;
			secondPortion+=" ON V_PROP"+custFieldOrder+"."+pkParentName+" =  T_PROP"+custFieldOrder+".FKParent ";
				
			// Any filter on the custom value follows as a WHERE at this nesting level.
			secondPortion+=SetCustomFieldParameters(objField, fInfo.Name, custFieldOrder);
			return secondPortion;
		}

		private string SetCustomFieldParameters(FieldType objField, string fieldname, int custFieldOrder)
		{
			string condition=string.Empty;
			if(objField.mSelOp.Length > 0 && objField.mSelOp != "False")
			{
				string strParmPrefix				=	mTableName + fieldname	;
				Object searchParams					=	objField.GetType().GetField("xSearchParams").GetValue(objField);
				//                        
				if (searchParams == null && objField.mSelOp != "IsNull")
					throw new NoOperandsPresentException();
				//
				int intOperandCount					=	(objField.mSelOp != "IsNull")?((System.Array)searchParams).GetLength(0):0;
				//
				switch (objField.mSelOp)
				{
					case "Between":
						if(intOperandCount != 2)
							throw new IncorrectNumberOfOperandsException(fieldname);
						break;
					case "In" :
						if(intOperandCount == 0)
							throw new IncorrectNumberOfOperandsException(fieldname);
						break;
					default :
						if(intOperandCount > 1)
							throw new IncorrectNumberOfOperandsException(fieldname);
						break;
				}
				//
				string			strOperandType			=	string.Empty		;
				if (objField.mSelOp != "IsNull")
				{
					if(intOperandCount > 0)
					{
						strOperandType					=	((System.Array)searchParams).GetValue(0).GetType().Name;
					}
					else
						throw new VoidListOfOperandsException(fieldname);
				}
				if(objField.mSelOp == "Equal" || objField.mSelOp == "In")
					if(strOperandType=="DateTime")
						throw new DateTimeEqualException();
				//
				for (int k=0;k<intOperandCount;k++)
				{
					//
					object		operandValue					=	((System.Array)searchParams).GetValue(k);
					string		strParmNam				=	"@" + strParmPrefix + k;
					if(cmd.Parameters.Contains(strParmNam))
						strParmNam							+=	"0";
					olepar								=	new SqlParameter(strParmNam, objField.OledbTypeField);
					olepar.Value						=	operandValue;
					cmd.Parameters.Add(olepar);
				}
				// Each filtered custom field brings its own WHERE, e.g. " WHERE NOT
				// T_PROP0.PropertyValue = @ordersColor0 ".
				string		strFieldCond			=	" WHERE ";
				if (objField.NOT)
					strFieldCond				=	" WHERE NOT ";
				strFieldCond					+=	"T_PROP"+custFieldOrder + ".PropertyValue ";
				switch (objField.mSelOp)
				{
					case "Between" :
						strFieldCond				+=	" BETWEEN @" + strParmPrefix + "0 ";
						strFieldCond				+=	" AND @" + strParmPrefix + "1 ";
						break;
					case "IsNull" :
						strFieldCond				+=	" IS NULL ";
						break;
					case "In" :
						string strParams			=	"(";
						for (int i=0;i<intOperandCount;i++)
						{
							strParams				+=	"@" + strParmPrefix + i + ",";
						}
						strParams					=	strParams.Remove(strParams.Length - 1, 1);
						strParams					+=	")";
						strFieldCond				+=	" IN" + strParams;
						break;
					case "Like" :
						strFieldCond				+=	" LIKE @" + strParmPrefix + "0 ";
						break;
					case "LessThanOrEqual" :
						strFieldCond				+=	" <= @" + strParmPrefix + "0 ";
						break;
					case "LessThan" :
						strFieldCond				+=	" < @" + strParmPrefix + "0 ";
						break;
					case "GreaterThanOrEqual" :
						strFieldCond				+=	" >= @" + strParmPrefix + "0 ";
						break;
					case "GreaterThan" :
						strFieldCond				+=	" > @" + strParmPrefix + "0 ";
						break;
					case "Equal" :
						strFieldCond				+=	" = @" + strParmPrefix + "0 ";
						break;
				}
				condition=strFieldCond;
			}
			return condition;
		}

		/// <summary>
		/// A delete of the main object saves nothing here. After an insert the key comes from
		/// GetInsertedPrimaryKey, after an update from the object itself; without a key no custom
		/// values are saved.
		/// </summary>
		private void SaveCustomData(DataContainer objWithValues, OperationTypes procType)
		{
			if(procType==OperationTypes.Delete)
				return;
			DataContainer objCustData	= GetCustomFields(objWithValues);
			if(objCustData!=null)
			{
				if(procType==OperationTypes.Insert)
				{
					object pkMainObject	= GetInsertedPrimaryKey(objWithValues);
					if(pkMainObject!=null)
						SaveCustomData(objCustData, Convert.ToInt32(pkMainObject));
				}
				else if(procType==OperationTypes.Update)
				{
					object pkMainObject	= objWithValues.GetPrimaryKeyValue();
					if(pkMainObject!=null)
						SaveCustomData(objCustData, Convert.ToInt32(pkMainObject));
				}
			}
		}

		private void SaveCustomData(DataContainer objCustomData, int pkMainObject)
		{
			FieldInfo[] fields			=objCustomData.GetType().GetFields();
			foreach(FieldInfo fInfo in fields)
			{
				object objField=fInfo.GetValue(objCustomData);
				if(objField!=null && objField is FieldType)
				{
					OperationTypes saveObjectType=(OperationTypes)objField.GetType().GetProperty("OperationType").GetValue(objField,null);
					switch(saveObjectType)
					{
						case OperationTypes.None :
							//Nothing to do: is not valued
							continue;
						case OperationTypes.Delete :
							break;
						default ://Insert or Update
							if(saveObjectType!=OperationTypes.Delete && !((FieldType)objField).IsValuedAndNotNull)
								continue;//Nothing to do: is not valued
							break;
					}
					string custSp=GetCustomStoredProcedure(fInfo, saveObjectType);
					object propertyID=GetCustomFieldID(fInfo);
					if(custSp.Length>0 && propertyID!=null)
					{
						cmd.CommandType					=	CommandType.StoredProcedure;
						cmd.CommandText					=	custSp;
						int paramCount=(saveObjectType==OperationTypes.Delete?2:3);
						SqlParameter[] parameters		=	new SqlParameter[paramCount];
						parameters[0]					=	new SqlParameter("@FKProperty", propertyID);
						parameters[1]					=	new SqlParameter("@FKParent", pkMainObject);
						if(saveObjectType!=OperationTypes.Delete)
							parameters[2]				=	new SqlParameter("@PropertyValue", objField.GetType().GetProperty("Value").GetValue(objField,null));
						ExecuteNonQuery(parameters);
					}
				}
			}
		}

		/// <summary>
		/// Runs CFieldsValues_DELETE for an object id and table name on the shared command.
		/// </summary>
		private void DeleteCustomData(string dataTableName, int objID)
		{
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "CFieldsValues_DELETE";
			SqlParameter[] parameters	=	new SqlParameter[2];
			parameters[0]				=	new SqlParameter("@PKObjectID", objID);
			parameters[1]				=	new SqlParameter("@TableName",  dataTableName);
			ExecuteNonQuery(parameters);
		}
				
		/// <summary>
		/// For an auto-increment key, the value is the parameter named "@" plus the PrimaryKey
		/// text, which must match the name built from TargetName; the result is null when that
		/// parameter is absent. Otherwise the object's own key value is returned.
		/// </summary>
		private object GetInsertedPrimaryKey(DataContainer objWithValues)
		{
			object result=null;
			PrimaryKeyAttribute pkAtt=(PrimaryKeyAttribute)objWithValues.GetType().GetCustomAttributes(typeof(PrimaryKeyAttribute),false).GetValue(0);
			if(pkAtt.IsAutoIncrement)
			{
				if(cmd.Parameters.Contains("@"+pkAtt.PrimaryKey))
					result=cmd.Parameters["@"+pkAtt.PrimaryKey].Value;
			}
			else
				result=objWithValues.GetPrimaryKeyValue();
			return result;
		}

		/// <summary>
		/// Returns the first attribute whose ProcType matches, or an empty string when none does.
		/// </summary>
		private string GetCustomStoredProcedure(FieldInfo fInfoCustom, OperationTypes saveType)
		{
			string custSPname=string.Empty;
			object[] att=fInfoCustom.GetCustomAttributes(typeof(OperationInfoClassCustom),false);
			if(att!=null && att.Length>0)
			{
				foreach(OperationInfoClassCustom attItem in att)
				{
					if(attItem.ProcType==saveType)
					{
						custSPname=attItem.OperationName;
						break;
					}
				}
			}
			return custSPname;
		}

		private object GetCustomFieldID(FieldInfo fInfoCustom)
		{
			object result=null;
			object[] att=fInfoCustom.GetCustomAttributes(typeof(CustomPropertyInfo),false);
			if(att!=null && att.Length>0)
			{
				result=((CustomPropertyInfo)att[0]).ID;
			}
			return result;
		}

		/// <summary>
		/// True when any targetsSorted row is marked as a custom field.
		/// </summary>
		private bool SelectContainsCustomFields()
		{
			bool result=false;
			if(targetsSorted!=null && targetsSorted.Rows.Count>0)
				foreach(DataRow dr in targetsSorted.Rows)
				{
					if((bool)dr["IsCustomField"])
					{
						result=true;
						break;
					}
				}
			return result;
		}

		/// <summary>
		/// Copies the template's custom container and fills each custom column from the current
		/// reader row by its alias; a DBNull value sets xDBNull instead. Called once per row.
		/// </summary>
		private DataContainer SetCustomFieldClass(DataContainer objWithCustField)
		{
			DataContainer objClone=GetCustomFields(objWithCustField).Copy();
			object objTemp;
			foreach(DataRow dr in targetsSorted.Rows)
				if((bool)dr["IsCustomField"])
				{
					objTemp=objClone.GetType().GetProperty(dr["PropertyName"].ToString()).GetValue(objClone,null);
					if(dtRdr[dr["Alias"].ToString()]!=DBNull.Value)
						objTemp.GetType().GetProperty("Value").SetValue(objTemp,dtRdr[dr["Alias"].ToString()],null);
					else
						((FieldType)objTemp).xDBNull=true;
					((FieldType)objTemp).Filled=true;
				}
			return objClone;
		}

		/// <summary>
		/// Finds the columns that GetContainerTable tagged with the custom-field extended property,
		/// or returns null when there are none.
		/// </summary>
		private DataColumn[] DataTableCustomColumns(DataTable dtSource)
		{
			ArrayList custList=new ArrayList();
			foreach(DataColumn col in dtSource.Columns)
				if(col.ExtendedProperties.ContainsKey(extended) && col.ExtendedProperties[extended].ToString().Length>0)
					custList.Add(col);
			DataColumn[] custColumns=null;
			if(custList.Count>0)
				custColumns=(DataColumn[])custList.ToArray(typeof(DataColumn));
			return custColumns;
		}
				 
		/// <summary>
		/// Derives the operation for each custom column from the row's state. An added non-null
		/// value means insert. A modified row whose original was null means insert, a changed value
		/// means update, and a value cleared to null means delete. Unchanged columns stay at
		/// None and are later skipped.
		/// </summary>
		private DataContainer CreateCustomFields(DataColumn[] colsCustom, DataRow row, Type customType)
		{
			object objWithValues;

            objWithValues = System.Activator.CreateInstance(customType, new object[0]);
			FieldType objField;
			foreach(DataColumn colItem in colsCustom)
			{
				// The column's extended property holds the name of the property on the custom
				// container.
				objField					= (FieldType)objWithValues.GetType().GetProperty(colItem.ExtendedProperties[extended].ToString()).GetValue(objWithValues, null);
				OperationTypes saveObjType	= OperationTypes.None;
				if(row.RowState==DataRowState.Added)
				{
					if(!row.IsNull(colItem))
					{
						objField.GetType().GetProperty("Value").SetValue(objField, row[colItem], null);
						saveObjType=OperationTypes.Insert;
					}
				}
				else if(row.RowState==DataRowState.Modified)
				{
					// A modified row without an Original version is treated like an added value.
					if(row.HasVersion(DataRowVersion.Original))
					{
						if(row[colItem, DataRowVersion.Original]==null || row[colItem, DataRowVersion.Original]==DBNull.Value)
						{
							if(row[colItem]!=null && row[colItem]!=DBNull.Value)
							{
								objField.GetType().GetProperty("Value").SetValue(objField, row[colItem], null);
								saveObjType=OperationTypes.Insert;
							}
						}
						else if(!row[colItem, DataRowVersion.Original].Equals(row[colItem]))
						{
							if(row[colItem]!=null && row[colItem]!=DBNull.Value)
							{
								objField.GetType().GetProperty("Value").SetValue(objField, row[colItem], null);
								saveObjType=OperationTypes.Update;
							}
							else
							{
								// the value was cleared: set the field to NULL and delete it
								objField.GetType().InvokeMember("SetToNULL", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, objField, null);
								saveObjType						= OperationTypes.Delete;
							}
						}
					}
					else if(!row.IsNull(colItem))
					{
						objField.GetType().GetProperty("Value").SetValue(objField, row[colItem], null);
						saveObjType=OperationTypes.Insert;
					}
				}
				// None is stored as well, so SaveCustomData skips columns that did not change.
				objField.GetType().GetProperty("OperationType").SetValue(objField,saveObjType,null);
			}
			return (DataContainer)objWithValues;
		}

		//Custom fields for merge
		private static string extended					=	"_customFieldExtendedPropertyColumn_mivadex";
		#endregion
	}
	#endregion
}
