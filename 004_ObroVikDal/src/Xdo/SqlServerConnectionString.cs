using System;

namespace ObroVik.Dal.Xdo
{
	/// <summary>
	/// A ConnectionString for using the SqlClient
	/// </summary>
	public sealed class SqlServerConnectionString : ConnectionString
	{
		#region Public Enum
		public enum NetworkLibraryType {NamedPipes, MultiProtocol, AppleTalk, VIA, SharedMemory, IpxSpx, TcpIp}
		#endregion

		#region Public Constructors
		/// <summary>
		/// Order matters here. UsePooling must be true before MaxPoolSize and MinPoolSize are
		/// assigned, because those setters throw while pooling is off. Setting UseEncryption to
		/// false explicitly also stores "False", so the getter's fallback of "true" never applies
		/// to an instance built this way.
		/// </summary>
		public SqlServerConnectionString() : base()
		{
			this.ConnectionTimeout = 15;
			this.UseEncryption = false;
			this.IntegratedSecurity = false;
			this.NetworkLibrary = NetworkLibraryType.TcpIp;
			this.PacketSize = 8192;
			this.CanPersistSecurityInfo = false;
			this.ConnectionLifetime = 0;
			this.EnableConnectionReset = true;
			this.EnlistTransaction = true;
			this.UsePooling = true;
			this.MaxPoolSize = 100;
			this.MinPoolSize = 0;
		}

		/// <summary>
		/// The two named constructors leave the dictionary as the base loaded it. A missing key
		/// only gets its fallback value the first time its getter runs.
		/// </summary>
		public SqlServerConnectionString(string connectionName) : base(CONFIG_SECTION_NAME, connectionName) {}

		public SqlServerConnectionString(string connectionName, string encryptedConnectionString) : base(CONFIG_SECTION_NAME, connectionName, encryptedConnectionString) {}
		#endregion

		#region Private constants
		private const string SECTION_DATA_SOURCE = "Data Source";
		private const string SECTION_SERVER = "Server";
		private const string SECTION_INTEGRATED_SECURITY = "Integrated Security";
		private const string SECTION_PASSWORD = "Password";
		private const string SECTION_PERSIST_SECURITY_INFO = "Persist Security Info";
		private const string SECTION_USER_ID = "User ID";
		private const string SECTION_CONNECTION_LIFETIME = "Connection Lifetime";
		private const string SECTION_ENLIST = "Enlist";
		private const string SECTION_MAX_POOL_SIZE = "Max Pool Size";
		private const string SECTION_MIN_POOL_SIZE = "Min Pool Size";
		private const string SECTION_POOLING = "Pooling";
		#endregion

		#region Public Properties
		/// <summary>
		/// Every getter in this class adds its fallback entry when the key is absent. Reading a
		/// property therefore changes the stored string the instance represents.
		/// </summary>
		public bool UsePooling
		{
			get
			{
				try
				{
					// if we don't have an entry, then it's on b/c MS said so.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_POOLING))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_POOLING, "true");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_POOLING]);
				}
				catch(System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", SqlServerConnectionString.SECTION_POOLING, ex);
				}
			}
			set
			{
				// Turning pooling off drops both pool sizes. Turning it back on does not restore
				// them; their getters then re-add "100" and "0".
				this.Dictionary[SqlServerConnectionString.SECTION_POOLING] = value.ToString();
				
				// if it's off, there are no pools.
				if (!value)
				{
					this.Dictionary.Remove(SqlServerConnectionString.SECTION_MAX_POOL_SIZE);
					this.Dictionary.Remove(SqlServerConnectionString.SECTION_MIN_POOL_SIZE);
				}
			}
		}

		/// <summary>
		/// This reports 0 while pooling is off, whatever value is stored. A value too large for
		/// Int32 throws OverflowException, which is not wrapped.
		/// </summary>
		public int MinPoolSize
		{
			get
			{
				try
				{
					// if we're not using a pool, no reason to return a value.
					if (!this.UsePooling)
					{
						return 0;
					}

					// if we don't have an entry, then it's ther MS way.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_MIN_POOL_SIZE))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_MIN_POOL_SIZE, "0");
					}
					return System.Convert.ToInt32(this.Dictionary[SqlServerConnectionString.SECTION_MIN_POOL_SIZE]);
				}
				catch(System.FormatException ex)
				{
					throw new ArgumentException("Invalid Integer String Value", SqlServerConnectionString.SECTION_MIN_POOL_SIZE, ex);
				}
			}
			set
			{
				// if's pools are off, not sure if this should be an error, but just in case it should be an error, I'm putting up the exception.
				if (!this.UsePooling)
				{
					throw new ArgumentException("Can not set Min Pool Size, Pooling set to false", "MinPoolSize");
				}

				this.Dictionary[SqlServerConnectionString.SECTION_MIN_POOL_SIZE] = System.Convert.ToString(value);
			}
		}

		/// <summary>
		/// This reports 0 while pooling is off. Nothing checks that the maximum is at least the
		/// minimum, or that either is non-negative.
		/// </summary>
		public int MaxPoolSize
		{
			get
			{
				try
				{
					// if we're not using a pool, no reason to return a value.
					if (!this.UsePooling)
					{
						return 0;
					}

					// if we don't have an entry, then it's ther MS way.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_MAX_POOL_SIZE))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_MAX_POOL_SIZE, "100");
					}
					return System.Convert.ToInt32(this.Dictionary[SqlServerConnectionString.SECTION_MAX_POOL_SIZE]);
				}
				catch(System.FormatException ex)
				{
					throw new ArgumentException("Invalid Integer String Value", SqlServerConnectionString.SECTION_MAX_POOL_SIZE, ex);
				}
			}
			set
			{
				// if's pools are off, not sure if this should be an error, but just in case it should be an error, I'm putting up the exception.
				if (!this.UsePooling)
				{
					throw new ArgumentException("Can not set Max Pool Size, Pooling set to false", "MaxPoolSize");
				}

				this.Dictionary[SqlServerConnectionString.SECTION_MAX_POOL_SIZE] = System.Convert.ToString(value);
			}
		}

		public bool EnlistTransaction
		{
			get
			{
				try
				{
					// if don't have this index, it's on.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_ENLIST))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_ENLIST, "true");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_ENLIST]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", "EnlistTransaction", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_ENLIST] = System.Convert.ToString(value);
			}
		}

		public int ConnectionLifetime
		{
			get
			{
				try
				{
					// If we don't have this one, set it to the MS default of 0.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_CONNECTION_LIFETIME))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_CONNECTION_LIFETIME, "0");
					}
					return System.Convert.ToInt32(this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_LIFETIME]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Integer String Value", "ConnectionLifetime", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_LIFETIME] = System.Convert.ToString(value);
			}
		}

		/// <summary>
		/// This returns an empty string while integrated security is on, even if a User ID key is
		/// still stored.
		/// </summary>
		public string UserID
		{
			get
			{
				// if we're integrated working then no need for a username/password.
				if (this.IntegratedSecurity)
				{
					return string.Empty;
				}

				// if we don't have this section as of yet add it blank
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_USER_ID))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_USER_ID, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_USER_ID];
			}
			set
			{
				// if we're integrated then we shouldn't be setting the username and password. (at least under .NET)
				if (this.IntegratedSecurity)
				{
					throw new ArgumentException("Can not set User ID, Intergrated Security is true", "UserID");
				}

				this.Dictionary[SqlServerConnectionString.SECTION_USER_ID] = value;
			}
		}

		public bool CanPersistSecurityInfo
		{
			get
			{
				try
				{
					// we don't want to persist security info by default, but if we don't have the section, add it.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_PERSIST_SECURITY_INFO))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_PERSIST_SECURITY_INFO, "false");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_PERSIST_SECURITY_INFO]);
				}
				catch(System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", "CanPersistSecurityInfo", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_PERSIST_SECURITY_INFO] = System.Convert.ToString(value);
			}
		}

		/// <summary>
		/// This returns an empty string under integrated security. Otherwise it returns the stored
		/// text as is.
		/// </summary>
		public string Password
		{
			get
			{
				// if we're integrated, no need for a password.
				if (this.IntegratedSecurity)
				{
					return string.Empty;
				}

				// if we don't have an entry for the password, add a blank entry.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_PASSWORD))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_PASSWORD, string.Empty);
				}
				return this.Dictionary[SECTION_PASSWORD];
			}
			set
			{
				// if we're integrated then we should never be setting the username and password.
				if (this.IntegratedSecurity)
				{
					throw new ArgumentException("Can not set Password, Intergrated Security is true", SqlServerConnectionString.SECTION_PASSWORD);
				}

				this.Dictionary[SqlServerConnectionString.SECTION_PASSWORD] = value;
			}
		}

		/// <summary>
		/// If the key holds text the boolean parser rejects, this throws. UserID, Password and both
		/// of their setters call this first, so they throw too.
		/// </summary>
		public bool IntegratedSecurity
		{
			get
			{
				try
				{
					// the default mechanism is to not use integrated, but if it doesn't exist add it and then send the value back.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_INTEGRATED_SECURITY))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_INTEGRATED_SECURITY, "false");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_INTEGRATED_SECURITY]);
				}
				catch(System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", "IntegratedSecurity", ex);
				}
			}
			set
			{
				// if we are setting to integrated we can remove the username and password, but don't want to necessarily override the default.
				this.Dictionary[SqlServerConnectionString.SECTION_INTEGRATED_SECURITY] = System.Convert.ToString(value);
				// Only switching the flag on clears the credentials. Switching it off leaves User
				// ID and Password absent, and their getters then add empty entries.
				if (value)
				{
					this.Dictionary.Remove(SqlServerConnectionString.SECTION_PASSWORD);
					this.Dictionary.Remove(SqlServerConnectionString.SECTION_USER_ID);
				}
			}
		}

		public string DataSource
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_DATA_SOURCE))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_DATA_SOURCE, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_DATA_SOURCE];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_DATA_SOURCE] = value;
			}
		}

		public string ApplicationName
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_APPLICATION_NAME))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_APPLICATION_NAME, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_APPLICATION_NAME];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_APPLICATION_NAME] = value;
			}
		}

		public string AttachDBFileName
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_ATTACH_DB_FILENAME))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_ATTACH_DB_FILENAME, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_ATTACH_DB_FILENAME];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_ATTACH_DB_FILENAME] = value;
			}
		}

		public string CurrentLanguage
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_CURRENT_LANGUAGE))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_CURRENT_LANGUAGE, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_CURRENT_LANGUAGE];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_CURRENT_LANGUAGE] = value;
			}
		}

		/// <summary>
		/// The fallback here is "true", while the default constructor stores False. A string loaded
		/// without an Encrypt key therefore reads as true.
		/// </summary>
		public bool UseEncryption
		{
			get
			{
				try
				{
					// if we don't have this argument, add it as true.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_ENCRYPT))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_ENCRYPT, "true");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_ENCRYPT]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", "UseEncryption", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_ENCRYPT] = value.ToString();
			}
		}

		public string Database
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_DATABASE))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_DATABASE, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_DATABASE];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_DATABASE] = value;
			}
		}

		/// <summary>
		/// An absent key is stored as an empty string and read as TcpIp. The stored text stays
		/// empty until the setter writes a library name.
		/// </summary>
		public NetworkLibraryType NetworkLibrary
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_NETWORK_LIBRARY))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_NETWORK_LIBRARY, string.Empty);
				}
				// Unknown and empty names both come back as TcpIp, so reading this property never
				// fails because of bad text.
				return this.ConvertToNetworkLibraryType(this.Dictionary[SqlServerConnectionString.SECTION_NETWORK_LIBRARY]);
			}
			set
			{
				// Writing always stores the library name for the enum value. Reading it back gives
				// the same enum value.
				this.Dictionary[SqlServerConnectionString.SECTION_NETWORK_LIBRARY] = this.ConvertToString(value);
			}
		}

		/// <summary>
		/// An absent key falls back to 8192. Nothing checks the range of the stored value.
		/// </summary>
		public int PacketSize
		{
			get
			{
				try
				{
					// if we don't have this argument, add it as 8k
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_PACKET_SIZE))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_PACKET_SIZE, "8192");
					}
					return System.Convert.ToInt32(this.Dictionary[SqlServerConnectionString.SECTION_PACKET_SIZE]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Integer String Value", "PacketSize", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_PACKET_SIZE] = System.Convert.ToString(value);
			}
		}

		public string WorkstationId
		{
			get
			{
				// if we don't have the key add a blank one and return it.
				if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_WORKSTATION_ID))
				{
					this.Dictionary.Add(SqlServerConnectionString.SECTION_WORKSTATION_ID, string.Empty);
				}
				return this.Dictionary[SqlServerConnectionString.SECTION_WORKSTATION_ID];
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_WORKSTATION_ID] = value;
			}
		}

		public bool EnableConnectionReset
		{
			get
			{
				try
				{
					// if we don't have this argument, add it as on
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_CONNECTION_RESET))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_CONNECTION_RESET, "true");
					}
					return this.ConvertToBooleanAlternate(this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_RESET]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Boolean String Value", "EnableConnectionReset", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_RESET] = value.ToString();
			}
		}

		/// <summary>
		/// Like the other integer properties, an Int32 overflow surfaces as OverflowException
		/// rather than ArgumentException.
		/// </summary>
		public int ConnectionTimeout
		{
			get
			{
				try
				{
					// If we don't have this one, set it to the MS default of 15.
					if (!this.Dictionary.Contains(SqlServerConnectionString.SECTION_CONNECTION_TIMEOUT))
					{
						this.Dictionary.Add(SqlServerConnectionString.SECTION_CONNECTION_TIMEOUT, "15");
					}
					return System.Convert.ToInt32(this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_TIMEOUT]);
				}
				catch (System.FormatException ex)
				{
					throw new ArgumentException("Invalid Integer String Value", "ConnectionTimeout", ex);
				}
			}
			set
			{
				this.Dictionary[SqlServerConnectionString.SECTION_CONNECTION_TIMEOUT] = System.Convert.ToString(value);
			}
		}
		#endregion

		#region Private Constants
		private const string CONFIG_SECTION_NAME = "Xdo/SqlServerConnectionStrings";
		private const string SECTION_APPLICATION_NAME = "Application Name";
		private const string SECTION_ATTACH_DB_FILENAME = "AttachDBFilename";
		private const string SECTION_CURRENT_LANGUAGE = "Current Language";
		private const string SECTION_ENCRYPT = "Encrypt";
		private const string SECTION_DATABASE = "Database";
		private const string SECTION_NETWORK_LIBRARY = "Network Library";
		private const string SECTION_PACKET_SIZE = "Packet Size";
		private const string SECTION_WORKSTATION_ID = "Workstation ID";
		private const string SECTION_CONNECTION_RESET = "Connection Reset";
		private const string SECTION_CONNECTION_TIMEOUT = "Connection Timeout";
		#endregion

		#region Private Methods
		/// <summary>
		/// Accepts "yes"/"no" in any case, and otherwise anything Convert.ToBoolean takes
		/// ("true"/"false" in any case). Any other text throws FormatException, which each boolean
		/// property wraps in this namespace's ArgumentException. The setters store value.ToString()
		/// ("True"/"False"), and this parser reads that back.
		/// </summary>
		private bool ConvertToBooleanAlternate(string inputValue)
		{
			bool returnValue = false;
			// A null value throws NullReferenceException here, not FormatException, so the
			// callers' catch blocks do not wrap it.
			switch (inputValue.ToLower())
			{
				case "no":
					returnValue = false;
					break;
				case "yes":
					returnValue = true;
					break;
				default:
					returnValue = System.Convert.ToBoolean(inputValue);
					break;
			}
			return returnValue;
		}

		private NetworkLibraryType ConvertToNetworkLibraryType(string inputValue)
		{
			NetworkLibraryType returnValue = NetworkLibraryType.TcpIp;
			// Matching ignores case, so "DBMSSOCN" and "dbmssocn" map to the same value.
			switch (inputValue.ToLower())
			{
				case "dbmssocn":
					returnValue = NetworkLibraryType.TcpIp;
					break;
				case "dbnmpntw":
					returnValue = NetworkLibraryType.NamedPipes;
					break;
				case "dbmsrpcn":
					returnValue = NetworkLibraryType.MultiProtocol;
					break;
				case "dbmsadsn":
					returnValue = NetworkLibraryType.AppleTalk;
					break;
				case "dbmsgnet":
					returnValue = NetworkLibraryType.VIA;
					break;
				case "dbmslpcn":
					returnValue = NetworkLibraryType.SharedMemory;
					break;
				case "dbmsspxn":
					returnValue = NetworkLibraryType.IpxSpx;
					break;
				default:
					// the default MS setting is to use tcp/ip.
					returnValue = NetworkLibraryType.TcpIp;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Each enum member maps to exactly one name, the same one ConvertToNetworkLibraryType
		/// reads back.
		/// </summary>
		private string ConvertToString(NetworkLibraryType value)
		{
			string returnValue = string.Empty;
			switch (value)
			{
				case NetworkLibraryType.AppleTalk:
					returnValue = "dbmsadsn";
					break;
				case NetworkLibraryType.IpxSpx:
					returnValue = "dbmsspxn";
					break;
				case NetworkLibraryType.MultiProtocol:
					returnValue = "dbmsrpcn";
					break;
				case NetworkLibraryType.NamedPipes:
					returnValue = "dbnmpntw";
					break;
				case NetworkLibraryType.SharedMemory:
					returnValue = "dbmslpcn";
					break;
				case NetworkLibraryType.TcpIp:
					returnValue = "dbmssocn";
					break;
				case NetworkLibraryType.VIA:
					returnValue = "dbmsgnet";
					break;
				default:
					// This is only reached for an integer cast to NetworkLibraryType that matches
					// no declared member.
					throw new ArgumentException("Invalid NetworkLibraryType");
			}
			return returnValue;
		}
		#endregion
	}
}
