using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

using DotNetScripting;

namespace Framework.DACCreator
{
	/// <summary>
	/// Applies an XSL template to a structure document and keeps the text it produces.
	/// </summary>
	public class CommonGenerator
	{
		/// <summary>
		/// The failures and xsl:message texts of the last generation.
		/// </summary>
		public static ArrayList ErrorMessages = new ArrayList();

		private string name;
		private XmlDocument document;
		private LanguageType language;
		private string commonCode = string.Empty;

		public CommonGenerator(string name) : this(name, null) {}

		public CommonGenerator(string name, XmlDocument document) : this(name, document, LanguageType.CSharp) {}

		public CommonGenerator(string name, XmlDocument document, LanguageType language)
		{
			this.name = name;
			this.document = document;
			this.language = language;
		}

		public string CommonCode
		{
			get { return this.commonCode; }
		}

		public void Generate(string xslPath)
		{
			XmlDocument xsl = new XmlDocument();
			xsl.Load(xslPath);
			this.Generate(xsl);
		}

		public void Generate(string xslPath, XmlDocument xsl)
		{
			this.Generate(xsl);
		}

		/// <summary>
		/// The template as the parameter dialog left it; xsl:import resolves from its own folder.
		/// </summary>
		public void Generate(XmlDocument xsl)
		{
			ErrorMessages.Clear();
			this.commonCode = string.Empty;
			try
			{
				XslCompiledTransform transform = new XslCompiledTransform();
				transform.Load(xsl, new XsltSettings(true, false), new XmlUrlResolver());
				XsltArgumentList arguments = new XsltArgumentList();
				arguments.XsltMessageEncountered += delegate(object sender, XsltMessageEncounteredEventArgs e) { ErrorMessages.Add(e.Message); };
				// Written as bytes, so that an XML or HTML output declares the UTF-8 of the saved file.
				MemoryStream stream = new MemoryStream();
				transform.Transform(this.document, arguments, stream);
				stream.Position = 0;
				this.commonCode = new StreamReader(stream).ReadToEnd();
			}
			catch (Exception ex)
			{
				for (Exception inner = ex; inner != null; inner = inner.InnerException)
				{
					ErrorMessages.Add(inner.Message);
				}
			}
		}

		/// <summary>
		/// The structure of this table as Structure > Get table reads it, on the DBType and
		/// ConnectionString of the program's settings (Mysql and Access turned into the common shape).
		/// </summary>
		public XmlDocument GetTableStructure()
		{
			ConfigurationManager.RefreshSection("appSettings");
			DBTypes dbType = (DBTypes)Enum.Parse(typeof(DBTypes), ConfigurationSettings.AppSettings["DBType"]);
			this.document = new DBHelper(ConfigurationSettings.AppSettings["ConnectionString"], dbType).GetTableStructure(this.name);
			if (dbType == DBTypes.Mysql || dbType == DBTypes.Access)
			{
				this.Generate(Application.StartupPath + "\\Templates\\" + (dbType == DBTypes.Mysql ? "mysql_2_sql.xsl" : "msaccess_2_sql.xsl"));
				this.document.LoadXml(this.commonCode);
			}
			return this.document;
		}
	}
}
