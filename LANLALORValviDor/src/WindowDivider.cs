/*
 * Process-wide singleton that lays out the main form's MDI list forms as tabs, as free windows, or
 * as two panes split up-down or left-right. Assigning DivideState clears the pane map and re-lays
 * every child for the new state. The Notify methods are called when a form is closed, added,
 * switched to or resized, and they keep the two-pane layout consistent. _formLocationMap records
 * which pane each form sits in, and the resize and tab-switch paths depend on it. In two-pane
 * mode, the activation handlers darken the list of an inactive form and record the last
 * deactivated form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using LANLALOR.Utility;

namespace LANLALOR.ValviDor
{
	/// <summary>
	/// ウィンドウを上下左右分割に表示するかどうかを制御します。
	/// </summary>
	public class WindowDivider
	{
		//========================================================================
		// Member Variable
		//========================================================================

		/// <summary>ウィンドウ分割状態を表します。</summary>
		private WindowDivideStateEnum _state = WindowDivideStateEnum.Tab;
		/// <summary>フォームが現在表示している位置を保持します。</summary>
		private Hashtable _formLocationMap = new Hashtable();
		
		/// <summary>このクラスの唯一のインスタンス。</summary>
		private static WindowDivider _instance = new WindowDivider();

		/// <summary>ウィンドウ分割で非アクティブになるフォーム。</summary>
		private ValviDor.ListViewForm _deactiveForm = null;

		//========================================================================
		// Contructor
		//========================================================================
		/// <summary>
		/// 新規インスタンスを初期化します。
		/// </summary>
		private WindowDivider()
		{
		}

		//========================================================================
		// Static Method
		//========================================================================

		/// <summary>
		/// インスタンスを取得します。
		/// </summary>
		/// <returns></returns>
		public static WindowDivider GetInstance()
		{
			return _instance;
		}

		//========================================================================
		// Property
		//========================================================================

		/// <summary>
		///  ウィンドウ分割状態を取得、設定します。
		/// </summary>
		public WindowDivideStateEnum DivideState
		{
			get { return this._state; }
			set 
			{
				// Every assignment, even of the same value, clears the map and reapplies the
				// layout; NotifyAddEvent and NotifyTabChangeEvent rely on this to force a full
				// re-layout. Any state other than Tab or Windows takes the two-pane path.
				this._state = value;

				this._formLocationMap.Clear();

				if (this._state == WindowDivideStateEnum.Tab)
				{
					this.ChangeTabStyle();
				}
				else if (this._state == WindowDivideStateEnum.Windows)
				{
					this.ChangeWindowsStyle();
				}
				else
				{
					this.Change2DivideStyle();
				}
			}
		}

		/// <summary>
		///  ２分割表示状態かどうかを取得します。
		/// </summary>
		public bool IsTwoDivide
		{
			get
			{
				// Only UpDown and LeftRight count as two-pane; Tab and Windows do not.
				if (this._state == WindowDivideStateEnum.UpDown ||
					this._state == WindowDivideStateEnum.LeftRight)
				{
					return true;
				}
				return false;
			}
		}

		//========================================================================
		// Public Method
		//========================================================================

		/// <summary>
		/// 引数のフォームがDeactiveFormかを返却します。
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		public bool IsDeactiveForm(ListViewForm form)
		{
			// Reference comparison against the form recorded by OnDeactivate or cleared by
			// NotifyCloseEvent.
			return form == this._deactiveForm;
		}

		/// <summary>
		/// チャイルドウィンドウをタブ表示の状態に変更します。
		/// </summary>
		public void ChangeTabStyle()
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			Setting setting = FileController.GetInstance().Setting;

			// With no children nothing changes, not even MaximizedChildren.
			if (mainForm.MdiChildren.Length > 0)
			{
				ListViewForm form;
				foreach (Form child in mainForm.MdiChildren)
				{
					form = (ListViewForm)child;
					// ResizeLock stays true while border, state and dock change, and is released
					// after the refresh.
					form.ResizeLock = true;
					form.FormBorderStyle = FormBorderStyle.None;
					form.WindowState = FormWindowState.Normal;
					form.Dock = DockStyle.Fill;
					form.listView.BackColor = setting.ListViewBackColor;
					form.Refresh();
					form.ResizeLock = false;
				}

				mainForm.MaximizedChildren = true;
			}
		}

		/// <summary>
		/// チャイルドウィンドウを複数ウィンドウ表示の状態に変更します。
		/// </summary>
		public void ChangeWindowsStyle()
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			Setting setting = FileController.GetInstance().Setting;

			if (mainForm.MdiChildren.Length > 0)
			{
				ListViewForm form;
				foreach (Form child in mainForm.MdiChildren)
				{
					form = (ListViewForm)child;
					form.ResizeLock = true;

					form.Dock = DockStyle.None;
					form.FormBorderStyle = FormBorderStyle.Sizable;
					form.listView.BackColor = setting.ListViewBackColor;
					form.ResizeLock = false;
				}
				mainForm.MaximizedChildren = false;
			}
		}

		/// <summary>
		/// チャイルドウィンドウを上下左右分割表示の状態に変更します。
		/// </summary>
		public void Change2DivideStyle()
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			Setting setting = FileController.GetInstance().Setting;

			// May be null; it is only compared, to choose each form's colour.
			ListViewForm activeMdiChild = (ListViewForm)mainForm.ActiveMdiChild;

			if (mainForm.MdiChildren.Length > 0)
			{
				ListViewForm form;
				int index = 0;
				// Forms are placed in tab order. The first tab goes to the upper or left pane;
				// every later tab goes to the second pane, so with three tabs two of them share
				// it.
				foreach (TabPage page in mainForm.tabCtrlWindows.TabPages)
				{
					form = (ListViewForm)page.Tag;

					form.ResizeLock = true;
					form.Dock = DockStyle.None;
					form.FormBorderStyle = FormBorderStyle.Fixed3D;

					form.Location = this.GetWindowLocation(index);
					form.Size = this.GetWindowSize();
					// Every form but the active one gets a list background darkened by 1 percent.
					form.listView.BackColor =
						(form == activeMdiChild ) ?
						setting.ListViewBackColor : ControlPaint.Dark(setting.ListViewBackColor, 0.01f);

					form.ResizeLock = false;

					// 表示位置情報を格納
					this._formLocationMap[form] = (index == 0 ? DivideLocationEnum.UpOrLeft : DivideLocationEnum.DownOrRight);
					index++;
				}
				mainForm.MaximizedChildren = false;
			}
		}

		/// <summary>
		/// ウィンドウを複数ウィンドウ表示にしている時にウィンドウが閉じられたタイミングで呼び出されます。
		/// ウィンドウ位置情報の再設定を行います。
		/// </summary>
		/// <param name="form"></param>
		public void NotifyCloseEvent(ListViewForm form)
		{
			// With exactly two children, the active child is moved to the first pane and the
			// deactivated form is forgotten.
			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				MainForm mainForm = FileController.GetInstance().MainForm;
				// 子フォームが２つ存在するので位置をセット
				if (mainForm.MdiChildren.Length == 2)
				{
					mainForm.ActiveMdiChild.Location = this.GetWindowLocation(0);
					this._deactiveForm = null;
					return;
				}

				Point pt = this.GetWindowLocation(0);
				ListViewForm thisForm;
				// Tabページを走査して削除後のMdiChildrenの位置をセット
				foreach (TabPage page in mainForm.tabCtrlWindows.TabPages)
				{
					// The recorded deactivated form is forgotten as soon as its tab is seen.
					thisForm = (ListViewForm)page.Tag;
				
					if (this._deactiveForm == thisForm)
					{
						this._deactiveForm = null;
					}

					// そのページが左であちらが右に見えている場合はそのまま移動
					if (pt == thisForm.Location)
					{
						return;
					}
				}
				// ページが右でそれにTabページが設定されていない場合はそのまま表示されちゃうので左にここで移動
				mainForm.ActiveMdiChild.Location = pt;
			}
		}

		/// <summary>
		/// ウィンドウを複数ウィンドウ表示にしている時にウィンドウが追加されたタイミングで呼び出されます。
		/// ウィンドウ位置情報の再設定を行います。
		/// </summary>
		/// <param name="form"></param>
		public void NotifyAddEvent(ListViewForm form)
		{
			// Activation handlers are attached on every add, whatever the state, so the colours
			// follow later switches into two-pane mode.
			form.Activated += new EventHandler(this.OnActivated);
			form.Deactivate += new EventHandler(this.OnDeactivate);

			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				MainForm mainForm = FileController.GetInstance().MainForm;

				// 子フォームが３つ以上存在する場合は表示できないのでサイズ変更を許可しない
				form.FormBorderStyle = FormBorderStyle.Fixed3D;

				//子フォーム数の確認
				if (mainForm.MdiChildren.Length <= 2)
				{
					// Two children or fewer: reassigning the current state re-lays them all.
					this.DivideState = this._state;
					return;
				}

				// A third or later form takes the active child's size and is recorded in the upper
				// or left pane.
				if (mainForm.ActiveMdiChild != null)
				{
					form.Size = mainForm.ActiveMdiChild.Size;
				}

				this._formLocationMap[form] = DivideLocationEnum.UpOrLeft;
			}
		}

		/// <summary>
		/// ウィンドウを複数ウィンドウ表示にしている時にウィンドウが切り替わったタイミングで呼び出されます。
		/// ウィンドウ位置情報の再設定を行います。
		/// </summary>
		/// <param name="form"></param>
		public void NotifyTabChangeEvent(ListViewForm form)
		{
			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				MainForm mainForm = FileController.GetInstance().MainForm;
				// A single child, or a form missing from the map, triggers a full re-layout
				// instead of a swap.
				if (mainForm.MdiChildren.Length == 1 || !this._formLocationMap.Contains(form))
				{
					this.DivideState = this._state;
					return;
				}
				// アクティベートされているフォームを取得
				ListViewForm aform = (ListViewForm)mainForm.ActiveMdiChild;

				// The selected form and the active form swap places and map entries. If form was
				// DownOrRight and aform was UpOrLeft, form ends UpOrLeft and aform ends
				// DownOrRight.
				Point oldALoc = form.Location;
				DivideLocationEnum prevParentLoc = (DivideLocationEnum)this._formLocationMap[form];
				DivideLocationEnum prevChildLoc = (DivideLocationEnum)this._formLocationMap[aform];

				form.Location = aform.Location;
				aform.SendToBack();

				aform.Location = oldALoc;
				form.Activate();

				this._formLocationMap[form] = prevChildLoc;
				this._formLocationMap[aform] = prevParentLoc;
			}
		}

		/// <summary>
		/// ウィンドウが複数ウィンドウ表示でリサイズされるタイミングで呼び出されます。
		/// ウィンドウ位置情報の再設定を行います。
		/// </summary>
		public void NotifyResizeEvent()
		{
			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				MainForm mainForm = FileController.GetInstance().MainForm;
				if (mainForm.MdiChildren.Length > 0)
				{
					ListViewForm form;
					DivideLocationEnum locEnum;
					foreach (TabPage page in mainForm.tabCtrlWindows.TabPages)
					{
						form = (ListViewForm)page.Tag;

						form.ResizeLock = true;
						form.Size = this.GetWindowSize();

						// Every tab's form must have a map entry, because unboxing a missing entry
						// to the enum throws.
						locEnum = (DivideLocationEnum)this._formLocationMap[form];
						if (locEnum == DivideLocationEnum.UpOrLeft)
						{
							form.Location = this.GetWindowLocation(0);
						}
						else
						{
							form.Location = this.GetWindowLocation(1);
						}

						form.ResizeLock = false;
					}

					mainForm.MaximizedChildren = false;
				}
			}
		}

		//========================================================================
		// Private Method
		//========================================================================

		/// <summary>
		/// Divide状態の時に設定するウィンドウサイズを取得します
		/// </summary>
		/// <returns></returns>
		private Size GetWindowSize()
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			Size cs;
			// ぴったりサイズいっぱいにできないので見切れないようにスクロールバー分小さめに隙間を作る
			int xdis = (SystemInformation.VerticalScrollBarWidth / 2);
			int ydis = (SystemInformation.HorizontalScrollBarHeight / 2);

			if (this._state == WindowDivideStateEnum.UpDown)
			{
				cs = new Size(mainForm.MdiClient.Width - xdis,
					(mainForm.MdiClient.Height / 2) - (ydis / 2));
			}
			else
			{
				cs = new Size((mainForm.MdiClient.Width / 2) - (xdis / 2),
					mainForm.MdiClient.Height - ydis);
			}

			return cs;
		}

		/// <summary>
		/// Divide状態の時に設定するウィンドウ位置を取得します
		/// </summary>
		/// <returns></returns>
		private Point GetWindowLocation(int index)
		{
			MainForm mainForm = FileController.GetInstance().MainForm;
			Point p;
			// Index 0 is always the origin. Any other index gives the second pane one pixel before
			// the midpoint, for example y 399 for a client height of 800 in UpDown.
			if (index == 0)
			{
				p = new Point(0, 0);
			}
			else if (this._state == WindowDivideStateEnum.UpDown)
			{
				p = new Point(0, (mainForm.MdiClient.Height / 2) - 1);
			}
			else
			{
				p = new Point((mainForm.MdiClient.Width / 2) - 1, 0);
			}

			return p;
		}


		/// <summary>
		/// Activateになるタイミングで呼び出されます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActivated(object sender, EventArgs e)
		{
			// Restores the normal list colour, but only in two-pane mode.
			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				Setting setting = FileController.GetInstance().Setting;
				ListViewForm form = (ListViewForm)sender;
				form.listView.BackColor = setting.ListViewBackColor;
			}
		}

		/// <summary>
		/// Deactivateのタイミングで呼び出されます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDeactivate(object sender, EventArgs e)
		{
			// Darkens the list and remembers the form; IsDeactiveForm compares against it.
			if (this._state == WindowDivideStateEnum.UpDown ||
				this._state == WindowDivideStateEnum.LeftRight)
			{
				Setting setting = FileController.GetInstance().Setting;
				ListViewForm form = (ListViewForm)sender;
				form.listView.BackColor = ControlPaint.Dark(setting.ListViewBackColor, 0.01f);
				this._deactiveForm = form;
			}
		}
	}
}
