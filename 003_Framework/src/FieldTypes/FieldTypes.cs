namespace Framework.FieldTypes {
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Globalization;
    using System.Xml.Serialization;

    #region FieldTypes
    
    [Serializable]
    public class NoPublicFieldsFoundException: Exception{
		public NoPublicFieldsFoundException(string i_strClassName):base("No public fields found on class " + i_strClassName + " .QO can not then get the data out of them in order to persist them."){
		}
		public NoPublicFieldsFoundException(SerializationInfo sinfo, StreamingContext scontext):base (sinfo,scontext){
		}
	}
    
	[Serializable]
	public class FieldType{
		#region Campi
		public const int DEFAULT_TARGETORDER = 10000;
		/// <summary>
		/// When true, the value is taken from the select result and Filled tells whether the read
		/// happened.
		/// </summary>
		public bool InTarget; //specifica se il campo è da considerarsi target in una select e se sì ciò comporta la presa del contenuto dello stesso dal risultato della select
		//in tal caso il metodo Filled informa l'utente se la lettura del dato dalla query è effettivamente avvenuta
		public bool NOT = false; //condizione di NOT, permette di creare condizioni di confronto del tipo IN, BETWEEN ecc negati
		private string xmAliasInDB = string.Empty; //il riferimento del campo in caso di select sarà su questo valore
		public string mTargetField = string.Empty; //per l'uso di operatori di selezione del tipo in ('a','b','c') ... viene utilizzato un campo di tipo karttext
		public string mSelOp = string.Empty; //incapsula il tipo effettivo di condizione attualmente espressa sul filtro
		protected System.Data.SqlDbType oledbType; //Memorizza il tipo di campo passato in OLEDB con il metodo SETVALUE ed il costruttore per permettere la corretta manipolazione internamente del client
		public bool mFilled; //controlla se la lettura del campo in caso di campo di read dalla query è effettivamente avvenuta
		public int OrderBy = 0;//specifica che un campo deve contribuire all'ordinamento della query, viene espresso con un campo integer e non con un booleano poiché i campi vanno accodati
		#region Targetting
		private bool visibleOnSearch = true; //useful only in target, controls whether a column must be visible in a search or not
		public bool xDBNull = false; //se viene passato o è NULL secondo quanto restituisce il database o è cmq NULL
		public bool xmAssigned = false;//se il campo è stato settato... in tal caso la lettura avviene dal campo xmFieldValue
		
		public Guid GUID;
		/// <summary>
		/// Ordinal of the column among read fields; 10000 serves as the unset marker so explicitly
		/// ordered fields sort ahead of it.
		/// </summary>
		private int mTargetOrder = DEFAULT_TARGETORDER; //specifica l'ordinale sulla read di un campo in una query 
		
		
		#region Synthetic fields
		protected int xmValCount = 0;
		public bool xmSum = false;
		public bool xmCount = false;
		public bool xmAvg = false;
		public bool xmMin = false;
		public bool xmMax = false;
		
		#endregion Synthetic fields
		#endregion Targetting

		#region Custom aliasing
		protected string aliasCustomCond = string.Empty;
		#endregion Custom aliasing
		#endregion Campi
		
		#region Costruttori
		public FieldType(string i_AliasInDB)
		{
			this.InTarget = false;
			this.xmAliasInDB = i_AliasInDB;
			this.mFilled = false;
			this.mTargetField = string.Empty;
			this.mSelOp = string.Empty;
			this.xmAssigned = false;
			this.xDBNull = false;
			this.NOT = false;
			this.GUID = System.Guid.NewGuid() ;
			this.mTargetOrder = DEFAULT_TARGETORDER;
			this.xmSum = false;
			this.xmCount = false;
			this.xmAvg = false;
			this.xmMin = false;
			this.xmMax = false;
			this.aliasCustomCond = string.Empty;
		}
		public FieldType()
		{
			this.InTarget = false;
			this.mFilled = false;
			this.mTargetField = string.Empty;
			this.mSelOp = string.Empty;
			this.xmAssigned = false;
			this.xDBNull = false;
			this.NOT = false;
			this.GUID = System.Guid.NewGuid();
			this.mTargetOrder = DEFAULT_TARGETORDER;
			this.xmSum = false;
			this.xmCount = false;
			this.xmAvg = false;
			this.xmMin = false;
			this.xmMax = false;
			this.aliasCustomCond = string.Empty;			
		}
		#endregion
		
		#region Proprietà
		/// <summary>
		/// Assignments whose text is not a SelOps enum name are silently ignored and the previous
		/// operator is kept; matching is case-sensitive.
		/// </summary>
		public string SelectionOperator 
		{
			get{ return this.mSelOp;}
			set{
				bool bFound = false;
				string[] astrSelOps = System.Enum.GetNames(typeof(SelOps));
				foreach (string SelOpCurrent in astrSelOps)
				{
					if (SelOpCurrent == value)
					{
						bFound  = true;
					}
				}
				if (bFound == true)
				{
					this.mSelOp =value;
				}
			}
		}
		#region Targetting

		public void AddToTarget()
		{
			this.InTarget = true;
		}
		public void AddToTarget(string Caption)
		{
			this.InTarget = true;
			this.xmAliasInDB = Caption;
		}
		public void AddToTarget(string Caption, int _TargetOrder)
		{
			this.InTarget = true;
			this.xmAliasInDB = Caption;
			this.mTargetOrder = _TargetOrder;
		}
		public void AddToTarget(int _TargetOrder)
		{
			this.InTarget = true;
			this.mTargetOrder = _TargetOrder;
		}
		
		public void RemoveTarget()
		{
			this.InTarget = false;
			// Removing from the target also clears the alias, so a later AddToTarget() without a
			// caption leaves it empty.
			this.xmAliasInDB = string.Empty;
		}
		public void SelectIsNull()
		{
			this.mSelOp = "IsNull";
			this.NOT = false;
		}
		public void SelectIsNotNull()
		{
			// IS NOT NULL is expressed as the IsNull operator plus the NOT flag rather than a
			// separate operator.
			this.mSelOp = "IsNull";
			this.NOT = true;
		}
		public void ResetSelOp()
		{
			// Runs first so each subclass drops its own typed search parameters before the
			// operator and negation are cleared.
			this.SetNullSearchParams();
			this.mSelOp = string.Empty;
			this.NOT = false;
			this.aliasCustomCond = string.Empty;
		}
		public void ResetTargetOrder(){this.mTargetOrder = DEFAULT_TARGETORDER;}
		#endregion

		#region Targetting properties
		public string AliasInDB
		{
			set{this.xmAliasInDB = value;}
			get{return this.xmAliasInDB;}
		}
		public int TargetOrder
		{
			set{this.mTargetOrder = value;}
			get{return this.mTargetOrder;}
		}
		
		public System.Data.SqlDbType OledbTypeField 
		{
			get{return this.oledbType;}
			set{
				this.oledbType = value;
			}
		}
		
		[XmlIgnoreAttribute]public bool Filled{get{return this.mFilled;}set{this.mFilled = value;}}
		[XmlIgnoreAttribute]public bool IsNull
		{
			//ritorna true se il campo è null
	
			get{return this.xDBNull;}
			// Setting true makes the field NULL and clears Assigned, as SetToNULL does; setting
			// false clears the null flag and keeps the assigned state.
			set{this.xDBNull = value; if (value){this.xmAssigned = false;}}
		}
		public void SetToNULL(){this.xDBNull = true; this.xmAssigned = false;}
		[XmlIgnoreAttribute]public bool IsNotNull
		{
			//ritorna true se il campo non è null
			
			get{return !this.xDBNull;}
			
		}
		[XmlIgnoreAttribute]public bool Assigned
		{
			//ritorna true se il campo è stato settato o riempito con la query
			get{return this.xmAssigned;}
			set{this.xmAssigned = value;}
		}
		[XmlIgnoreAttribute]public string TargetField
		{
			//torna il campo in cui è stato ristretto l'insieme target
			//utilizzato nellle mselect tipizzare il resultset su cui è stata effettuata la ricerca dei dati
			get{return this.mTargetField;}
			set{this.mTargetField = value;}
		}
		/// <summary>
		/// ritorna true se il FieldType è stato riempito in lettura o scrittura e quindi contiene un valore certo
		/// </summary>
		[XmlIgnoreAttribute]public bool IsValued{get{if (this.xmAssigned || this.mFilled){return true;}else{return false;}}}
		/// <summary>
		/// ritorna true se il FieldType è stato riempito in lettura o scrittura e quindi contiene un valore certo e non è NULL
		/// </summary>
		[XmlIgnoreAttribute]public bool IsValuedAndNotNull{get{if (this.IsNotNull){if (this.xmAssigned || this.mFilled){return true;}}return false;}}

        public bool VisibleOnSearch { get { return visibleOnSearch; } set { visibleOnSearch = value; } }


        #endregion Targetting properties

        #endregion

        #region Public Methods
        /// <summary>
        /// Confronts two FieldType objects to see if they are equal.
        /// </summary>
        /// <param name="objComapare">The object you would like to compare to the current object.</param>
        /// <returns>Returns true if the objects are equal.</returns>
        public bool Equals(FieldType objComapare)
        {
            bool Value =false;
            // Identity is the GUID created in the constructor, not the value: two fields holding
            // the same value are unequal unless one was copied from the other. Passing null throws
            // NullReferenceException.
            if (objComapare.GUID == this.GUID)
            {
                Value = true;
            }
            return Value;
        }
		public virtual void SetNullSearchParams(){}
		#region Custom aliasing
		public void SetAliasCustomCondition(string alias){this.aliasCustomCond = alias;}
		#endregion Custom aliasing
		#region synthetic fields
		/// <summary>
		/// Asking for a count takes the field out of the target list, so its normal value is not
		/// read and Count carries the result instead.
		/// </summary>
		public void GetCount(){this.InTarget = false; this.xmCount = true;}
		public int Count{get{return this.xmValCount;}set{this.xmValCount = value;}}
		public bool GetSyntheticInfo()
		{
			// True if any aggregate flag is set; the flags are never cleared by the methods in
			// this class.
			return (this.xmSum || this.xmCount || this.xmAvg|| this.xmMin || this.xmMax);
		}
		#endregion synthetic fields
		#region copy objects
		///<summary>
		///Clones the instance
		///</summary>
		///<returns>clone of the instance</returns>
		public FieldType Copy()
		{	
			try
			{
				//mando in byte l'oggetto corrente
				DataContractSerializer serializer = new DataContractSerializer(this.GetType());
				MemoryStream objFieldType = new MemoryStream();
				// Deep copy through a DataContract round-trip: only members the serializer picks
				// up survive, and the copy keeps the same GUID, so Equals treats the original and
				// the copy as the same field.
				serializer.WriteObject(objFieldType,this);	
				byte[] buffer = objFieldType.ToArray();
				objFieldType.Close();
				//serializzo dunque il buffer ho trasmesso
				MemoryStream objResultedFieldType = new MemoryStream(buffer);
				FieldType t = (FieldType)serializer.ReadObject(objResultedFieldType);	
				objResultedFieldType.Close();
				return t; 
			}
			catch (System.Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
		}
		
		#endregion copy objects
        #endregion Public Methods

    }
	
	[Serializable]
	public class FieldTypeBool : FieldType{
		#region SelOps

		public void Equal(bool i_value)
		{
			this.mSelOp = SelOps.Equal.ToString();
			this.NOT = false;
			// Always a fresh one-element array, so a previous In or SetSearchParams list is
			// replaced.
			this.xSearchParams = new bool[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotEqual(bool i_value)
		{
			// NOT must be set after delegating because Equal clears it along with writing the
			// operator and parameters; the same order holds for every Not* method.
			this.Equal(i_value);
			this.NOT = true;
		}
		#endregion SelOps
		#region proprietà	
		[XmlIgnoreAttribute]public bool[] SearchParams
		{
			get{return this.xSearchParams;}
			set
			{
				// Direct assignment requires an operator chosen first; SetSearchParams has no such
				// check.
				if (this.mSelOp == string.Empty)
				{
					throw new SelectionOperatorNotSpecifiedException();
				}
				this.xSearchParams = value;
			}
		}
		public void SetSearchParams(params bool[] i_srcparlst)
		{
			// Copies element by element so later changes to the caller's array do not reach the
			// stored parameters.
			this.xSearchParams = new bool[i_srcparlst.Length];
			for (int k=0;k<i_srcparlst.Length;k++)
			{
				this.xSearchParams[k] = i_srcparlst[k];
			}
		}
		[XmlIgnoreAttribute]public bool FieldValue
		{
			set{
				this.xmFieldValue = value;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				bool val = false;
				// Read order: NULL throws first, then a filled or assigned value is returned; a
				// targeted field not yet read raises FieldTargettedReadUncalledException and an
				// untargeted unassigned one a generic exception.
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
		public void SetValue(bool val)
		{
			this.xmFieldValue = val;
			this.xmAssigned = true;
			this.xDBNull = false;
		}

		#region Costruttori
		public FieldTypeBool(string i_AliasInDB):base(i_AliasInDB)
		{
			//inizializza il campo xmFieldValue a false
			this.xmFieldValue = false;
			this.xmOriginalFieldValue = false;
			this.oledbType = System.Data.SqlDbType.Bit;
		}
		public FieldTypeBool(string i_AliasInDB,bool i_boolFieldValue):base(i_AliasInDB)
		{
			//inizializza il campo con il valore del campo passato come parametro
			this.xmFieldValue = i_boolFieldValue;
			// xDBNull is already false from the base constructor, so the field is ready to read
			// with no further call.
			this.xmAssigned = true;
			this.oledbType = System.Data.SqlDbType.Bit;
		}
		public FieldTypeBool()
		{
			this.xmFieldValue = false;
			this.xmOriginalFieldValue = false;
			this.oledbType = System.Data.SqlDbType.Bit;
		}
		#endregion Costruttori

		#region proprietà Read/Write
		public bool xmFieldValue = false; //memorizza il valore del campo se (lo stesso fosse stato riempito con una lettura o con un assegnazione
		public bool[] xSearchParams; //memorizza il valore del campo di confronto eventuale con cui poi costruire la condizione di ricerca della query
		#endregion proprietà Read/Write

		#region proprietà ReadOnly
		/// <summary>
		/// Readable only through OriginalValue; none of the setters shown here write it.
		/// </summary>
		public bool xmOriginalFieldValue = false; //se il campo è stato riempito secondo un valore proveniente dal database il campo ora è in read only e non può essere scritto
		#endregion proprietà ReadOnly
		#endregion proprietà	
		
		#region Cast/converts

		/// <summary>
		/// Any nonzero integer maps to true, including negative ones: -3 gives true.
		/// </summary>
		public static implicit operator FieldTypeBool(int i_value)
		{
			FieldTypeBool ret = null;
			if (i_value != 0)
			{
				ret = new FieldTypeBool(string.Empty,true);
			}
			else
			{
				ret = new FieldTypeBool(string.Empty,false);
			}
			return ret;
		}
		/// <summary>
		/// Reads xmFieldValue directly, bypassing the NULL and assigned checks of Value; a NULL or
		/// unassigned field converts to 0.
		/// </summary>
		public static implicit operator int(FieldTypeBool m)
		{
			if (m.xmFieldValue == true)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		public static implicit operator bool(FieldTypeBool m)
		{
			// Bypasses the Value checks: a NULL field converts to whatever was stored last, false
			// by default.
			return m.xmFieldValue;
		}
		public static implicit operator FieldTypeBool(bool i_value)
		{
			FieldTypeBool objField = new FieldTypeBool(string.Empty,i_value);
			return objField;
		}
		public static implicit operator decimal(FieldTypeBool m)
		{
			if (m.xmFieldValue == true)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		public static implicit operator FieldTypeBool(decimal i_value)
		{
			if (i_value != 0)
			{
				return new FieldTypeBool(string.Empty,true);
			}
			else
			{
				return new FieldTypeBool(string.Empty,false);
			}
		}
		public static implicit operator string(FieldTypeBool m)
		{
			
			// Goes through ToString, so a NULL or unvalued field converts to an empty string.
			return m.ToString();
		}
		public static implicit operator FieldTypeBool(string i_value)
		{
			//infer che stringa viene passata in input
			if (i_value.ToUpper() == "TRUE")
			{
				return new FieldTypeBool(string.Empty,true);
			}
			else
			{
				if (i_value.ToUpper() == "FALSE")
				{
					return new FieldTypeBool(string.Empty,false);
				}
				else
				{
					throw new System.Exception("StringToFieldTypeBool: can not convert "+i_value + " to FieldTypeBool");
				}
			}
			
		}
		#endregion Cast

		#region proprietà
		[XmlIgnoreAttribute]public bool Value
		{
			set{
				this.xmFieldValue = value;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				bool val = false;
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
		[XmlIgnoreAttribute]public bool OriginalValue
		{
			get{
				return this.xmOriginalFieldValue;
			}
		}
		#endregion proprietà

		#region public methods
        public override string ToString()
        {
            // An unvalued or NULL field yields an empty string instead of the exception the Value
            // getter would throw.
            if (!this.IsValuedAndNotNull) { return string.Empty; }
            return this.Value.ToString();
        }
		public override void SetNullSearchParams() {this.xSearchParams = null;}
        
		#endregion public methods
	}
    [Serializable]
    public class FieldTypeByte : FieldType
    {
        #region proprietà	
        [XmlIgnoreAttribute]
        public byte[] FieldValue
        {
            set
            {
                this.xmFieldValue = value;
                this.xmAssigned = true;
                this.xDBNull = false;
            }
            get
            {
                byte[] val = null;
                if (!xDBNull)
                {
                    if ((this.Filled) || (this.xmAssigned))
                    {
                        //se il campo è stato riempito con una lettura 
                        //o se è stato assegnato un valore a run time ritorna il valore corretto
                        val = this.xmFieldValue;
                    }
                    else
                    {
                        if (this.InTarget)
                        {
                            //sollevare un'eccezione
                            if (this.Filled == false)
                            {
                                throw new FieldTargettedReadUncalledException();
                            }
                        }
                        else
                        {
                            //situazioni di errore legate alla gestione non corretta del client
                            throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
                        }
                    }
                }
                else
                {
                    throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
                }
                return val;
            }
        }
        public void SetValue(byte[] val)
        {
            this.xmFieldValue = val;
            this.xmAssigned = true;
            this.xDBNull = false;
        }

        #region Costruttori
        public FieldTypeByte(string i_AliasInDB)
            : base(i_AliasInDB)
        {
            //inizializza il campo xmFieldValue a null
            this.xmFieldValue = null;
            this.xmOriginalFieldValue = null;
            // Stored as the Image SQL type; the array is kept by reference, so later changes made
            // by the caller show through.
            this.oledbType = System.Data.SqlDbType.Image;
        }    
        public FieldTypeByte()
        {
            this.xmFieldValue = null;
            this.xmOriginalFieldValue = null;
            this.oledbType = System.Data.SqlDbType.Image;
        }
        #endregion Costruttori

        #region proprietà Read/Write
        public byte[] xmFieldValue; //memorizza il valore del campo se (lo stesso fosse stato riempito con una lettura o con un assegnazione
        #endregion proprietà Read/Write

        #region proprietà ReadOnly
        public byte[] xmOriginalFieldValue = null; //se il campo è stato riempito secondo un valore proveniente dal database il campo ora è in read only e non può essere scritto
        #endregion proprietà ReadOnly
        #endregion proprietà	

        #region proprietà
        [XmlIgnoreAttribute]
        public byte[] Value
        {
            set
            {
                this.xmFieldValue = value;
                this.xmAssigned = true;
                this.xDBNull = false;
            }
            get
            {
                byte[] val = null;
                if (!xDBNull)
                {
                    if ((this.Filled) || (this.xmAssigned))
                    {
                        //se il campo è stato riempito con una lettura 
                        //o se è stato assegnato un valore a run time ritorna il valore corretto
                        val = this.xmFieldValue;
                    }
                    else
                    {
                        if (this.InTarget)
                        {
                            //sollevare un'eccezione
                            if (this.Filled == false)
                            {
                                throw new FieldTargettedReadUncalledException();
                            }
                        }
                        else
                        {
                            //situazioni di errore legate alla gestione non corretta del client
                            throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
                        }
                    }
                }
                else
                {
                    throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
                }
                return val;
            }
        }
        [XmlIgnoreAttribute]
        public byte[] OriginalValue
        {
            get
            {
                return this.xmOriginalFieldValue;
            }
        }
        #endregion proprietà
        #region public methods
        public override string ToString()
        {
            if (!this.IsValuedAndNotNull) { return string.Empty; }
            // Prints the array type name, not its contents.
            return Value.ToString();
        }
        #endregion public methods
    }
	[Serializable]
	public class FieldTypeDateTime:FieldType{
		#region globalization aware, static methods
		public static DateTime Parse(string i_strDateTimeValueDownToMillisecond, IFormatProvider provider)
		{
			return DateTime.Parse(i_strDateTimeValueDownToMillisecond,provider);
		}
		#endregion globalization aware, static methods
		#region SelOps
		public void Between(DateTime i_value1, DateTime i_value2)
		{

			this.mSelOp = SelOps.Between.ToString();
			this.NOT = false;
			this.xSearchParams = new DateTime[2];
			this.xSearchParams[0] = i_value1;
			this.xSearchParams[1] = i_value2;
		}
		public void NotBetween(DateTime i_value1, DateTime i_value2)
		{
			this.Between(i_value1, i_value2);
			this.NOT = true;
		}
		public void Equal(DateTime i_value)
		{
            // Equality on a date-time is widened to the whole calendar day: 14:30 on a given day
            // becomes Between 00:00:00 and 23:59:59 of that day, so the time of day passed in is
            // ignored.
            DateTime beginning = i_value.Date;
            DateTime end = i_value.Date;
            end = end.AddDays(1);
		    // One second is taken off the next midnight so the upper bound stays inside the same
		    // day, matching the whole-second values stored by SetValue.
		    this.Between(beginning, end.AddSeconds(-1));
		}
		public void NotEqual(DateTime i_value)
		{
			this.Equal(i_value);
			this.NOT = true;
		}
		public void GreaterThan(DateTime i_value)
		{
			this.mSelOp = SelOps.GreaterThan.ToString();
			this.NOT = false;
			this.xSearchParams = new DateTime[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotGreaterThan(DateTime i_value)
		{
			this.GreaterThan(i_value);
			this.NOT = true;
		}
		public void GreaterThanOrEqual(DateTime i_value)
		{
			this.mSelOp = SelOps.GreaterThanOrEqual.ToString();
			this.NOT = false;
			this.xSearchParams = new DateTime[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotGreaterThanOrEqual(DateTime i_value)
		{
			this.GreaterThanOrEqual(i_value);
			this.NOT = true;
		}
		public void In(params DateTime[] i_value)
		{
			this.mSelOp = SelOps.In.ToString();
			this.NOT = false;
			// The allocated array is immediately replaced by the caller's own array, which is
			// stored by reference; an empty call leaves an empty list.
			this.xSearchParams = new DateTime[i_value.Length];
			this.xSearchParams = i_value;
		}
		public void NotIn(params DateTime[] i_value)
		{
			this.In(i_value);
			this.NOT = true;
		}
		public void LessThan(DateTime i_value)
		{
			this.mSelOp = SelOps.LessThan.ToString();
			this.NOT = false;
			this.xSearchParams = new DateTime[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotLessThan(DateTime i_value)
		{
			this.LessThan(i_value);
			this.NOT = true;
		}
		public void LessThanOrEqual(DateTime i_value)
		{
			this.mSelOp = SelOps.LessThanOrEqual.ToString();
			this.NOT = false;
			this.xSearchParams = new DateTime[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotLessThanOrEqual(DateTime i_value)
		{
			this.LessThanOrEqual(i_value);
			this.NOT = true;
		}
		#endregion SelOps
		#region Synthetic functions SelOps
		public void GetMax()
		{
			this.InTarget = false;
			this.xmMax = true;
		}
		public void GetMin()
		{
			this.InTarget = false;
			this.xmMin = true;
		}
		public DateTime Max{get{return this.xmValMax;}set{this.xmValMax = value;}}
		public DateTime Min{get{return this.xmValMin;}set{this.xmValMin = value;}}
		#endregion Synthetic functions SelOps
		#region proprietà
		private DateTime xmValMax;
		private DateTime xmValMin;

		[XmlIgnoreAttribute]public DateTime[] SearchParams
		{
			get{return this.xSearchParams;}
			set
			{
				if (this.mSelOp == string.Empty)
				{
					throw new SelectionOperatorNotSpecifiedException();
				}
				this.xSearchParams = value;
			}
		}
		public void SetSearchParams(params DateTime[] i_srcparlst)
		{
			this.xSearchParams = new DateTime[i_srcparlst.Length];
			for(int k=0;k<i_srcparlst.Length;k++)
			{
                this.xSearchParams[k] = i_srcparlst[k];
			}
		}
		[XmlIgnoreAttribute]public System.DateTime FieldValue
		{
			set{
				DateTime convertedValue = value;
				// Milliseconds are dropped, not rounded: 10:15:30.999 is stored as 10:15:30.000.
				// Ticks below one millisecond are not removed.
				if (value.Millisecond !=0)
				{
					//sanitizza il valore ricevuto in input riempiendolo con il millisecond passato alzandolo alla secondo precedente
					//in caso ci fosse
					convertedValue = value.Subtract(new TimeSpan(0,0,0,0,value.Millisecond));
				}
				this.xmFieldValue = convertedValue;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				// The Now default is only a placeholder: every path that does not read
				// xmFieldValue throws, except a targeted field that is already filled, which the
				// outer check already covers.
				DateTime val = DateTime.Now;
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
		public void SetValue(DateTime val)
		{
			DateTime convertedValue = val;
			if (val.Millisecond !=0)
			{
				//sanitizza il valore ricevuto in input riempiendolo con il millisecond passato alzandolo alla secondo precedente
				//in caso ci fosse
				convertedValue = val.Subtract(new TimeSpan(0,0,0,0,val.Millisecond));
			}
			this.xmFieldValue = convertedValue;
			this.xmAssigned = true;
			this.xDBNull = false;
		}
		#region Costruttori

		public FieldTypeDateTime(string i_AliasInDB):base(i_AliasInDB)
		{
			//inizializza il campo intFieldValue a NOW
			
			this.xmFieldValue = DateTime.Now;
			this.xmOriginalFieldValue = DateTime.Now;
			this.oledbType = System.Data.SqlDbType.DateTime;
		}

		public FieldTypeDateTime(string i_AliasInDB,DateTime i_datetimeFieldValue):base(i_AliasInDB)
		{
			//inizializza il campo con il valore del campo passato come parametro

			this.xmFieldValue = i_datetimeFieldValue;
			// xmOriginalFieldValue is not set here, so OriginalValue stays DateTime.MinValue after
			// this constructor.
			this.xmAssigned = true;
			this.oledbType = System.Data.SqlDbType.DateTime;
		}
		public FieldTypeDateTime(DateTime i_datetimeFieldValue)
		{
			//inizializza il campo con il valore del campo passato come parametro
			this.xmFieldValue = i_datetimeFieldValue;
			this.xmAssigned = true;
			this.oledbType = System.Data.SqlDbType.DateTime;
		}
		public FieldTypeDateTime()
		{
			this.xmFieldValue = DateTime.Now;
			this.xmOriginalFieldValue = DateTime.Now;
			this.oledbType = System.Data.SqlDbType.DateTime;
		}
		#endregion Costruttori

		#region proprietà Read/Write
		public System.DateTime xmFieldValue;
		public DateTime[] xSearchParams; //memorizza il valore del campo di confronto eventuale con cui poi costruire la condizione di ricerca della query
		#endregion proprietà Read/Write

		#region proprietà ReadOnly
		public DateTime xmOriginalFieldValue; //se il campo è stato riempito secondo un valore proveniente dal database il campo ora è in read only e non può essere scritto
		#endregion proprietà ReadOnly
		#endregion proprietà	
		
		#region Cast/converters
		public static implicit operator System.DateTime(FieldTypeDateTime m)
		{
			return m.xmFieldValue;
		}
		public static implicit operator FieldTypeDateTime(System.DateTime i_value)
		{
			// Unlike the constructor with a value, this cast truncates the milliseconds, so values
			// built by cast and by constructor can differ by up to 999 ms.
			FieldTypeDateTime objField = new FieldTypeDateTime(string.Empty,i_value.Subtract(new TimeSpan(0,0,0,0,i_value.Millisecond)));

			return objField;
		}
		public static implicit operator string(FieldTypeDateTime m)
		{			
			
			// The string form is always Italian-culture formatted, whatever the current thread
			// culture is; the string-to-field cast parses with the same culture so the two
			// round-trip.
			return m.ToString(new CultureInfo("it-IT",true));
			
		}
		public static implicit operator FieldTypeDateTime(string i_value)
		{
			// The initial Now is never returned: either Parse succeeds and overwrites it, or the
			// catch throws.
			DateTime d = System.DateTime.Now;
			try
			{d = System.DateTime.Parse(i_value,new CultureInfo("it-IT",true));}

			catch(System.Exception)
			{
				throw new System.Exception("Framework.Common.FieldTypeDateTime, string to FieldTypeDateTime custom cast: the string you provided is not in the expected format. The string must represent a date in Italian format (sole format supported): DD/MM/yyyy hh.mm.ss");
			}
			return new FieldTypeDateTime(string.Empty,d);
			
		}
		#endregion Cast
		#region proprietà
		[XmlIgnoreAttribute]public System.DateTime Value
		{
			set{
				DateTime convertedValue = value;
				if (value.Millisecond !=0)
				{
					//sanitizza il valore ricevuto in input riempiendolo con il millisecond passato alzandolo alla secondo precedente
					//in caso ci fosse
					convertedValue = value.Subtract(new TimeSpan(0,0,0,0,value.Millisecond));
				}
				this.xmFieldValue = convertedValue;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				DateTime val = DateTime.Now;
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
	
		/// <summary>
		/// Current local time truncated to whole seconds, in the same form stored values take.
		/// </summary>
		public static DateTime Now
		{
			get{
				DateTime d = System.DateTime.Now;
				// Same truncation as SetValue, so Now can be compared directly with stored values
				// that never carry milliseconds.
				d = d.Subtract(new TimeSpan(0,0,0,0,d.Millisecond));
				return d;
			}
		}
		[XmlIgnoreAttribute]public System.DateTime OriginalValue
		{
			get{
				return this.xmOriginalFieldValue;
			}
		}
		#endregion proprietà
		#region public methods

		public string ToString(IFormatProvider provider)
		{
			// Unlike ToString(), this only checks for NULL; on a field that is neither filled nor
			// assigned the Value getter below throws instead of returning an empty string.
			if (xDBNull) { return string.Empty; }
			return this.Value.ToString(provider);
		}
		public override string ToString()
		{
			if (!this.IsValuedAndNotNull) { return string.Empty; }
			return this.Value.ToString();
		}
		public string OriginalValueString(IFormatProvider provider)
		{
			// Emptiness is decided on the current value's state, but the text comes from
			// OriginalValue, which the constructors taking a value leave at DateTime's default.
			if (!this.IsValuedAndNotNull) { return string.Empty; }
			return this.OriginalValue.ToString(provider);
		}

		public override void SetNullSearchParams() {this.xSearchParams = null;}
		#endregion public methods
	}		

	[Serializable]
	public class FieldTypeDecimal:FieldType
	{
		#region SelOps
		public void Equal(decimal i_value)
		{
			this.mSelOp = SelOps.Equal.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotEqual(decimal i_value)
		{
			this.Equal(i_value);
			this.NOT = true;
		}

		public void Between(decimal i_value1, decimal i_value2)
		{
			this.mSelOp = SelOps.Between.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[2];
			this.xSearchParams[0] = i_value1;
			this.xSearchParams[1] = i_value2;
		}
		public void NotBetween(decimal i_value1, decimal i_value2)
		{
			this.Between(i_value1,i_value2);
			this.NOT = true;
		}
		public void GreaterThan(decimal i_value)
		{
			this.mSelOp = SelOps.GreaterThan.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotGreaterThan(decimal i_value)
		{
			this.GreaterThan(i_value);
			this.NOT = true;
		}
		public void GreaterThanOrEqual(decimal i_value)
		{
			this.mSelOp = SelOps.GreaterThanOrEqual.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotGreaterThanOrEqual(decimal i_value)
		{
			this.GreaterThanOrEqual(i_value);
			this.NOT = true;
		}

		public void In(params decimal[] i_value)
		{
			this.mSelOp = SelOps.In.ToString();
			this.NOT = false;
			// As with the date-time In, the caller's array is kept by reference and the allocation
			// is discarded.
			this.xSearchParams = new decimal[i_value.Length];
			this.xSearchParams = i_value;
		}
		public void NotIn(params decimal[] i_value)
		{
			this.In(i_value);
			this.NOT = true;
		}

		public void LessThan(decimal i_value)
		{
			this.mSelOp = SelOps.LessThan.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotLessThan(decimal i_value)
		{
			this.LessThan(i_value);
			this.NOT = true;
		}
		public void LessThanOrEqual(decimal i_value)
		{
			this.mSelOp = SelOps.LessThanOrEqual.ToString();
			this.NOT = false;
			this.xSearchParams = new decimal[1];
			this.xSearchParams[0] = i_value;
		}
		public void NotLessThanOrEqual(decimal i_value)
		{
			this.LessThanOrEqual(i_value);
			this.NOT = true;
		}
		#endregion SelOps
		#region Synthetic functions SelOps
		/// <summary>
		/// Aggregates switch the field out of the target list; the result is delivered through Max,
		/// Min, Avg or Sum, which start at 0.
		/// </summary>
		public void GetMax()
		{
			this.InTarget = false;
			this.xmMax = true;
		}
		public void GetMin()
		{
			this.InTarget = false;
			this.xmMin = true;
		}
		public void GetAvg()
		{
			this.InTarget = false;
			this.xmAvg = true;
		}
		public void GetSum()
		{
			this.InTarget = false;
			this.xmSum = true;
		}
		public decimal Max{get{return this.xmValMax;}set{this.xmValMax = value;}}
		public decimal Min{get{return this.xmValMin;}set{this.xmValMin = value;}}
		public decimal Avg{get{return this.xmValAvg;}set{this.xmValAvg = value;}}
		public decimal Sum{get{return this.xmValSum;}set{this.xmValSum = value;}}
		private decimal xmValMax = 0;
		private decimal xmValMin = 0;
		private decimal xmValAvg = 0;
		private decimal xmValSum = 0;
		#endregion Synthetic functions SelOps
		#region proprietà	
		[XmlIgnoreAttribute]public decimal[] SearchParams
		{
			get{return this.xSearchParams;}
			set
			{
				if (this.mSelOp == string.Empty)
				{
					throw new SelectionOperatorNotSpecifiedException();
				}
				this.xSearchParams = value;
			}
		}

		[XmlIgnoreAttribute]public decimal FieldValue
		{
			set{
				this.xmFieldValue = value;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				decimal val = 0;
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
		public void SetValue(decimal val)
		{
			this.xmFieldValue = val;
			this.xmAssigned = true;
			this.xDBNull = false;
		}

		public void SetSearchParams(params decimal[] i_srcparlst)
		{
			this.xSearchParams = new decimal[i_srcparlst.Length];
			for(int k=0;k<i_srcparlst.Length;k++)
			{
				this.xSearchParams[k] = i_srcparlst[k];
			}
		}
		#region Costruttori
		public FieldTypeDecimal(string i_AliasInDB):base(i_AliasInDB)
		{
			//inizializza il campo xmFieldValue a 0
			this.xmFieldValue  = 0;
			// Unlike the value constructors, this one also zeroes OriginalValue; fields built with
			// a value keep the class default of 0 for it.
			this.xmOriginalFieldValue  = 0;
			this.oledbType = System.Data.SqlDbType.Decimal;
		}
		public FieldTypeDecimal(string i_AliasInDB,decimal i_decimalFieldValue):base(i_AliasInDB)
		{
			//inizializza il campo con il valore del campo passato come parametro
			this.xmFieldValue = i_decimalFieldValue;
			this.xmAssigned = true;
			this.oledbType = System.Data.SqlDbType.Decimal;
              
		}

		//inizializzazione del campo XmField con un campo numerico senza fornire alias indb
		public FieldTypeDecimal(decimal i_decimalFieldValue)
		{
			//inizializza il campo con il valore del campo passato come parametro
			this.xmFieldValue = i_decimalFieldValue;
			this.xmAssigned = true;
			this.oledbType = System.Data.SqlDbType.Decimal;
              
		}
		public FieldTypeDecimal()
		{
			this.xmFieldValue  = 0;
			this.xmOriginalFieldValue  = 0;
			this.oledbType = System.Data.SqlDbType.Decimal;
		}
		#endregion Costruttori

		#region proprietà Read/Write
		public decimal xmFieldValue = 0; //memorizza il valore del campo se (lo stesso fosse stato riempito con una lettura o con un assegnazione
		public decimal[] xSearchParams; //memorizza il valore del campo di confronto eventuale con cui poi costruire la condizione di ricerca della query
		#endregion proprietà Read/Write

		#region proprietà ReadOnly
		public decimal xmOriginalFieldValue = 0; //se il campo è stato riempito secondo un valore proveniente dal database il campo ora è in read only e non può essere scritto
		#endregion proprietà ReadOnly
		#endregion proprietà	
		#region Cast/converts
		public static bool operator<=(FieldTypeDecimal obj, int i_decValue)
		{
			// Compares the stored value, as the implicit cast to decimal reads it, and leaves the
			// field untouched.
			return obj.xmFieldValue <= i_decValue;
		}
	
		public static bool operator >=(FieldTypeDecimal obj, int i_decValue)
		{
			// C# requires >= to be declared together with <=.
			return obj.xmFieldValue >= i_decValue;
		}
		public static implicit operator decimal(FieldTypeDecimal m)
		{
			return m.xmFieldValue;
		}
		/// <summary>
		/// A bare cast creates a field with no column alias, already assigned and not NULL.
		/// </summary>
		public static implicit operator FieldTypeDecimal(decimal i_value)
		{
			FieldTypeDecimal objField = new FieldTypeDecimal(string.Empty,i_value);
			return objField;
		}
		public static implicit operator string(FieldTypeDecimal m)
		{			
			return m.ToString();
		}
		public static implicit operator FieldTypeDecimal(string i_value)
		{
			decimal d=0;
			try
			{ d = decimal.Parse(i_value);}
			catch(System.Exception){throw new System.Exception("Framework.Common.FieldTypeDecimal, string to FieldTypeDecimal custom cast: the string you provided can not be converted to a Decimal value");}
			return new FieldTypeDecimal(string.Empty,d);
		}
		public static implicit operator int(FieldTypeDecimal m)
		{
			int intRes = 0;
			if (m.xmFieldValue <= System.Int32.MaxValue)
			{
				// A fraction is dropped (3.5 gives 3) and a scale such as 3.0 is accepted. Only
				// the upper bound is checked; a value below Int32.MinValue makes decimal.ToInt32
				// throw an OverflowException.
				intRes = decimal.ToInt32(m.xmFieldValue);
			}
			else
			{
				throw new System.Exception("Framework.Common.FieldTypeDecimal, FieldTypeDecimal to int custom cast: value inside FieldTypeDecimal is too big to be fitted inside an int");
			}
			return intRes;
		}

		public static implicit operator FieldTypeDecimal(int i_value)
		{
			// The int widens to decimal with no loss.
			return new FieldTypeDecimal(string.Empty,i_value);
		}
		#endregion Cast
		#region proprietà
		[XmlIgnoreAttribute]public decimal Value
		{
			set{
				this.xmFieldValue = value;
				this.xmAssigned = true;
				this.xDBNull = false;
			}
			get 
			{
				decimal val = 0;
				if (!xDBNull)
				{
					if ((this.Filled)||(this.xmAssigned))
					{
						//se il campo è stato riempito con una lettura 
						//o se è stato assegnato un valore a run time ritorna il valore corretto
						val = this.xmFieldValue;
					}
					else
					{
						if (this.InTarget)
						{
							//sollevare un'eccezione
							if (this.Filled==false)
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else
						{
							//situazioni di errore legate alla gestione non corretta del client
							throw new System.Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
						}
					}
				}
				else
				{
					throw new System.Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");
				}
				return val;
			}
		}
		[XmlIgnoreAttribute]public decimal OriginalValue
		{
			get{
				return this.xmOriginalFieldValue;
			}
		}
		#endregion proprietà		
		#region public methods

		public override string ToString()
		{
			if (!this.IsValuedAndNotNull) { return string.Empty; }
			// Uses the current culture's decimal separator.
			return this.Value.ToString();
		}
		public override void SetNullSearchParams() {this.xSearchParams = null;}
		#endregion public methods
	}
	
   
	
	
	#endregion  FieldTypes

}
