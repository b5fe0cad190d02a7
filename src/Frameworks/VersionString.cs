/*
 * Holds a two-part hexadecimal version such as "15.00" as two numbers, formats them back as two
 * uppercase hex digits each, and orders versions by major, then minor. A string that does not
 * match leaves both parts at -1, and ToString then gives StringDefines.NoVersion.
 */
using LensUtility.Models;
using System;
using System.Text.RegularExpressions;

namespace LensUtility.Frameworks
{
	/// <summary>
	/// バージョン表記を扱います。
	/// </summary>
	public class VersionString : IComparable<VersionString>
	{
		private int major = -1;
		private int minor = -1;

		public string Major
		{
			get
			{
				return String.Format("{0:X2}", major);
			}
		}

		public string Minor
		{
			get
			{
				return String.Format("{0:X2}", minor);
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="ver">バージョン文字列 例 15.00</param>
		public VersionString(string ver)
		{
			// Each side takes one or two hex digits. For example, "5.a" parses to major 5 and
			// minor 10, and ToString gives "05.0A"; "15.00" gives major 21. "1.2.3" and "" do not
			// match.
			if (Regex.IsMatch(ver, "^[0-9A-Fa-f][0-9A-Fa-f]?[.][0-9A-Fa-f][0-9A-Fa-f]?$"))
			{
				var vers = ver.Trim().Split('.');

				major = int.Parse(vers[0], System.Globalization.NumberStyles.HexNumber);
				minor = int.Parse(vers[1], System.Globalization.NumberStyles.HexNumber);
			}
		}

		public override string ToString()
		{
			if (major >= 0 && minor >= 0)
			{
				return Major + "." + Minor;
			}
			else
			{
				return StringDefines.NoVersion;
			}
		}

		public int CompareTo(VersionString other)
		{
			int result = 0;

			// An unparsed version has parts of -1, so it sorts before every parsed one.
			if (major < other.major)
			{
				result = -1;
			}
			else if (major > other.major)
			{
				result = 1;
			}
			else if (minor < other.minor)
			{
				result = -1;
			}
			else if (minor > other.minor)
			{
				result = 1;
			}

			return result;
		}
	}
}
