using System;

namespace LANLALOR.Utility
{
	/// <summary>
	/// フォルダの中身を読めなかったときに LanlalorDirectory が投げる例外です。
	/// </summary>
	public class FileFindException : Exception
	{
		public FileFindException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
