/*
 * Adds or removes a context-menu verb under HKEY_CLASSES_ROOT that launches the running executable
 * with the clicked folder or directory path. The one static property reports registration by
 * looking for the verb key under Folder\shell. Assigning it writes or deletes the same verb under
 * both Folder\shell and Directory\shell. Because only the Folder branch is read, a verb present
 * under Directory alone reads as not registered, and assigning a value needs write access to the
 * classes root.
 */
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// フォルダの関連付けヘルパクラスです。
	/// </summary>
    public class AssociateHelper
    {
        /// <summary>
        /// レジストリコマンドキー
        /// </summary>
        private const string COMMAND_KEY = "OpenValviDor";

        /// <summary>
        /// 説明文
        /// </summary>
        private const string DESCRIPTION = "ValviDorで開く(&H)";

        /// <summary>
        /// フォルダを開くコマンドの登録または削除、あるいは登録状態取得
        /// </summary>
        public static bool IsRegistration
        {
            // Registered means only that the Folder verb key can be opened; the Directory branch
            // is not consulted.
            get
            {
                // サブキー取得
                RegistryKey key = Registry.ClassesRoot.OpenSubKey("Folder\\shell\\OpenValviDor");

                // サブキーが存在するならば
                return key != null;
            }

            set
            {
                if (value)
                {
                    // 登録
                    RegistryKey shellKey = Registry.ClassesRoot.OpenSubKey("Folder\\shell", true);
                    // The default value of a shell key names the default verb, so this makes the
                    // new verb the default action for folders.
                    shellKey.SetValue(string.Empty, COMMAND_KEY);

                    // 登録キーを作成する
                    RegistryKey fileMasterKey = shellKey.CreateSubKey(COMMAND_KEY);
                    // The verb key's default value is the menu caption; the ampersand marks H as
                    // its access key.
                    fileMasterKey.SetValue(string.Empty, DESCRIPTION);

                    // コマンドキーを作成する
                    RegistryKey commandKey = fileMasterKey.CreateSubKey("command");
                    commandKey.SetValue(string.Empty, "\"" + Application.ExecutablePath + "\" %I");

                    shellKey.Close();
                    commandKey.Close();
                    fileMasterKey.Close();

                    RegistryKey shellDirectoryKey = Registry.ClassesRoot.OpenSubKey("Directory\\shell", true);
                    shellDirectoryKey.SetValue(string.Empty, COMMAND_KEY);

                    // 登録キーを作成する
                    RegistryKey fileMasterDirectoryKey = shellDirectoryKey.CreateSubKey(COMMAND_KEY);
                    fileMasterDirectoryKey.SetValue(string.Empty, DESCRIPTION);

                    // コマンドキーを作成する
                    RegistryKey commandDirectoryKey = fileMasterDirectoryKey.CreateSubKey("command");
                    commandDirectoryKey.SetValue(string.Empty, "\"" + Application.ExecutablePath + "\" \"%1\"");

                    shellDirectoryKey.Close();
                    commandDirectoryKey.Close();
                    fileMasterDirectoryKey.Close();
                }
                else
                {
                    // 登録済みのコマンドを削除する
                    RegistryKey shellKey = Registry.ClassesRoot.OpenSubKey("Folder\\shell", true);
                    // Removal resets the default verb to an empty string for Folder and to "none"
                    // for Directory. DeleteSubKeyTree then drops the verb with its command subkey,
                    // so the verb is expected to exist when false is assigned.
                    shellKey.SetValue(string.Empty, string.Empty);
                    shellKey.DeleteSubKeyTree(COMMAND_KEY);
                    shellKey.Close();

                    RegistryKey shellDirectoryKey = Registry.ClassesRoot.OpenSubKey("Directory\\shell", true);
                    shellDirectoryKey.SetValue(string.Empty, "none");
                    shellDirectoryKey.DeleteSubKeyTree(COMMAND_KEY);
                    shellDirectoryKey.Close();
                }
            }
        }
    }
}
