// Stand-in: a small working replacement of the DotNetScripting library, which no package
// registry serves. It holds only the members DACBuilder uses and compiles with CodeDom.
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Xml;

namespace DotNetScripting
{
	/// <summary>
	/// The order is relied on: DACBuilder casts its language combo's index to this type.
	/// </summary>
	public enum LanguageType
	{
		CSharp,
		VisualBasic,
		JScript,
		VJSharp,
		VisualC,
		SQL
	}

	/// <summary>
	/// One entry of the error list. A line of -1 marks an entry that has no source line.
	/// </summary>
	public class DotNetScriptEngineError
	{
		public string error;
		public int line;
		public int column;
		public string file;

		public DotNetScriptEngineError(string message) : this(message, -1, 0, string.Empty) {}

		public DotNetScriptEngineError(string message, int line, int column, string file)
		{
			this.error = message;
			this.line = line;
			this.column = column;
			this.file = file;
		}
	}

	/// <summary>
	/// Compiles a dnml document:
	/// &lt;dnml&gt;&lt;reference assembly="System.dll" /&gt;...&lt;language name="CSharp" /&gt;&lt;scriptCode&gt;...&lt;/scriptCode&gt;&lt;/dnml&gt;
	/// The language name is a LanguageType name. Failures are listed in ErrorMessages.
	/// </summary>
	public class DotNetScriptEngine
	{
		/// <summary>
		/// DotNetScriptEngineError entries of the last failed compile; callers clear it.
		/// </summary>
		public static ArrayList ErrorMessages = new ArrayList();

		/// <summary>
		/// Compiles in memory only; true when there were no errors.
		/// </summary>
		public bool Compile(string dnml)
		{
			return this.Compile(dnml, null);
		}

		/// <summary>
		/// Writes the assembly to outputPath: an executable when its extension is .exe, a library
		/// otherwise. True when there were no errors.
		/// </summary>
		public bool Compile(string dnml, string outputPath)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(dnml);
				XmlElement language = (XmlElement)doc.SelectSingleNode("/dnml/language");
				XmlNode code = doc.SelectSingleNode("/dnml/scriptCode");
				string languageName = language == null ? string.Empty : language.GetAttribute("name");
				string providerName = ProviderName(languageName);
				if (providerName == null || !CodeDomProvider.IsDefinedLanguage(providerName))
				{
					ErrorMessages.Add(new DotNetScriptEngineError("No compiler for the language '" + languageName + "' is available on this machine."));
					return false;
				}

				CompilerParameters parameters = new CompilerParameters();
				foreach (XmlElement reference in doc.SelectNodes("/dnml/reference"))
					parameters.ReferencedAssemblies.Add(reference.GetAttribute("assembly"));
				if (outputPath == null || outputPath == string.Empty)
				{
					parameters.GenerateInMemory = true;
				}
				else
				{
					parameters.GenerateInMemory = false;
					parameters.OutputAssembly = outputPath;
					parameters.GenerateExecutable = Path.GetExtension(outputPath).ToLower() == ".exe";
				}

				CompilerResults results;
				using (CodeDomProvider provider = CodeDomProvider.CreateProvider(providerName))
				{
					results = provider.CompileAssemblyFromSource(parameters, code == null ? string.Empty : code.InnerText);
				}
				bool failed = false;
				foreach (CompilerError err in results.Errors)
				{
					if (!err.IsWarning)
					{
						ErrorMessages.Add(new DotNetScriptEngineError(err.ErrorNumber + ": " + err.ErrorText, err.Line, err.Column, err.FileName));
						failed = true;
					}
				}
				// A compiler that could not run at all may leave only its output lines.
				if (!failed && results.NativeCompilerReturnValue != 0)
				{
					foreach (string output in results.Output)
						if (output.Trim() != string.Empty)
							ErrorMessages.Add(new DotNetScriptEngineError(output));
					failed = true;
				}
				return !failed;
			}
			catch (Exception ex)
			{
				ErrorMessages.Add(new DotNetScriptEngineError(ex.Message, -1, 0, ex.Source));
				return false;
			}
		}

		/// <summary>
		/// The CodeDom language name for a LanguageType name, or null for one that is not .NET.
		/// </summary>
		private static string ProviderName(string languageName)
		{
			switch (languageName)
			{
				case "CSharp":
					return "CSharp";
				case "VisualBasic":
					return "VisualBasic";
				case "JScript":
					return "JScript";
				case "VJSharp":
					return "VJSharp";
				case "VisualC":
					return "Cpp";
				default:
					return null;
			}
		}
	}
}
