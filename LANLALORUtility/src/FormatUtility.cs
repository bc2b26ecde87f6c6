/*
 * Static string helpers: case conversion and case-insensitive equality under the current culture,
 * an int-parse check, and a natural-order comparison. The comparison walks both strings in
 * parallel. It compares runs of digits by numeric size and every other character one at a time,
 * ignoring case.
 */
using System;
using System.Globalization;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 文字列の比較と変換のユーティリティです。
	/// </summary>
	public class FormatUtility
	{
		private FormatUtility()
		{
		}

		public static string ToUpper(string s)
		{
			// Uses the current culture; a null argument throws.
			return s.ToUpper();
		}

		public static string ToLower(string s)
		{
			return s.ToLower();
		}

		/// <summary>
		/// 大文字と小文字を区別せずに同じ文字列かを調べます（パスの比較用）。
		/// </summary>
		public static bool IsSameString(string a, string b)
		{
			return string.Compare(a, b, true) == 0;
		}

		/// <summary>
		/// int として読める数字の文字列かを調べます。
		/// </summary>
		public static bool IsNumeric(string s)
		{
			int value;
			// Accepts surrounding white space and a leading sign, so " -5 " is numeric; empty,
			// null and values outside the int range give false.
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
		}

		/// <summary>
		/// XP のエクスプローラと同じ並び順で比べます。数字の並びは数として比べ
		/// （"a2" は "a10" より前）、それ以外は大文字と小文字を区別せずに比べます。
		/// </summary>
		public static int CompareShellXpMode(string a, string b)
		{
			int i = 0;
			int j = 0;
			while(i < a.Length && j < b.Length)
			{
				if(char.IsDigit(a[i]) && char.IsDigit(b[j]))
				{
					int si = i;
					int sj = j;
					while(i < a.Length && char.IsDigit(a[i])) i++;
					while(j < b.Length && char.IsDigit(b[j])) j++;
					// Leading zeros are dropped so digit-run length measures magnitude. "007" and
					// "7" compare equal and scanning continues. "2" against "10" returns -1
					// because it has fewer digits, and no integer parse is done that could
					// overflow.
					string na = a.Substring(si, i - si).TrimStart('0');
					string nb = b.Substring(sj, j - sj).TrimStart('0');
					if(na.Length != nb.Length)
					{
						return na.Length < nb.Length ? -1 : 1;
					}
					int c = string.CompareOrdinal(na, nb);
					if(c != 0)
					{
						return c < 0 ? -1 : 1;
					}
				}
				else
				{
					int c = string.Compare(a, i, b, j, 1, true);
					if(c != 0)
					{
						return c < 0 ? -1 : 1;
					}
					i++;
					j++;
				}
			}
			// Everything so far compared equal, so the string with characters left sorts later:
			// "file" comes before "file1".
			if(i < a.Length) return 1;
			if(j < b.Length) return -1;
			return 0;
		}
	}
}
