using System.IO;
using System.Text;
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
		/// </summary>
		public static string GetWebShortCutUrl(DragEventArgs e)
		{
			object data = e.Data.GetData(DATA_FORMAT_URL);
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
