using System;
using System.Collections;
using System.IO;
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
		/// An empty structure of this table: the table element and one column element, every
		/// attribute present.
		/// </summary>
		public XmlDocument GetTableStructure()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<table name='' friendly_name='' base='' namespace='' abbreviation=''><column column_name='' column_friendly_name='' ordinal_position='' data_type='' character_maximum_length='' numeric_precision='' numeric_scale='' is_nullable='' is_identity='' is_primary_key=''/></table>");
			doc.DocumentElement.SetAttribute("name", this.name);
			return doc;
		}
	}
}
