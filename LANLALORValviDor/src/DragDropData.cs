/*
 * Holds the state of one drag-and-drop: the source items, the destination item, the drop point and
 * the source tree node. ShowShellContextMenu replays a right-button drop on the destination
 * through the shell's IDropTarget. The Drop call at its end is where the shell's drop menu
 * appears. CreateParent first finds the folder above the first source item and the folder above
 * the destination item. Those two folders turn names into item IDs and supply the IDataObject and
 * the IDropTarget. SourceItems and DestItem must be set before the call. Clear resets every field
 * but the drop point.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LANLALOR.ExplorerControls;
using LANLALOR.Utility;
using System.Runtime.InteropServices;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ドラッグ＆ドロップ中のデータを管理します。
	/// </summary>
	public class DragDropData
	{
		/// <summary>
		/// These interface IDs are passed by ref to GetUIObjectOf to ask a shell folder for a data
		/// object or a drop target.
		/// </summary>
		private static Guid IID_DataObject = typeof(ExplorerControls.ShellDll.IDataObject).GUID;
		private static Guid IID_DropTarget = typeof(ExplorerControls.ShellDll.IDropTarget).GUID;

		/// <summary>
		/// Key-state flag for the right mouse button, as drop targets expect it.
		/// </summary>
		private const int MK_RBUTTON = 0x0002;

		/// <summary>
		/// _sourceParent and _destParent have no property; CreateParent fills them again on every
		/// ShowShellContextMenu call.
		/// </summary>
		private CShItem     _sourceParent   = null;	//ドロップ元の親
		private CShItem[]   _sourceItems    = null;	//ドロップ元のアイテム配列
		private CShItem     _destParent     = null; //ドロップ先の親
		private CShItem     _destItem       = null;	//ドロップ先のアイテム
		private Point       _dropPoint      = Point.Empty;
		private TreeNode    _sourceTn       = null;	//主にドロップ時に使う。ドロップ操作をできるか確認する時はnul

		/// <summary>
		/// ドロップ元のアイテム配列を取得、設定します。
		/// </summary>
		public CShItem[] SourceItems
		{
			get { return _sourceItems; }
			set { _sourceItems = value; }
		}

		/// <summary>
		/// ドロップ先のアイテムを取得、設定します。
		/// </summary>
		public CShItem DestItem
		{
			get { return _destItem; }
			set 
			{
				// Path is read before anything else, so assigning null throws; Clear therefore
				// nulls the field directly. A path equal to this fixed string is swapped for
				// CShItem.GetDeskTop().
				if (value.Path == "::{00021400-0000-0000-c000-000000000046}")
				{
					// デスクトップのパスはエクスプローラコントロールのパスとして認識できないパスなため置換
					_destItem = CShItem.GetDeskTop();
				}
				else
				{
					_destItem = value;
				}
			}
		}

		/// <summary>
		/// ドロップ点を取得、設定します。
		/// </summary>
		public Point DropPoint
		{
			get { return _dropPoint; }
			set { _dropPoint = value; }
		}

		/// <summary>
		/// ドロップ元のTreeNodeを取得、設定します。
		/// </summary>
		public TreeNode SourceTn
		{
			get { return _sourceTn; }
			set { _sourceTn = value; }
		}

		/// <summary>
		/// このインスタンスの状態をクリアします。
		/// </summary>
		public void Clear()
		{
			this._sourceParent = null;
			this._sourceItems = null;
			this._sourceTn = null;
			this._destParent = null;
			this._destItem = null;
		}

		/// <summary>
		/// シェルコンテキストメニューを表示します。
		/// </summary>
		public void ShowShellContextMenu(System.Windows.Forms.Control dropCtrl)
		{
			int index = 0;
			// One slot per source item. SourceItems must be non-null and non-empty, because
			// CreateParent reads its first element.
			IntPtr[] sourcePidls = new IntPtr[this._sourceItems.Length];
			int pchEaten = 0, pdwAttributes = 0;
			
			// 親の作成
			this.CreateParent();
			// Without the shell there is no folder object (CShItem gives none), so there is no drop menu to show.
			if (this._sourceParent.IShellFolder == null)
			{
				return;
			}
			
			// ドラッグ元のPIDLを作成
			foreach (CShItem child in this._sourceItems)
			{
				IntPtr childPidl = IntPtr.Zero;

				// デスクトップ基点からのパスを使用して作成				
				string childName = child.Path.EndsWith(":\\") ?
					child.Path : System.IO.Path.GetFileName(child.Path);
				// Names are parsed relative to the source parent. "C:\Work\a.txt" becomes "a.txt",
				// but a drive root such as "D:\" keeps its full path, since Path.GetFileName
				// returns an empty string for it.
				this._sourceParent.IShellFolder.ParseDisplayName(
					0, IntPtr.Zero, childName, 
					ref pchEaten, ref childPidl, ref pdwAttributes);
				// If any name fails to parse, the method returns and shows no menu.
				if (childPidl == IntPtr.Zero)
				{
					return;
				}

				// index counts the filled slots; later it is reused as the out argument of both
				// GetUIObjectOf calls.
				sourcePidls[index] = childPidl;
				index++;
			}

			// ドロップ元のIDataObjectを作成
			ExplorerControls.ShellDll.IUnknown childObject = null;
			// A single data object covers all the parsed source IDs; this is what the drop target
			// receives as the dragged data.
			this._sourceParent.IShellFolder.GetUIObjectOf(
				dropCtrl.Handle, sourcePidls.Length, sourcePidls, 
				ref IID_DataObject, out index, ref childObject);
			ExplorerControls.ShellDll.IDataObject sourceDataObject = 
				(ExplorerControls.ShellDll.IDataObject)childObject;

			// ドロップ先のPIDLを作成
			ExplorerControls.ShellDll.IUnknown parentObject = null;
			IntPtr parentPidl = IntPtr.Zero;
			// The destination is parsed by its display name, not its file name, unless it is a
			// drive root.
			string destPath = this._destItem.Path.EndsWith(":\\") ? 
				this._destItem.Path : this._destItem.DisplayName;

			// デスクトップ基点からのパスを使用して作成
			this._destParent.IShellFolder.ParseDisplayName(
				0, IntPtr.Zero, destPath, ref pchEaten, ref parentPidl, ref pdwAttributes);

			IntPtr[] destPidls = new IntPtr[] { parentPidl };

			this._destParent.IShellFolder.GetUIObjectOf(
				dropCtrl.Handle, 1, destPidls, ref IID_DropTarget, out index, ref parentObject);
			ExplorerControls.ShellDll.IDropTarget dropTarget =
				(ExplorerControls.ShellDll.IDropTarget)parentObject;

			Point pt = this._dropPoint;
			ExplorerControls.ShellDll.DROPEFFECTS effect =
				ExplorerControls.ShellDll.DROPEFFECTS.DROPEFFECT_COPY |
				ExplorerControls.ShellDll.DROPEFFECTS.DROPEFFECT_MOVE |
				ExplorerControls.ShellDll.DROPEFFECTS.DROPEFFECT_LINK |
				ExplorerControls.ShellDll.DROPEFFECTS.DROPEFFECT_SCROLL;

			ExplorerControls.ShellDll.DROPEFFECTS dragDropEffect =
				ExplorerControls.ShellDll.DROPEFFECTS.DROPEFFECT_MOVE;

			// The calls follow the IDropTarget order: DragEnter, then DragOver, then Drop. The
			// right-button key state makes the target treat this as a right-button drag, and Drop
			// is offered copy, move, link and scroll.
			dropTarget.DragEnter(sourceDataObject,
				MK_RBUTTON, pt.X, pt.Y, ref dragDropEffect);
			dropTarget.DragOver(MK_RBUTTON, pt.X, pt.Y, ref dragDropEffect);
			dropTarget.Drop(sourceDataObject, 0, pt.X, pt.Y, ref effect);	// コンテキストメニューを表示

			// Releasing the COM objects here frees them now instead of at garbage collection.
			if (sourceDataObject != null)
			{
				Marshal.ReleaseComObject(sourceDataObject);
			}
			if (dropTarget != null)
			{
				Marshal.ReleaseComObject(dropTarget);
			}
		}

		/// <summary>
		/// 親アイテムの作成
		/// </summary>
		private void CreateParent()
		{
			// ドラッグ元の親生成
			this._sourceParent = this._sourceItems[0].Parent;
			// A parentless disk item gets a fixed shell path as its parent; any other parentless
			// item gets its parent directory from FileUtility.GetParentDir. Only the first item
			// decides the folder that parses every source name.
			if (this._sourceParent == null)
			{
				if (this._sourceItems[0].IsDisk)
				{
					this._sourceParent = new CShItem("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
				}
				else
				{
					string path = FileUtility.GetParentDir(this._sourceItems[0].Path);
					this._sourceParent = new CShItem(path);
				}
			}

			// ドロップ先の親の生成
			this._destParent = this._destItem.Parent;
			// The destination parent is resolved the same way as the source parent.
			if (this._destParent == null)
			{
				if (this._destItem.IsDisk)
				{
					this._destParent = new CShItem("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
				}
				else
				{
					string path = FileUtility.GetParentDir(this._destItem.Path);
					this._destParent = new CShItem(path);
				}
			}
		}
	}
}
