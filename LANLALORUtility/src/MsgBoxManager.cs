/*
 * Thin wrappers over MessageBox.Show that fix the buttons and icon for each kind of message. Each
 * takes the caption first and the text second, the reverse of MessageBox.Show. Each returns the
 * button the user chose, and SoundBeep forwards to the MessageBeep import in Win32.
 */
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 種類ごとに決まったボタンとアイコンでメッセージボックスを表示します。
	/// </summary>
	public class MsgBoxManager
	{
		private MsgBoxManager()
		{
		}

		public static DialogResult ShowError(string caption, string text)
		{
			// OK-only boxes such as this one return OK once closed.
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult ShowInformation(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowWarning(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static DialogResult ShowQuestion(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// 「いいえ」を既定のボタンにして問い合わせます。
		/// </summary>
		public static DialogResult ShowQuestionDefaultNo(string caption, string text)
		{
			// Button2 of YesNo is No, so pressing Enter without choosing answers No.
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}

		public static DialogResult ShowQuestionAllowCancel(string caption, string text)
		{
			// Callers must handle three results: Yes, No and Cancel.
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		/// <summary>
		/// 種類に応じたシステムの音を鳴らします。
		/// </summary>
		public static void SoundBeep(MessageBeepType type)
		{
			Win32.MessageBeep(type);
		}
	}
}
