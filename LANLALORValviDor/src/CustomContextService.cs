/*
 * Keeps the extended context menu entries in a one-table DataSet of Name and Command strings and
 * saves it as XML in a per-user folder under the application's startup directory. Callers fill the
 * table with Read or SetCustomContexts and read it back with GetCustomContexts. Changes reach disk
 * only when Write is called.
 */
using System;
using System.Data;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// 拡張コンテキストメニュー登録情報の読み書きサービスクラスです。
	/// </summary>
	public class CustomContextService
	{
		/// <summary>拡張コンテキストメニュー登録ファイル名称定義[file/拡張コンテキストメニュー登録ファイル]</summary>
		private static readonly string FILE_CUSTOM_CONTEXT = System.Windows.Forms.Application.StartupPath + @"\" + Environment.UserName + @"\CustomContext.xml";

		/// <summary>登録情報保持DataSet</summary>
		private DataSet _dataSet = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CustomContextService()
		{
			Init();
		}
		#region 初期化メソッド
		/// <summary>
		/// 初期化処理です。
		/// </summary>
		public void Init()
		{
			// Replaces any existing DataSet, so calling Init again discards rows loaded earlier.
			_dataSet = new DataSet("ValviDor");

			DataTable table = new DataTable("CustomContext");
			CreateTable(table) ;
			this._dataSet.Tables.Add(table);
		}

		/// <summary>
		/// 拡張コンテキストテーブルを作成します。
		/// </summary>
		/// <param name="table">作成するテーブルオブジェクト</param>
		private void CreateTable(DataTable table)
		{
			DataColumn column;

			column = table.Columns.Add("Name",typeof(string));
			column.ColumnMapping = MappingType.Element;

			column = table.Columns.Add("Command",typeof(string));
			column.ColumnMapping = MappingType.Element;
		}
		#endregion

		#region データ読み込みメソッド
		/// <summary>
		/// 拡張コンテキストメニューの登録情報をXMLファイルから読み出し内部データシートに反映します。
		/// </summary>
		public void Read()
		{
			if (LanlalorDirectory.ExistsFile(FILE_CUSTOM_CONTEXT))
			{
				// ReadXml appends the file's rows to the table already in memory, so rows present
				// before Read stay alongside the loaded ones.
				this._dataSet.ReadXml(FILE_CUSTOM_CONTEXT);
			}
		}

		/// <summary>
		/// 内部データシートにある登録情報をXMLファイルに出力します。
		/// </summary>
		public void Write()
		{
			// An empty table deletes the file instead of writing an empty document, so the next
			// Read finds nothing and the table stays empty.
			if(this._dataSet.Tables[0].Rows.Count > 0)
				this._dataSet.WriteXml(FILE_CUSTOM_CONTEXT);
			else
				if(LanlalorDirectory.ExistsFile(FILE_CUSTOM_CONTEXT))
					File.Delete(FILE_CUSTOM_CONTEXT);
		}
		#endregion

		#region CustomContextアクセスメソッド
		/// <summary>
		/// 拡張コンテキストメニュー情報を取得します。
		/// </summary>
		/// <returns>CustomContext配列(登録が無い場合はnull)</returns>
		public CustomContext[] GetCustomContexts()
		{
			int count = _dataSet.Tables[0].Rows.Count ;
			// An empty table yields null rather than an empty array, so callers must check for
			// null.
			if (count == 0)
				return null;

			CustomContext[] contexts = new CustomContext[count];
			int index = 0;
			CustomContext wkContext;

			foreach (DataRow row in _dataSet.Tables[0].Rows)
			{
				wkContext = new CustomContext();
				wkContext.Name = row["Name"].ToString();
				wkContext.Command = row["Command"].ToString();
				contexts[index] = wkContext;
				index++;
			}

			return contexts;
		}

		/// <summary>
		/// 拡張コンテキストメニュー情報を設定します。
		/// </summary>
		/// <param name="contexts">CustomContext配列</param>
		public void SetCustomContexts(CustomContext[] contexts)
		{
			// Existing rows are removed first, so the array replaces the whole list rather than
			// adding to it.
			this._dataSet.Tables[0].Rows.Clear();

			foreach(CustomContext context in contexts)
			{
				DataRow row = this._dataSet.Tables[0].NewRow();

				row["Name"] = context.Name;
				row["Command"] = context.Command;

				this._dataSet.Tables[0].Rows.Add(row);
			}
		}
		#endregion
	}
}
