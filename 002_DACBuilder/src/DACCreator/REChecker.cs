using System.Text.RegularExpressions;

namespace Framework.DACCreator
{
	/// <summary>
	/// Regular expression checks of names typed by the user.
	/// </summary>
	public class REChecker
	{
		/// <summary>
		/// True when the text is made of letters and digits only, starting with a letter.
		/// </summary>
		public static bool IsIdentifier(string text)
		{
			return Regex.IsMatch(text, @"^[A-Za-z][A-Za-z0-9]*$");
		}
	}
}
