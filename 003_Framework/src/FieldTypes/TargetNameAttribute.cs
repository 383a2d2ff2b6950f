/*
 * Field attribute mapping a field to a named column, recording whether it may be null, which
 * property it backs, and display options: search name, totals, read-only and a default value.
 * Constructors chain down to the three-argument form, which rejects an empty target name with
 * TargetFieldNameEmptyException. Overloads taking a search name also reject an empty one and turn
 * ShowName on. Default values are converted to the given type when the attribute object is
 * constructed.
 */
using System;
using System.Data;

namespace Framework.FieldTypes
{
    /// <summary>
	/// In case you want to change the attributes name from the database in your application
	/// you have to flag your class with this attribute. If you do so the attribute will be internally
	/// changed.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field)]
	public class TargetNameAttribute : Attribute
	{
		private string _strTargetName;
		public bool IsNullable;
		public string Property;
		public string SearchName=string.Empty;
		public bool ShowName=false;
		private object objDefault=null;
		private bool readOnly=false;
        public bool ShowTotals=false;

		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable, string i_strPropertyName)
		{
			if(strTargetName != string.Empty)
			{
				_strTargetName = strTargetName;
				IsNullable = i_boolIsNullable;
				Property = i_strPropertyName;
			}
			else
			{
				throw new TargetFieldNameEmptyException();
			}
		}

		/// <summary>
		/// Chains first, so an empty target name throws before the search name is checked; an empty
		/// search name throws a plain Exception.
		/// </summary>
		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable, string i_strPropertyName,string s_SearchName) : this(strTargetName,i_boolIsNullable,i_strPropertyName)
		{
			if(s_SearchName==string.Empty)
			{
				throw new Exception("You did not specify SearchName.");
			}
			SearchName=s_SearchName;
			ShowName=true;
		}


		/// <summary>
		/// ShowName stays false here; only the totals flag changes.
		/// </summary>
		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable, string i_strPropertyName,bool _ShowTotals) : this(strTargetName,i_boolIsNullable,i_strPropertyName)
		{
			ShowTotals=_ShowTotals;
		}


		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable, string i_strPropertyName,string s_SearchName,bool _ShowTotals) : this(strTargetName,i_boolIsNullable,i_strPropertyName,s_SearchName)
		{
			ShowTotals=_ShowTotals;
		}


        /// <summary>
        /// Only overload that sets readOnly; it chains through the search-name form, so the search
        /// name must not be empty.
        /// </summary>
        public TargetNameAttribute(string strTargetName, bool i_boolIsNullable, string i_strPropertyName, string s_SearchName, bool _ShowTotals, bool b_ReadOnly)
            : this(strTargetName, i_boolIsNullable, i_strPropertyName, s_SearchName)
        {
            ShowTotals = _ShowTotals;
            readOnly = b_ReadOnly;
        }

		/// <summary>
		/// Example: defaultValue "5" with typeof(int) stores the int 5 through Convert.ChangeType,
		/// and a value that cannot be converted throws from that call. A null default with
		/// typeof(DateTime) stores today's date at midnight; any other null default leaves the
		/// value null.
		/// </summary>
		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable,object defaultValue,Type defaultType,string i_strPropertyName,bool _ShowTotals) : this(strTargetName,i_boolIsNullable,i_strPropertyName,_ShowTotals)
		{
			if(defaultValue != null)
			{
				objDefault=Convert.ChangeType(defaultValue,defaultType);
			}
			//on dates where the date is null
			else if (defaultType == typeof(DateTime))
				objDefault = DateTime.Now.Date;
		}


		/// <summary>
		/// Same default handling as above, but chained through the search-name form, so the search
		/// name must not be empty.
		/// </summary>
		public TargetNameAttribute(string strTargetName, bool i_boolIsNullable,object defaultValue,Type defaultType,string i_strPropertyName,string s_SearchName,bool _ShowTotals) : this(strTargetName,i_boolIsNullable,i_strPropertyName,s_SearchName,_ShowTotals)
		{
			if(defaultValue != null)
			{
				objDefault=Convert.ChangeType(defaultValue,defaultType);
			}
			//on dates where the date is null
			else if (defaultType == typeof(DateTime))
                objDefault = DateTime.Now.Date;
		}

		public string PropertyName
		{
			get
			{
				return Property;
			}

			set
			{
				Property=value;
			}
		}

		/// <summary>
		/// Return the name of the property
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return _strTargetName;
		}

		public string TargetName
		{
			get
			{
				return _strTargetName;
			}
			set
			{
				_strTargetName=value;
			}
		}

		public object DefaultValue
		{
            get
            {
			    return objDefault;
            }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}
	}

}
