using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// Web に関するユーティリティです。
	/// </summary>
	public class WebUtility
	{
		private const string DATA_FORMAT_URL = "UniformResourceLocator";

		private WebUtility()
		{
		}

		/// <summary>
		/// ドロップされたインターネットショートカットの URL を返します。
		/// データは文字列か、終端が '\0' の ANSI 文字列を入れたストリームです。
		/// X11 のドロップではリンクはテキスト (http/https の URL) で届きます。無ければ null です。
		/// </summary>
		public static string GetWebShortCutUrl(DragEventArgs e)
		{
			object data = e.Data.GetData(DATA_FORMAT_URL);
			string text = e.Data.GetData(DataFormats.Text) as string;
			if(data == null && text != null)
			{
				// Mono reads a dropped text/plain as UTF-16; the link's own bytes are UTF-8, ended by '\0'.
				string link = Encoding.UTF8.GetString(Encoding.Unicode.GetBytes(text)).Split('\0')[0];
				foreach(string dropped in new string[] { text.Trim(), link.Trim() })
				{
					if(Regex.IsMatch(dropped, "^https?://", RegexOptions.IgnoreCase))
					{
						return dropped;
					}
				}
			}
			Stream stream = data as Stream;
			if(stream == null)
			{
				return (string)data;
			}
			byte[] bytes = new byte[stream.Length];
			stream.Read(bytes, 0, bytes.Length);
			string url = Encoding.Default.GetString(bytes);
			int end = url.IndexOf('\0');
			return (end < 0) ? url : url.Substring(0, end);
		}
	}
}
