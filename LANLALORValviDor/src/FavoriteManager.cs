/*
 * Holds the single in-memory favorites tree and loads and saves it to ViewConst.FILE_FAVORITE with
 * LanlalorSerializer. Each Write first copies the current file over
 * ViewConst.FILE_BACKUP_FAVORITE, so the backup holds the state from before the latest save. When
 * Read throws, the user may choose to copy that backup over the main file and read again, and a
 * flag limits this to one attempt. The constructor calls Init, so TopFavorite starts as an empty
 * root named "Top" before any Read.
 */
using System.IO;
using System.Windows.Forms;
using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// FavoriteManager の概要の説明です。
	/// </summary>
	public class FavoriteManager
	{
		//メンバ変数　///////////////////////
		private Favorite _topFavorite;
		public Favorite TopFavorite
		{
			get { return _topFavorite;}
			set { _topFavorite = value;}
		}

		/// <summary>
		/// Set once a backup restore has been attempted and never cleared, so later failing reads
		/// in the same process do not ask again.
		/// </summary>
		private bool _isReadBackup = false;

		//コンストラクタ　///////////////////////
		private FavoriteManager()
		{
			Init();
		}
		private static FavoriteManager _instance = new FavoriteManager();

		//パブリックメソッド ///////////////////////
		public static FavoriteManager GetInstance()
		{
			return _instance;
		}
		public void Init()
		{
			this.TopFavorite = new Favorite("Top");
		}

		//設定情報のデシリアライズ
		public void Read()
		{
			try 
			{
				if (!LanlalorDirectory.ExistsFile(ViewConst.FILE_FAVORITE))
				{
					Init();
					return;
				}
				LanlalorSerializer binarySerialization = new LanlalorSerializer(typeof(Favorite));
				// A file that deserializes to something other than a Favorite yields null through
				// the as cast and falls back to an empty tree.
				this.TopFavorite = binarySerialization.Deserialize(ViewConst.FILE_FAVORITE) as Favorite;
				if (this.TopFavorite == null)
				{
					Init();
				}
			}
			catch
			{
				if (!_isReadBackup && LanlalorDirectory.ExistsFile(ViewConst.FILE_BACKUP_FAVORITE))
				{
					DialogResult dr = MsgBoxManager.ShowQuestion(Application.ProductName,
						"お気に入り設定ファイル読込時にエラーが発生しました。\n" +
						"前々回終了時の設定ファイルを読み込みますか？\n\n" +
						"※いいえを選択するとデフォルト設定で起動します。");
					// On No, or when there is no backup or it was already tried, TopFavorite keeps
					// whatever it held before this call.
					if (dr != DialogResult.Yes) return;

					_isReadBackup = true;
					ExchangeBackupConfig();
					// The recursion goes at most one level deep because _isReadBackup is now set,
					// so a second failure ends silently in the catch.
					Read();
				}
			}
		}

		//設定情報のシリアライズ
		public void Write(Favorite favorite)
		{
			// The backup copy and the save both swallow their errors, so the caller is never told
			// that a save failed.
			BackupConfig();
			try 
			{
				LanlalorSerializer binarySerialization = new LanlalorSerializer(typeof(Favorite));
				binarySerialization.Serialize(ViewConst.FILE_FAVORITE, favorite);
			}
			catch
			{
			}
		}

		//バックアップファイルを反映
		private void ExchangeBackupConfig()
		{
			if (LanlalorDirectory.ExistsFile(ViewConst.FILE_BACKUP_FAVORITE))
			{
				try
				{
					File.Copy(ViewConst.FILE_BACKUP_FAVORITE, ViewConst.FILE_FAVORITE, true);
				}
				catch
				{
				}
			}
		}

		//既存ファイルをバックアップ
		private void BackupConfig()
		{
			if (LanlalorDirectory.ExistsFile(ViewConst.FILE_FAVORITE))
			{
				try
				{
					File.Copy(ViewConst.FILE_FAVORITE, ViewConst.FILE_BACKUP_FAVORITE, true);
				}
				catch
				{
				}
			}
		}
	}
}
