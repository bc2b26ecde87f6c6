/*
 * Stores a link target and a working folder in a small UTF-8 text file. Save writes a section line
 * and two key=value lines. The reading constructor scans every line and keeps the text after each
 * known key, ignoring the section line and anything else. Dispose does nothing, so instances may
 * be used in using blocks freely.
 */
using System;
using System.IO;
using System.Text;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ショートカットファイルです。Windows の .lnk（IShellLink）の代わりに、ここでは
	/// TargetPath と WorkingDirectory を書いた小さな ini 形式のテキストファイルとして読み書きします。
	/// </summary>
	public class ShellLink : IDisposable
	{
		private const string SECTION = "[ShellLink]";
		private const string KEY_TARGET = "TargetPath=";
		private const string KEY_WORKDIR = "WorkingDirectory=";

		/// <summary>リンク先のパス</summary>
		public string TargetPath
		{
			get { return _targetPath; }
			set { _targetPath = value; }
		}
		private string _targetPath = string.Empty;

		/// <summary>作業フォルダ</summary>
		public string WorkingDirectory
		{
			get { return _workingDirectory; }
			set { _workingDirectory = value; }
		}
		private string _workingDirectory = string.Empty;

		public ShellLink()
		{
		}

		/// <summary>
		/// ショートカットファイルを読み込みます。
		/// </summary>
		public ShellLink(string linkPath)
		{
			foreach(string line in File.ReadAllLines(linkPath, Encoding.UTF8))
			{
				// Keys match case-sensitively and only at the start of a line. If a key repeats,
				// the last line wins; a missing key leaves the property empty.
				if(line.StartsWith(KEY_TARGET))
				{
					_targetPath = line.Substring(KEY_TARGET.Length);
				}
				else if(line.StartsWith(KEY_WORKDIR))
				{
					_workingDirectory = line.Substring(KEY_WORKDIR.Length);
				}
			}
		}

		/// <summary>
		/// ショートカットファイルに保存します。
		/// </summary>
		public void Save(string linkPath)
		{
			// Writes the whole file in one call with CRLF line ends, replacing any existing file.
			File.WriteAllText(linkPath, SECTION + "\r\n" + KEY_TARGET + _targetPath + "\r\n" + KEY_WORKDIR + _workingDirectory + "\r\n", Encoding.UTF8);
		}

		/// <summary>
		/// 保持するシェルのオブジェクトはないので、何もしません。
		/// </summary>
		public void Dispose()
		{
		}
	}
}
