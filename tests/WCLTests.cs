/*
 * xUnit tests drive the WCL controls through their public members and through protected mouse and
 * draw handlers. They cover tab placement, tab hit testing, close buttons, drag reordering, label
 * editing in the colour list box, owner drawing of the flat combo box and colour selection in
 * ColorComboBox. Tests that need real tab rectangles or focus changes host the control in a shown
 * form; the others use bare controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANLALOR.LanlalorMediaSkinEditor;
using LANLALOR.WCL;
using Xunit;

namespace LANLALOR.Tests
{
	public class WCLTests
	{
		/// <summary>Tab control whose mouse handling a test can drive.</summary>
		private class ClickableTabControl : LanlalorTabControl
		{
			/// <summary>
			/// Down then up at one point with no move between, so the control sees a click rather
			/// than a drag.
			/// </summary>
			public void ClickAt(Point pt)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
			}

			/// <summary>
			/// The one move, with the button held and a click count of zero, is the only movement
			/// the control sees between press and release.
			/// </summary>
			public void Drag(Point from, Point to)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
				OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
			}
		}

		/// <summary>Owner-drawn flat combo box whose item drawing a test can call.</summary>
		private class DrawnComboBox : LanlalorFlatComboBox
		{
			public void Draw(Graphics g, int index)
			{
				// The rectangle matches the 60x16 bitmap the test draws into, and the Selected
				// state makes the item use selection colours.
				OnDrawItem(new DrawItemEventArgs(g, Font, new Rectangle(0, 0, 60, 16), index, DrawItemState.Selected));
			}
		}

		private static Point Middle(Rectangle rect)
		{
			// Integer halving: a 100x22 rectangle at the origin gives (50, 11).
			return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
		}

		private static Form Show(params Control[] controls)
		{
			// The caller owns the form and disposes it with using.
			Form form = new Form();
			form.Size = new Size(500, 300);
			form.Controls.AddRange(controls);
			form.Show();
			// Pumps pending messages so handles, layout and tab rectangles exist before the test
			// asserts on them.
			Application.DoEvents();
			return form;
		}

		private static LanlalorTabControl NewTabs(LanlalorTabControl tabs, params string[] names)
		{
			tabs.Bounds = new Rectangle(0, 0, 480, 200);
			// Fixed size mode with 100x22 items keeps tab rectangles predictable; the given
			// instance is returned, so a subclass can be cast back.
			tabs.SizeMode = TabSizeMode.Fixed;
			tabs.ItemSize = new Size(100, 22);
			foreach(string name in names)
			{
				tabs.TabPages.Add(new TabPage(name));
			}
			return tabs;
		}

		[Fact]
		public void AddTabPagePlacesThePageAsTabAddTypeSays()
		{
			// With A, B, C and B active at index 1: Left gives 0, Right gives 3, BeforeActive
			// gives 1 and AfterActive gives 2. Each case builds a fresh control so earlier
			// insertions do not shift indexes.
			foreach(var expected in new[] { (TabAddType.Left, 0), (TabAddType.Right, 3), (TabAddType.BeforeActive, 1), (TabAddType.AfterActive, 2) })
			{
				LanlalorTabControl tabs = NewTabs(new LanlalorTabControl(), "A", "B", "C");
				tabs.SelectedIndex = 1;
				TabPage page = new TabPage("new");
				tabs.AddTabPage(page, expected.Item1);
				Assert.Equal(expected.Item2, tabs.TabPages.IndexOf(page));
				Assert.Equal(4, tabs.TabPages.Count);
			}
		}

		[Fact]
		public void GetTabPageByTabFindsTheTabUnderThePoint()
		{
			LanlalorTabControl tabs = NewTabs(new LanlalorTabControl(), "A", "B", "C");
			using(Form form = Show(tabs))
			{
				Rectangle rect = tabs.GetTabRect(1);
				Assert.Same(tabs.TabPages[1], tabs.GetTabPageByTab(Middle(rect)));
				// This point lies below the 22-pixel tab strip, inside the page area, so no tab is
				// hit.
				Assert.Null(tabs.GetTabPageByTab(new Point(240, 150)));
			}
		}

		[Fact]
		public void ClickOnATabsCloseButtonRaisesOnCloseWithThatPage()
		{
			ClickableTabControl tabs = (ClickableTabControl)NewTabs(new ClickableTabControl(), "A", "B", "C");
			tabs.EnabledTabCloseButton = true;
			object closed = null;
			// The sender is the page being closed, not the tab control.
			tabs.OnClose += delegate(object sender, EventArgs e) { closed = sender; };
			using(Form form = Show(tabs))
			{
				Rectangle rect = tabs.GetTabRect(1);
				// Ten pixels in from the tab's left edge is outside the close button; nine pixels
				// in from the right edge is on it.
				tabs.ClickAt(new Point(rect.Left + 10, rect.Top + rect.Height / 2));
				Assert.Null(closed);

				tabs.SelectedIndex = 0;
				tabs.ClickAt(new Point(rect.Right - 9, rect.Top + rect.Height / 2));
				Assert.Same(tabs.TabPages[1], closed);
				// The press on the close button does not select the tab.
				Assert.Equal(0, tabs.SelectedIndex);
			}
		}

		[Fact]
		public void DraggingATabMovesItOnlyWhenTabExchangeIsOn()
		{
			ClickableTabControl tabs = (ClickableTabControl)NewTabs(new ClickableTabControl(), "A", "B", "C");
			using(Form form = Show(tabs))
			{
				// CanTabExchange is off by default here, so the drag leaves the order unchanged.
				tabs.Drag(Middle(tabs.GetTabRect(0)), Middle(tabs.GetTabRect(2)));
				Assert.Equal("A B C", String.Join(" ", tabs.TabPages.Cast<TabPage>().Select(p => p.Text)));

				tabs.CanTabExchange = true;
				tabs.Drag(Middle(tabs.GetTabRect(0)), Middle(tabs.GetTabRect(2)));
				// Dropping A on C's tab moves A to the end, and the dragged page becomes selected.
				Assert.Equal("B C A", String.Join(" ", tabs.TabPages.Cast<TabPage>().Select(p => p.Text)));
				Assert.Equal("A", tabs.SelectedTab.Text);
			}
		}

		[Fact]
		public void LabelEditPutsTheEditedTextIntoTheItem()
		{
			LanlalorColorListBox list = new LanlalorColorListBox();
			list.Bounds = new Rectangle(0, 0, 300, 100);
			list.LabelEdit = true;
			list.Items.AddRange(new object[] { "/tmp/a", "/tmp/b" });
			Button other = new Button();
			other.Location = new Point(0, 120);
			using(Form form = Show(list, other))
			{
				list.SelectedIndex = 1;
				list.StartLabelEdit();
				// Starting the edit adds one TextBox child, filled with the selected item's text.
				TextBox editor = list.Controls.OfType<TextBox>().Single();
				Assert.Equal("/tmp/b", editor.Text);
				editor.Text = "/tmp/renamed";
				// The button exists only to take focus; losing focus commits the edit and removes
				// the editor once messages are pumped.
				other.Focus();
				Application.DoEvents();

				Assert.Equal(new object[] { "/tmp/a", "/tmp/renamed" }, list.Items.Cast<object>().ToArray());
				Assert.Empty(list.Controls.OfType<TextBox>());
			}
		}

		[Fact]
		public void OwnerDrawnFlatComboBoxDrawsItsItemsInTheSelectionColors()
		{
			// As the main window's filter type box: owner-drawn, 正 and 負.
			DrawnComboBox box = new DrawnComboBox();
			box.DrawMode = DrawMode.OwnerDrawFixed;
			box.Items.AddRange(new object[] { "正", "負" });
			using(Bitmap bitmap = new Bitmap(60, 16))
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				// Magenta marks pixels the drawing leaves untouched.
				g.Clear(Color.Magenta);
				box.Draw(g, 1);
				// Walks all 960 pixels, with index i mapped to x = i % 60 and y = i / 60, and
				// keeps the distinct ARGB values.
				int[] colors = Enumerable.Range(0, 60 * 16).Select(i => bitmap.GetPixel(i % 60, i / 60).ToArgb()).Distinct().ToArray();
				Assert.Contains(SystemColors.Highlight.ToArgb(), colors);
				// The text's strokes in the light highlight text colour (smoothed at their edges).
				Assert.Contains(colors, c => Color.FromArgb(c).GetBrightness() > 0.9f);
			}
		}

		[Fact]
		public void ColorComboBoxGivesBackTheSelectedColor()
		{
			ColorComboBox box = new ColorComboBox();
			// The starting item count lets the test detect whether a colour was added.
			int count = box.Items.Count;

			box.SelectedColor = Color.HotPink;
			Assert.Equal(Color.HotPink, box.SelectedColor);

			// The same colour without its name selects the named item.
			box.SelectedColor = Color.FromArgb(Color.HotPink.ToArgb());
			Assert.Equal(Color.HotPink, box.SelectedColor);
			Assert.Equal(count, box.Items.Count);

			// A colour that is not listed is added and selected.
			box.SelectedColor = Color.FromArgb(1, 2, 3);
			// ARGB values are compared because the returned colour may differ from the one built
			// here in everything but its value.
			Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), box.SelectedColor.ToArgb());
			Assert.Equal(count + 1, box.Items.Count);
		}
	}
}
