/*
 * Reads the start of a file as text and creates new folders and files in a given folder without
 * reusing a name that is already taken. Text reading loads at most the first 1 KB and decodes it
 * with the encoding that EncodingUtil detects from those bytes. The three create methods share one
 * naming scheme: try the plain name, then append " (2)", " (3)" and so on until LanlalorDirectory
 * reports the path as free. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

using LANLALOR.Utility;

namespace LANLALOR.FileMasterService
{
    #region FileContents
    /// <summary>
    /// ファイル内容のサービスクラス
    /// </summary>
    public class FileContentsService
    {
        /// <summary>
        /// 読み込みサイズ：1KBファイル
        /// </summary>
        private const int SIZE_1KB = 1 * 1024;

        /// <summary>
        /// 新しいフォルダの名称
        /// </summary>
        private const string NEWFOLDER_NAME = "新しいフォルダ";

        /// <summary>
        /// 新しいフォルダの名称フィルタ
        /// </summary>
        private const string NEWFOLDER_FILTER = "新しいフォルダ ({0})";

        public FileContentsService()
        {
        }

        /// <summary>
        /// 指定ファイルの読み取り可能テキストを取得する（先頭1KBのみ取得）
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>読み込んだテキスト</returns>
        public string GetFileText1Kb(string filePath)
        {
            // Declared outside the try so the finally block can close the stream if reading fails.
            FileStream fs = null;

            // A missing file yields an empty string instead of an exception.
            if (!LanlalorDirectory.ExistsFile(filePath))
            {
                return string.Empty;
            }

            try
            {
                // FileShare.ReadWrite allows the file to be read while another process has it open
                // for writing.
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // A 300-byte file reads 300 bytes and a 5000-byte file reads 1024, so the cast
                // only runs when Length is at most 1024.
                Int32 byteSize = (fs.Length > SIZE_1KB) ? SIZE_1KB : (Int32)fs.Length;
                Byte[] bytes = new byte[byteSize];

                // ファイルからの読み込み
                fs.Read(bytes, 0, byteSize);

                // ストリームクローズ
                fs.Close();
                // Clearing the reference stops the finally block from closing the stream a second
                // time.
                fs = null;

                // テキスト取得
                Encoding enc = EncodingUtil.GetCode(bytes);
                // When no encoding is detected, the system's default ANSI code page is used.
                if (enc == null)
                {
                    enc = System.Text.Encoding.Default;
                }

                return enc.GetString(bytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Only reached with an open stream when an exception occurred before the normal
                // close.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }

        /// <summary>
        /// 指定フォルダ内に新しいフォルダ名で指定フォルダを生成する
        /// </summary>
        /// <param name="parentDir">指定フォルダ</param>
        /// <returns>生成したフォルダパス</returns>
        public string CreateNewFolder(string parentDir)
        {
            string newPath = Path.Combine(parentDir, NEWFOLDER_NAME);
            if (!LanlalorDirectory.ExistsDir(newPath))
            {
                LanlalorDirectory.Create(newPath);
                return newPath;
            }

            // Numbering starts at 2, so the second new folder becomes "新しいフォルダ (2)". The loop has
            // no upper bound and ends only when a free name is found.
            int index = 2;
            while (true)
            {
                newPath = Path.Combine(parentDir, string.Format(NEWFOLDER_FILTER, index));
                if (!LanlalorDirectory.ExistsDir(newPath))
                {
                    LanlalorDirectory.Create(newPath);
                    return newPath;
                }
                index++;
            }
        }

        /// <summary>
        /// 指定フォルダに指定ファイル名文字列でファイルを生成する
        /// </summary>
        /// <param name="createDir">生成ファイルフォルダパス</param>
        /// <param name="baseName">ファイル名の基準文字列</param>
        /// <param name="ext">ファイル拡張子</param>
        /// <returns>生成したファイル情報</returns>
        public FileInfo CreateNewFile(string createDir, string baseName, string ext)
        {
            string newPath = Path.Combine(createDir, baseName + ext);
            if (!LanlalorDirectory.ExistsFile(newPath))
            {
                // CreateNew throws IOException if the file appears between the existence check and
                // this call. The stream is closed at once to leave an empty file.
                FileStream stream = new FileStream(newPath, FileMode.CreateNew);
                stream.Close();
                return new FileInfo(newPath);
            }

            int index = 2;
            while (true)
            {
                // ext is appended directly, so "memo" with ".txt" becomes "memo (2).txt".
                newPath = Path.Combine(createDir, baseName + " (" + index + ")" + ext);
                if (!LanlalorDirectory.ExistsFile(newPath))
                {
                    FileStream stream2 = new FileStream(newPath, FileMode.CreateNew);
                    stream2.Close();
                    return new FileInfo(newPath);
                }
                index++;
            }
        }

        /// <summary>
        /// 指定パスにあるファイルを指定フォルダに指定ファイル名文字列でファイルを生成する
        /// </summary>
        /// <param name="createDir">生成ファイルフォルダパス</param>
        /// <param name="baseName">ファイル名の基準文字列</param>
        /// <param name="ext">ファイル拡張子</param>
        /// <param name="templateFile">生成元テンプレートファイルパス</param>
        /// <returns>生成したファイル情報</returns>
        public FileInfo CreateNewFile(string createDir, string baseName, string ext, string templateFile)
        {
            // One FileInfo for the template is reused for every copy attempt.
            FileInfo info = new FileInfo(templateFile);

            string newPath = Path.Combine(createDir, baseName + ext);
            if (!LanlalorDirectory.ExistsFile(newPath))
            {
                // CopyTo does not overwrite and returns a FileInfo describing the new copy.
                return info.CopyTo(newPath);
            }

            int index = 2;
            while (true)
            {
                newPath = Path.Combine(createDir, baseName + " (" + index + ")" + ext);
                if (!LanlalorDirectory.ExistsFile(newPath))
                {
                    return info.CopyTo(newPath);
                }
                index++;
            }
        }
    }
    #endregion
}
