/*
 * Closes the main form's tabbed ListViewForm windows: all of them, all but one, or those to the
 * left or right of a chosen tab. Each tab page carries its form in Tag. Every close removes the
 * page first, then sets IsClosing on the form and calls Close. IsTreeViewRefresh is true while
 * closing and false afterwards. The partial closes then call ChangeTabWindows and AdjustTabWidth
 * to refresh the tab strip.
 */
using System.Windows.Forms;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ListViewForm を閉じる機能を提供するクラスです。
	/// </summary>
	public class ListViewCloser
	{
		/// <summary>
		/// Private, so these static helpers are used without an instance.
		/// </summary>
		private ListViewCloser()
		{
		}

		//メインフォームを取得する
		private static MainForm MainForm
		{
			get
			{
				return FileController.GetInstance().MainForm;
			}
		}

		//全て閉じる
		public static void CloseAll()
		{
			MainForm.IsTreeViewRefresh = true;
			foreach (TabPage tp in MainForm.tabCtrlWindows.TabPages)
			{
				// Each tab page's Tag must hold a ListViewForm, or the cast throws
				// InvalidCastException.
				ListViewForm child = (ListViewForm)tp.Tag;
				MainForm.tabCtrlWindows.TabPages.Remove(tp);
				child.IsClosing = true;
				child.Close();
			}
			// After the tabs are closed, the tree's root node is expanded, any MDI children still
			// open are closed, and the tab panel is hidden.
			MainForm.TreeView.ExpandANode(MainForm.TreeView.RootItem);
			foreach(Form child in MainForm.MdiChildren)
			{
				child.Close();
			}
			MainForm.pnTabs.Visible = false;
			MainForm.IsTreeViewRefresh = false;
		}

		//指定した以外を全て閉じる
		public static void CloseAllButThis(TabPage targetTabPage)
		{
			MainForm.IsTreeViewRefresh = true;
			// A copy is walked: under Mono the pages collection shifts as pages are removed.
			foreach (TabPage tp in new System.Collections.ArrayList(MainForm.tabCtrlWindows.TabPages))
			{
				if (targetTabPage != tp)
				{
					ListViewForm child = (ListViewForm)tp.Tag;
					MainForm.tabCtrlWindows.TabPages.Remove(tp);
					child.IsClosing = true;
					child.Close();
				}
			}
			MainForm.IsTreeViewRefresh = false;
			MainForm.ChangeTabWindows();
			MainViewHelper.AdjustTabWidth();
		}

		//指定した左を全て閉じる
		public static void CloseLeft(TabPage targetTabPage)
		{
			MainForm.IsTreeViewRefresh = true;
			// Indexes are read while no page has been removed yet, so pages are collected in one
			// pass and closed in a second. For example, tabs A, B, C, D with target C at index 2
			// close A and B. A target not in the collection gives -1, so nothing closes.
			int targetIndex = MainForm.tabCtrlWindows.TabPages.IndexOf(targetTabPage);
			System.Collections.ArrayList closeTabPages = new System.Collections.ArrayList();
			foreach (TabPage tp in MainForm.tabCtrlWindows.TabPages)
			{
				int index = MainForm.tabCtrlWindows.TabPages.IndexOf(tp);
				if (targetIndex > index)
				{
					closeTabPages.Add(tp);
				}
			}
			foreach (TabPage tp in closeTabPages)
			{
				ListViewForm child = (ListViewForm)tp.Tag;
				MainForm.tabCtrlWindows.TabPages.Remove(tp);
				child.IsClosing = true;
				child.Close();
			}

			MainForm.IsTreeViewRefresh = false;
			MainForm.ChangeTabWindows();
			MainViewHelper.AdjustTabWidth();
		}

		//指定した右を全て閉じる
		public static void CloseRight(TabPage targetTabPage)
		{
			MainForm.IsTreeViewRefresh = true;
			// Uses the same two-pass scheme as CloseLeft. With A, B, C, D and target B at index 1,
			// C and D close. A target not found gives -1, so every page closes.
			int targetIndex = MainForm.tabCtrlWindows.TabPages.IndexOf(targetTabPage);
			System.Collections.ArrayList closeTabPages = new System.Collections.ArrayList();
			foreach (TabPage tp in MainForm.tabCtrlWindows.TabPages)
			{
				int index = MainForm.tabCtrlWindows.TabPages.IndexOf(tp);
				if (targetIndex < index)
				{
					closeTabPages.Add(tp);
				}
			}
			foreach (TabPage tp in closeTabPages)
			{
				ListViewForm child = (ListViewForm)tp.Tag;
				MainForm.tabCtrlWindows.TabPages.Remove(tp);
				child.IsClosing = true;
				child.Close();
			}

			MainForm.IsTreeViewRefresh = false;
			MainForm.ChangeTabWindows();
			MainViewHelper.AdjustTabWidth();
		}

	}
}
