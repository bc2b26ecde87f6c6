using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANLALOR.ValviDor;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// The start as Driver.Main runs it: a folder on the command line opens in a tab that lists it; closing the
	/// main window saves the tab, and the next start without a folder restores it.
	/// </summary>
	public class ValviDorStartTests
	{
		[WindowFact]
		public void StartListsTheFolderInATabAndTheNextStartRestoresIt()
		{
			string folder = Path.Combine(TestUtil.NewDir(), "tabfolder");
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "a.txt"), "abc");
			string expected = "1 " + folder + " sub,a.txt:1 KB";

			string config;
			using (ValviDorSession session = new ValviDorSession(folder))
			{
				Assert.Equal(expected, session.Run("ValviDorStartTests.Tabs"));
				config = Path.Combine(session.DataDir, "ValviDor.config");
			}
			Assert.Contains(">" + folder + "|", File.ReadAllText(config));

			// A start with the folder again saves its one tab in place of the one saved before.
			using (ValviDorSession session = new ValviDorSession(false, folder))
			{
				Assert.Equal(expected, session.Run("ValviDorStartTests.Tabs"));
			}
			Assert.Equal(2, File.ReadAllText(config).Split(new string[] { ">" + folder + "|" }, System.StringSplitOptions.None).Length);

			using (ValviDorSession session = new ValviDorSession(false))
			{
				Assert.Equal(expected, session.Run("ValviDorStartTests.Tabs"));
			}
		}

		/// <summary>
		/// Step inside ValviDor: the number of tabs, the active tab's folder and its items (files with their size)
		/// once they are loaded.
		/// </summary>
		public static string Tabs(MainForm form, string[] args)
		{
			ListViewForm list = ValviDorSession.ActiveList(form);
			ValviDorSession.WaitFor(() => ValviDorSession.OnUI(form, () => list.listView.Items.Count == 2));
			return ValviDorSession.OnUI(form, () => form.tabCtrlWindows.TabPages.Count + " " + list.listView.SelectDirPath + " "
				+ string.Join(",", list.listView.Items.Cast<ExplorerListViewItem>().Select(i => i.Text + (i.ShellItemType == ShellItemType.File ? ":" + i.SubItems[1].Text : ""))));
		}
	}
}
