using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.Common;

namespace ObroVik.Dal.Xdo
{
	/// <summary>
	/// Base of the provider connection strings: the keys and values of one connection string,
	/// loaded from an entry of a config section (a NameValueSectionHandler section).
	/// </summary>
	public class ConnectionString
	{
		#region Public Constructors
		public ConnectionString()
		{
		}

		public ConnectionString(string sectionName, string connectionName)
		{
			NameValueCollection section = ConfigurationManager.GetSection(sectionName) as NameValueCollection;
			if (section == null || section[connectionName] == null)
			{
				throw new DalException("Connection string " + connectionName + " not found in config section " + sectionName);
			}
			this.dictionary.Load(section[connectionName]);
		}

		public ConnectionString(string sectionName, string connectionName, string encryptedConnectionString) : this(sectionName, connectionName)
		{
		}
		#endregion

		#region Public Members
		public ConnectionStringDictionary Dictionary
		{
			get
			{
				return this.dictionary;
			}
		}

		/// <summary>
		/// The connection string the keys make up.
		/// </summary>
		public string GetValue()
		{
			return this.dictionary.ToString();
		}
		#endregion

		private ConnectionStringDictionary dictionary = new ConnectionStringDictionary();
	}

	/// <summary>
	/// The keys of a connection string, matched in any case.
	/// </summary>
	public class ConnectionStringDictionary
	{
		private DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

		public bool Contains(string key)
		{
			return this.builder.ContainsKey(key);
		}

		public void Add(string key, string value)
		{
			this.builder.Add(key, value);
		}

		public void Remove(string key)
		{
			this.builder.Remove(key);
		}

		public string this[string key]
		{
			get
			{
				return (string)this.builder[key];
			}
			set
			{
				this.builder[key] = value;
			}
		}

		internal void Load(string connectionString)
		{
			this.builder.ConnectionString = connectionString;
		}

		public override string ToString()
		{
			return this.builder.ConnectionString;
		}
	}
}
