/*
 * Wraps a WinForms ListViewItem whose sub-item texts form fixed columns: name, size, type and
 * date, plus further slots. The constructors fill these texts up front with image index -1. Each
 * property reads or writes one column, chosen by a position constant.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace LANLALOR.ValviDor {
	public class BaseExplorerListViewItem : ListViewItem {

		public BaseExplorerListViewItem(string name, string typeName)
			: base(new string[] { name, string.Empty, typeName, string.Empty, string.Empty }, -1) { }
		public BaseExplorerListViewItem(string name, string typeName, DateTime date)
			: base(new string[] { name, string.Empty, typeName, date.ToShortDateString() + " " + date.ToLongTimeString() }, -1) {
		}

		/// <summary>
		/// Size is shown in whole kilobytes using integer division. For example, 1536 bytes gives
		/// "1 KB", 500 bytes gives "0 KB", and 2,097,152 bytes gives "2,048 KB" with the culture's
		/// group separator.
		/// </summary>
		public BaseExplorerListViewItem(string name, string typeName, Int64 fileSize, DateTime date)
			: base(new string[] { name, (fileSize / 1024).ToString("#,0") + " KB", typeName, date.ToShortDateString() + " " + date.ToLongTimeString() }, -1) {
		}

		/// <summary>
		/// Column positions shared by all the properties. They must match the order of the text
		/// arrays the constructors pass to the base class, or the properties would read the wrong
		/// column.
		/// </summary>
		private const int NameColumnIndex = 0;
		private const int SizeColumnIndex = 1;
		private const int TypeColumnIndex = 2;
		private const int DateColumnIndex = 3;
		private const int AttibuteColumnIndex = 4;
		private const int LoactionColumnIndex = 5;

		// 結構重要
		[Browsable(false)]
		public string SubItemSize {
			get { return base.SubItems[SizeColumnIndex].Text; }
			set { base.SubItems[SizeColumnIndex].Text = value; }
		}

		[Browsable(false)]
		public string SubItemName {
			get { return base.SubItems[NameColumnIndex].Text; }
			set { base.SubItems[NameColumnIndex].Text = value; }
		}
		[Browsable(false)]
		public string SubItemModifiedDate {
			get { return base.SubItems[DateColumnIndex].Text; }
			set { base.SubItems[DateColumnIndex].Text = value; }
		}
		[Browsable(false)]
		public string SubItemTypeName {
			get { return base.SubItems[TypeColumnIndex].Text; }
			set { base.SubItems[TypeColumnIndex].Text = value; }
		}
		[Browsable(false)]
		public string SubItemAttributes {
			get { return base.SubItems[AttibuteColumnIndex].Text; }
			set { base.SubItems[AttibuteColumnIndex].Text = value; }
		}
		[Browsable(false)]
		public string SubItemLocation {
			get { return base.SubItems[LoactionColumnIndex].Text; }
			set { base.SubItems[LoactionColumnIndex].Text = value; }
		}
	}
}
