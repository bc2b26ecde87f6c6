using System;
using System.Text.RegularExpressions;

using Microsoft.VisualBasic;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// フィルタ文字列操作ユーティリティクラスです。
	/// </summary>
	public class FilterUtil
	{
		private FilterUtil()
		{
		}

		/// <summary>
		/// ワイルドカードフィルタに対し変換した文字列が含まれているかを評価します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="filter">検索条件文字列(ワイルドカード表記)</param>
		/// <returns>True:ワイルドカードフィルタに対し変換した文字列が含まれている/False:ワイルドカードフィルタに対し変換した文字列が含まれていない</returns>
		public static bool IsMatchFilterWildCard(string input,string filter)
		{
			// An empty filter matches everything.
			if (filter == string.Empty)
				return true;

			//正規表現のフィルタに置き換え
			string searchExpresstion = Regex.Escape( filter ).Replace( @"\?", "." ) ;
			// Only ? and * are converted. Other characters match literally and the
			// pattern is anchored to the whole input, e.g. "*.txt" becomes "^.*\.txt$",
			// which does not match "notes.txt.bak" or "a_txt".
			searchExpresstion = "^" + searchExpresstion.Replace( @"\*", ".*" ) + "$" ;

			return Regex.IsMatch(input,searchExpresstion,RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		/// <summary>
		/// 正規表現フィルタに対し変換した文字列が含まれているかを評価します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="pattern">検索条件文字列(正規表現表記)</param>
		/// <returns>True:正規表現フィルタに対し変換した文字列が含まれている/False:正規表現フィルタに対し変換した文字列が含まれていない</returns>
		public static bool IsMatchFilterExp(string input,string pattern)
		{
			if (pattern == string.Empty)
				return true;

			return Regex.IsMatch(input,pattern,RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		/// <summary>
		/// ワイルドカードフィルタに対し変換した文字列を置換します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="filter">検索条件文字列(ワイルドカード表記)</param>
		/// <param name="replacement">置換文字列</param>
		/// <returns>置換後文字列</returns>
		public static string ReplaceFileterWildCard(string input,string filter,string replacement)
		{
			// Unlike IsMatchFilterWildCard, an empty filter returns an empty string, not the
			// input.
			if (filter == string.Empty)
				return string.Empty;

			//正規表現のフィルタに置き換え
			string searchExpresstion = Regex.Escape( filter ).Replace( @"\?", "." ) ;
			searchExpresstion = searchExpresstion.Replace( @"\*", ".*" ) ;
			// Every match is replaced, and $ sequences in replacement are read as substitution
			// references.
			return Regex.Replace(input,searchExpresstion,replacement,RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		/// <summary>
		/// 正規表現フィルタに対し変換した文字列を置換します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="pattern">検索条件文字列(正規表現表記)</param>
		/// <param name="replacement">置換文字列</param>
		/// <returns>置換後文字列</returns>
		/// <remarks>正規表現文字列が空の場合は空文字を返却</remarks>
		public static string ReplaceFileterExp(string input,string pattern,string replacement)
		{
			if (pattern == string.Empty)
				return string.Empty;

			return Regex.Replace(input,pattern,replacement,RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		/// <summary>
		/// 文字列中の半角文字列と入力指定の文字列配列にある文字列を全角文字列に置換します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="targets">全角に置換する文字列配列</param>
		/// <returns>置換後文字列</returns>
		public static string ReplaceWideString(string input,params string[] targets)
		{
			string result = input;
			foreach(string target in targets)
			{
				//パスで置換不可なデリミタ(フォルダ指示記号)を外す
				string replacement = ReplaceWide(target.Trim('\\'));
				// target serves as the regex pattern, and the replacement is the wide form of
				// target with backslashes trimmed, e.g. target \( matches a literal ( and becomes
				// （. An empty target makes the result empty.
				result = ReplaceFileterExp(result,target,replacement);
			}
			return result;
		}

		/// <summary>
		/// 文字列中の全角文字列と入力指定の文字列配列にある文字列を半角文字列に置換します。
		/// </summary>
		/// <param name="input">文字列</param>
		/// <param name="targets">半角に置換する文字列配列</param>
		/// <returns>置換後文字列</returns>
		public static string ReplaceNarrowString(string input,params string[] targets)
		{
			string result = input;
			foreach(string target in targets)
			{
				//パスで置換不可なデリミタ(フォルダ指示記号)を外す
				string replacement = ReplaceNarrow(target.Trim('\\'));
				// Same pairing as ReplaceWideString, converting to narrow form instead.
				result = ReplaceFileterExp(result,target,replacement);
			}
			return result;
		}

		/// <summary>
		/// 入力値を半角文字列に変換します
		/// </summary>
		/// <param name="input">文字列</param>
		/// <returns>文字列中の全角文字列を半角に変換した文字列</returns>
		public static string ReplaceNarrow(string input)
		{
			return Strings.StrConv(input,VbStrConv.Narrow,0);
		}

		/// <summary>
		/// 入力値を全角文字列に変換します
		/// </summary>
		/// <param name="input">文字列</param>
		/// <returns>文字列中の半角文字列を全角に変換した文字列</returns>
		public static string ReplaceWide(string input)
		{
			return Strings.StrConv(input,VbStrConv.Wide,0);
		}

		/// <summary>
		/// 入力値を大文字文字列に変換します
		/// </summary>
		/// <param name="input">文字列</param>
		/// <returns>文字列中の小文字を大文字に変換した文字列</returns>
		public static string ReplaceUpper(string input)
		{
			return Strings.StrConv(input,VbStrConv.Uppercase,0);
		}

		/// <summary>
		/// 入力値を小文字文字列に変換します
		/// </summary>
		/// <param name="input">文字列</param>
		/// <returns>文字列中の大文字を小文字に変換した文字列</returns>
		public static string ReplaceLower(string input)
		{
			return Strings.StrConv(input,VbStrConv.Lowercase,0);
		}
	}
}
