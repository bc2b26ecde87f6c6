/*
 * Maps mouse gesture strings such as "↓↑" to GestureCommandType values, keeps the mapping as rows
 * of a DataSet table saved to an XML file, and runs the mapped command when a gesture ends. A
 * MouseGesture instance raises change and cancel events while tracking. StartGesture and
 * FinishGesture bracket one gesture, and FinishGesture looks the converted string up in
 * _gestureMap. Read, SetGestures and LoadDefault each rebuild that map from the table, so one of
 * them must run before gestures are handled. Write copies the previous XML file to a backup before
 * overwriting it, and Read can fall back to that backup once when parsing fails.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Data;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ジェスチャーコマンドキーと論理的に割り当てる機能列挙型です。
	/// </summary>
	public enum GestureCommandType
	{
		#region 画面操作系
		/// <summary>戻る</summary>
		MovePrev = 10,
		/// <summary>進む</summary>
		MoveNext = 11,
		/// <summary>上の階層へ移動</summary>
		MoveParent = 12,
		/// <summary>クローズ</summary>
		Close = 20,
		/// <summary>リフレッシュ</summary>
		Refresh = 21 ,
		#endregion

		#region ファイル操作系
		/// <summary>ここへ貼付</summary>
		CopyHere = 41,
		/// <summary>ここへ移動</summary>
		MoveHere = 42,
		/// <summary>お気に入りへ追加</summary>
		AddFavorite = 43,
		/// <summary>新規ウィンドウを作成</summary>
		OpenNewWindow = 44,
		#endregion

		#region 作成関連
		/// <summary>フォルダを作成</summary>
		CreateFolder = 50,
		/// <summary>連番フォルダ作成</summary>
		BatchFolder = 51,
		/// <summary>ファイル一括名前変更</summary>
		BatchRename = 52,
		#endregion

		#region 編集系
		/// <summary>全選択</summary>
		SelectAll = 53,
		#endregion
	}

	///<summary>
	/// マウスジェスチャー登録情報の読み書きサービスクラスです。
	///</summary>
	public class GestureService : IDisposable
	{
		/// <summary>ジェスチャー内容定義カラム名称[マウスジェスチャー内容]</summary>
		private const string GESTURE = "Gesture";
		/// <summary>コマンド設定定義カラム名称[コマンド設定]</summary>
		private const string COMMAND_TYPE = "CommandType";
		/// <summary>マウスジェスチャー内容文字列配列[←/→/↓↑/↓/↑/↓←/↓→/←↑/→↑/↑→/↑←/←↑→/↑↓]</summary>
		private static readonly string[] GESTURES = {"←","→","↓↑","↓","↑","↓←","↓→","←↑","→↑","↑→","↑←","←↑→","↑↓"};

		/// <summary>登録情報保持DataSet</summary>
		private DataSet _dataSet = null;
		/// <summary>マウスジェスチャー制御オブジェクト</summary>
		private MouseGesture _gesture = null;
		/// <summary>マウスジェスチャー情報</summary>
		private IDictionary _gestureMap = null;
		/// <summary>ジェスチャー認識中フラグ[True:認識中/False:非認識中]</summary>
		private bool _isWorking = false;
		/// <summary>ジェスチャーキャンセルフラグ[True:認識キャンセル/False:認識中]</summary>
		private bool _isCancel = false;
		/// <summary>バックアップファイル情報読込フラグ[True:読込1回目/False:読込2回以上]</summary>
		private bool _isReadBackup = false;

		#region プロパティ定義
		///<summary>ジェスチャー認識中フラグのプロパティです。</summary>
		public bool IsWorking
		{
			get{ return _isWorking; }
		}

		///<summary>ジェスチャーキャンセルフラグのプロパティです。</summary>
		public bool IsCancel
		{
			get{  return _isCancel; }
		}
		#endregion

		#region コンストラクタ
		///<summary>
		/// コンストラクタ
		///</summary>
		public GestureService()
		{
			Init();
		}
		#endregion

		#region 初期化メソッド
		/// <summary>
		/// 初期化処理をします。
		/// </summary>
		public void Init()
		{
			_gesture = new MouseGesture();
			_gesture.ObserveSpan = 60;
			_gesture.ChangeGesture += new MouseGestureChangeHandler(Gesture_ChangeGesture);
			_gesture.CancelGesuture += new EventHandler(Gesture_Cancel);

			_dataSet = new DataSet("ValviDor");

			DataTable table = new DataTable("MouseGesture");
			this.CreateTable(table);
			this._dataSet.Tables.Add(table);
		}

		/// <summary>
		/// ジェスチャキャンセル時処理をします。
		/// </summary>
		private void Gesture_Cancel(object sender, EventArgs e)
		{
			// The flag stays set until the next StartGesture clears it, so IsCancel reports the
			// outcome of the last gesture.
			_isCancel = true;
			MainViewHelper.SetStatusText("マウスジェスチャーキャンセル");
			DateTimeUtility.WaitTime(1000);
			MainViewHelper.RequestStatusTextRefresh();
		}

		/// <summary>
		/// ジェスチャー認識時処理をします。
		/// </summary>
		private void Gesture_ChangeGesture(object sender, IList gestureList)
		{
			if (gestureList != null && gestureList.Count > 0)
			{
				string gesture = MouseGestureUtility.ConvertGestureString(gestureList);
				// This handler only writes to the status bar; commands run only from
				// FinishGesture.
				if (this._gestureMap.Contains(gesture))
				{
					GestureCommandType commandType = (GestureCommandType)this._gestureMap[gesture];
					string message = GetDisplayName(commandType);
					// Other code locking the same status bar object waits until the message and
					// the WaitTime call are done; the unknown-gesture branch does not take the
					// lock.
					lock(FileController.GetInstance().MainForm.statusBar)
					{
						MainViewHelper.SetStatusText("ジェスチャ： " + gesture + " " + message);
						DateTimeUtility.WaitTime(1000);
					}
				}
				else
				{
					MainViewHelper.SetStatusText("未知のジェスチャ： " + gesture);
				}
			}
		}

		/// <summary>
		/// オブジェクトの破棄処理をします。
		/// </summary>
		public void Dispose()
		{
			this._gesture.Dispose();
		}
		#endregion

		#region 登録情報読み書きメソッド
		/// <summary>
		/// ジェスチャー情報保持テーブルを作成します。
		/// </summary>
		/// <param name="table">作成するテーブルオブジェクト</param>
		public void CreateTable(DataTable table)
		{
			DataColumn column;

			column = table.Columns.Add(GESTURE, typeof(string));
			column.ColumnMapping = MappingType.Element ;

			// The command column holds the enum's integer value, so MoveParent is stored as 12.
			column = table.Columns.Add(COMMAND_TYPE, typeof(int));
			column.ColumnMapping = MappingType.Element ;

		}

		/// <summary>
		/// ジェスチャー登録情報をXMLファイルから読み出し内部データシートに反映します。
		/// </summary>
		public void Read()
		{
			if(LanlalorDirectory.ExistsFile(ViewConst.FILE_GESTURE))
			{
				try
				{
					_dataSet.ReadXml(ViewConst.FILE_GESTURE);
					this._gestureMap = this.GetGestures();
				}
				catch
				{
					// _isReadBackup lets the backup be tried once: after the copy, the recursive
					// Read sees the flag set, so a second failure goes straight to LoadDefault
					// without asking again.
					if(!this._isReadBackup
						&& LanlalorDirectory.ExistsFile(ViewConst.FILE_BACKUP_GESTURE)
						&& DialogResult.Yes == MsgBoxManager.ShowQuestion(Application.ProductName
						, "マウスジェスチャー設定ファイル読込時にエラーが発生しました。\n前々回終了時の設定ファイルを読み込みますか？\n\n※いいえを選択するとデフォルト設定で起動します。"))
					{
						this._isReadBackup = true;
						// Overwrites the main file with the backup, so the retry reads the
						// backup's content.
						ExchangeBackupConfig();
						Read();
					}
					else
					{
						// LoadDefault clears the table first, so any rows already in it are
						// discarded before the defaults are added.
						this.LoadDefault();
					}
				}
			}
			else
			{
				this.LoadDefault();
			}
		}

		/// <summary>
		/// 内部データシートにあるジェスチャー定義をXMLファイルに出力します。
		/// </summary>
		public void Write()
		{
			if(this._dataSet.Tables[0].Rows.Count > 0)
			{
				// The file about to be overwritten is copied to the backup first, so the backup
				// holds the previously saved settings, not the ones written now.
				BackupConfig();
				this._dataSet.WriteXml(ViewConst.FILE_GESTURE);
			}
			else
			{
				// An empty table removes the main file and leaves the backup in place; the next
				// Read then finds no file and uses LoadDefault.
				if(LanlalorDirectory.ExistsFile(ViewConst.FILE_GESTURE))
					File.Delete(ViewConst.FILE_GESTURE);
			}
		}

		/// <summary>
		/// ジェスチャー情報のバックアップファイルと入れ替えます。
		/// </summary>
		private void ExchangeBackupConfig()
		{
			if (LanlalorDirectory.ExistsFile(ViewConst.FILE_BACKUP_GESTURE))
			{
				try
				{
					// Copy failures are ignored, so the following Read simply retries the main
					// file as it stands.
					File.Copy(ViewConst.FILE_BACKUP_GESTURE,ViewConst.FILE_GESTURE,true);
				}
				catch { }
			}
		}

		/// <summary>
		/// ジェスチャー情報をバックアップファイルに保存します。
		/// </summary>
		private void BackupConfig()
		{
			if (LanlalorDirectory.ExistsFile(ViewConst.FILE_GESTURE) )
			{
				try
				{
					File.Copy(ViewConst.FILE_GESTURE,ViewConst.FILE_BACKUP_GESTURE,true);
				}
				catch {}
			}
		}
		#endregion

		#region GestureInfoアクセスメソッド
		/// <summary>
		/// ジェスチャー情報を取得します。
		/// </summary>
		/// <returns>IDictionaryインターフェイス</returns>
		public IDictionary GetGestures()
		{
			IDictionary gestureMap = new HybridDictionary();
			
			foreach (DataRow row in _dataSet.Tables[0].Rows)
			{
				// Indexer assignment lets a later row with the same gesture string replace an
				// earlier one instead of throwing; the stored integer is unboxed directly to the
				// enum.
				gestureMap[row[GESTURE]] = (GestureCommandType)row[COMMAND_TYPE];
			}

			return gestureMap;
		}

		/// <summary>
		/// ジェスチャー設定情報を設定します。
		/// </summary>
		/// <param name="gestureMap">IDictionaryインターフェイス</param>
		public void SetGestures(IDictionary gestureMap)
		{
			this._dataSet.Tables[0].Rows.Clear();

			// Keys must be strings and values GestureCommandType or int, because each is cast
			// while being copied into the table.
			foreach(string gestureString in gestureMap.Keys)
			{
				DataRow row = this._dataSet.Tables[0].NewRow();
				row[GESTURE] = gestureString;
				row[COMMAND_TYPE] = (int)gestureMap[gestureString];
				this._dataSet.Tables[0].Rows.Add(row);
			}
			
			// The lookup map is rebuilt from the table so recognition uses the new settings at
			// once; saving them still needs Write.
			this._gestureMap = GetGestures();
		}

		/// <summary>
		/// ジェスチャー設定情報をデフォルトに戻します。
		/// </summary>
		public void LoadDefault()
		{
			this._dataSet.Tables[0].Rows.Clear();

			// Enum.GetValues returns the members in ascending value order, and each is paired with
			// GESTURES at the same index: MovePrev (10) gets "←", MoveNext "→", MoveParent "↓↑",
			// up to SelectAll with "↑↓". Both hold 13 entries, so an enum member added without
			// extending GESTURES makes GESTURES[index] throw IndexOutOfRangeException.
			GestureCommandType[] commands = (GestureCommandType[])System.Enum.GetValues(typeof(GestureCommandType));

			int index = 0;
			foreach(GestureCommandType commandType in commands)
			{
				DataRow row = this._dataSet.Tables[0].NewRow();
				row[GESTURE] = GESTURES[index];
				row[COMMAND_TYPE] = commandType;
				this._dataSet.Tables[0].Rows.Add(row);
				index++;
			}

			this._gestureMap = GetGestures();
		}
		#endregion

		#region その他メソッド
		/// <summary>
		/// ジェスチャーを取得開始します。
		/// </summary>
		public void StartGesture()
		{
			this._gesture.StartGesture();
			this._isWorking = true;
			this._isCancel = false;
		}

		/// <summary>
		/// ジェスチャーを取得終了します。
		/// </summary>
		/// <returns>True:コマンドを実行した/False:該当するジェスチャーが無い</returns>
		/// <remarks>ジェスチャー情報が無い場合はFalseを返却します。</remarks>
		public bool FinishGesture()
		{
			IList gestureList = this._gesture.FinishGesture();

			// The working flag is cleared whether or not a command matches.
			this._isWorking = false;

			if (gestureList != null && gestureList.Count > 0)
			{
				string gestureString = MouseGestureUtility.ConvertGestureString(gestureList);
				if (this._gestureMap.Contains(gestureString))
				{
					this.ExecuteCommand((GestureCommandType)this._gestureMap[gestureString]);
					return true;
				}
			}
			// An empty gesture, or a string missing from the map, returns false without running
			// anything.
			return false;
		}

		/// <summary>
		/// 認識したジェスチャーに対応するファイル操作などを実行します。
		/// </summary>
		/// <param name="commandType">実行するジェスチャーマップ中の値</param>
		private void ExecuteCommand(GestureCommandType commandType)
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			// The active MDI child is cast directly, so a different form type throws
			// InvalidCastException; with no active child lvf is null and the commands that use it
			// fail.
			ListViewForm lvf = (ListViewForm)mainForm.ActiveMdiChild;
			
			switch (commandType)
			{
					#region 画面操作系

				case GestureCommandType.MovePrev :	//[戻る]
					MainViewHelper.SetPrevHistory(lvf);
					break;

				case GestureCommandType.MoveNext :	//[進む]
					MainViewHelper.SetNextHistory(lvf);
					break;

				case GestureCommandType.MoveParent :	//[上の階層へ移動]
					MainViewHelper.SetParentDirectory(lvf);
					break;

				case GestureCommandType.Close :	//[クローズ]
					MainViewHelper.CloseActiveWindow();
					break;

				case GestureCommandType.Refresh :	//[リフレッシュ]
					lvf.RefreshView();
					break;
					#endregion

					#region ファイル操作系

				case GestureCommandType.CopyHere :	//[ここへ貼付]
					// Clipboard and window commands go through PerformClick on the main form's
					// menu items, so they run the same handlers as the menu.
					mainForm.mnEditPaste.PerformClick();
					break;

				case GestureCommandType.MoveHere :	//[ここへ移動]
					mainForm.mnEditMove.PerformClick();
					break;

				case GestureCommandType.AddFavorite :	//[お気に入りに追加]
					mainForm.mnFileAddFav.PerformClick();
					break;

				case GestureCommandType.OpenNewWindow :	//[新規ウィンドウを開く]
					mainForm.mnFileNewWin.PerformClick();
					break;

					#endregion

					#region 作成・編集系

				case GestureCommandType.CreateFolder :	//[フォルダ新規作成]
					lvf.CreateNewFolder();
					break;

				case GestureCommandType.BatchFolder :	//[連番フォルダ作成]
					lvf.ShowNewFolderEx();
					break;

				case GestureCommandType.BatchRename :	//[ファイル一括名前変更]
					lvf.ShowBatchRenameForm();
					break;

				case GestureCommandType.SelectAll :	//[全選択]
					ListViewHelper.SelectAll(lvf);
					break;
					#endregion
			}
		}

		/// <summary>
		/// ジェスチャー機能名を取得します。
		/// </summary>
		/// <param name="commandType">機能種別列挙型</param>
		/// <returns>表示名称</returns>
		public static string GetDisplayName(GestureCommandType commandType)
		{
			string result = string.Empty;
			switch (commandType)
			{
					#region 画面操作系
				case GestureCommandType.MovePrev :
					result = "戻る";
					break;

				case GestureCommandType.MoveNext :
					result = "進む";
					break;

				case GestureCommandType.MoveParent :
					result = "上の階層へ";
					break;

				case GestureCommandType.Close :
					result = "閉じる";
					break;

				case GestureCommandType.Refresh :
					result = "最新の情報に更新";
					break;
					#endregion

					#region ファイル操作系

				case GestureCommandType.CopyHere :
					result = "ここにコピー";
					break;

				case GestureCommandType.MoveHere :
					result = "ここに移動";
					break;

				case GestureCommandType.AddFavorite :
					result = "お気に入りに追加";
					break;

				case GestureCommandType.OpenNewWindow :
					result = "新しいタブの作成";
					break;

					#endregion

					#region 作成・編集系

				case GestureCommandType.CreateFolder :
					result = "フォルダの作成";
					break;

				case GestureCommandType.BatchFolder :
					result = "連番フォルダの作成";
					break;

				case GestureCommandType.BatchRename :
					result = "一括リネーム";
					break;

				case GestureCommandType.SelectAll :
					result = "すべて選択";
					break;
					#endregion
			}
			// Command values without a case return an empty string.
			return result;
		}
		#endregion
	}
}
