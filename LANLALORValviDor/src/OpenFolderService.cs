/*
 * Opens one list view tab per folder named in a '|'-separated message and selects any named files
 * inside them. Execute first groups the entries by folder in a NameValueCollection. It then opens
 * each folder, waits briefly for its items to appear and selects the files.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using LANLALOR.ExplorerControls;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ValviDorと連携するフォルダ、ファイルを開くサービスです。
	/// </summary>
	public class OpenFolderService
	{
		/// <summary>
		/// オープン対象フォルダを区切り文字で連結したフォルダを開きます。
		/// </summary>
		/// <param name="message">オープン対象フォルダ</param>
		/// <remarks>
		/// 対象フォルダの連結には「|」を使用します。
		/// </remarks>
		public void OpenFolder(string  message)
		{
			string[] msgArray = message.Split('|');
			ListViewFormOpener opener = new ListViewFormOpener(msgArray);
			opener.Execute();
		}

		#region ListViewFormOpenerクラス定義
		/// <summary>
		/// ListViewFormを開くサポートクラスです。
		/// </summary>
		public class ListViewFormOpener
		{
			/// <summary>制御対象ディレクトリ</summary>
			private string[] _dirArray = null;

			/// <summary>
			/// ListViewFormOpenerクラスコンストラクタ
			/// </summary>
			///<param name="dirArray">制御対象ディレクトリ</param>
			public ListViewFormOpener(String[] dirArray)
			{
				this._dirArray = dirArray;
			}
			/// <summary>
			/// オープンを実行します。
			/// </summary>
			public void Execute()
			{
				FileController cont = FileController.GetInstance();

				NameValueCollection previousDirs = new NameValueCollection();

				string dir;
				for(int i=0 ; i < this._dirArray.Length ; i++)
				{
					if ( this._dirArray[i] != string.Empty )
					{
						if (this._dirArray[i].StartsWith(":"))
						{
							//IDリスト形式で渡されたフォルダは実パスに変換する
							dir = ShellDll.GetPathFromIdList(this._dirArray[i]);
							previousDirs.Add(dir, string.Empty);
						}
						else if (LanlalorDirectory.ExistsDir(this._dirArray[i]))
						{
							previousDirs.Add(this._dirArray[i],string.Empty);
						}
						else
						{
							// A path that is not an existing directory is treated as a file, with
							// its parent as key and the file path as value.
							// NameValueCollection.Add joins values for a repeated key with commas,
							// so "C:\a\x.txt|C:\a\y.txt" opens one tab for C:\a with both files
							// selected. A bare "C:\a" plus a file in that folder gives
							// ",C:\a\x.txt", whose empty part is skipped below.
							string parentDir = FileUtility.GetParentDir(this._dirArray[i]);
							previousDirs.Add(parentDir, this._dirArray[i]);
						}

					}
				}

				foreach (string key in previousDirs.AllKeys)
				{
					ListViewForm lvf = cont.MainForm.AddListViewForm(cont.Setting.DefaultListViewType, key);

					if (previousDirs[key] != string.Empty)
					{
						string[] targets = previousDirs[key].Split(',');
						if (targets.Length > 0)
						{
							//読み込みに若干時間がかかるため、読み込みを待つ
							for(int i=0;i<=10;i++)
							{
								// Checks up to 11 times, with WaitTime(100) between checks, and
								// stops as soon as the list has any items; selection goes ahead
								// even if the list is still empty.
								if  (lvf.listView.Items.Count!=0)
									break;

								DateTimeUtility.WaitTime(100);
							}
						}

						foreach (string target in targets)
						{
							if (target != string.Empty)
							{
								ListViewItem item = ListViewHelper.GetListViewItemFromIndex(lvf,target);
								if (item != null)
								{
									item.Selected = true;
									item.EnsureVisible();
								}
							}
						}
						lvf.listView.Focus();
					}
				}
			}
		}
		#endregion
	}
}
