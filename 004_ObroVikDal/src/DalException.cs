using System;

namespace ObroVik.Dal
{
	/// <summary>
	/// Dal Exceptions
	/// </summary>
	public class DalException : System.ApplicationException
	{
		public DalException() {}
		public DalException(string message) : base(message) {}
		public DalException(string message, System.Exception innerException) : base(message, innerException) {}
	}

	/// <summary>
	/// Code under the ObroVik.Dal namespaces resolves the unqualified name ArgumentException to this
	/// type, not System.ArgumentException. Catch blocks must name this type or DalException.
	/// </summary>
	public class ArgumentException : DalException
	{
		/// <summary>
		/// Name of the argument that generated the error
		/// </summary>
		public string Name
		{
			get
			{
				return this._name;
			}
		}
		/// <summary>
		/// Name starts as an empty string, never null, when a constructor without a name is used.
		/// </summary>
		private string _name = "";

		public ArgumentException() {}
		public ArgumentException(string message) : base(message) {}
		public ArgumentException(string message, string name) : base(message)
		{
			this._name = name;
		}
		public ArgumentException(string message, string name, System.Exception innerException) : base(message, innerException)
		{
			this._name = name;
		}
	}

	/// <summary>
	/// Unlike ArgumentException, this has no constructor that takes an inner exception.
	/// </summary>
	public class ArgumentNullException : DalException
	{
		/// <summary>
		/// Name of the argument that generated the error
		/// </summary>
		public string Name
		{
			get
			{
				return this._name;
			}
		}
		private string _name = "";

		public ArgumentNullException() {}
		public ArgumentNullException(string message) : base(message) {}
		public ArgumentNullException(string message, string name) : base(message)
		{
			this._name = name;
		}
	}
}
