using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace LANLALOR.Tests
{
	/// <summary>
	/// The X server's keyboard and mouse (XTEST): keys and drags reach ValviDor's windows as a user's do.
	/// </summary>
	internal static class X
	{
		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")]
		private static extern int XFlush(IntPtr display);
		[DllImport("libX11.so.6")]
		private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);
		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);

		private static readonly IntPtr _display = XOpenDisplay(IntPtr.Zero);
		private static readonly HashSet<int> _held = new HashSet<int>();

		public static void Hold(int keysym, bool down)
		{
			XTestFakeKeyEvent(_display, XKeysymToKeycode(_display, (IntPtr)keysym), down, IntPtr.Zero);
			XFlush(_display);
			Thread.Sleep(300);
			if (down)
			{
				_held.Add(keysym);
			}
			else
			{
				_held.Remove(keysym);
			}
		}

		/// <summary>
		/// Lets go the keys still held (by a step that failed before it let them go).
		/// </summary>
		public static void LetGo()
		{
			_held.ToList().ForEach(k => Hold(k, false));
		}

		public static void Press(params int[] keysyms)
		{
			Array.ForEach(keysyms, k => Hold(k, true));
			Array.ForEach(keysyms.Reverse().ToArray(), k => Hold(k, false));
		}

		/// <summary>
		/// Presses the mouse button on from, moves in steps to the point to gives, and releases it there.
		/// </summary>
		public static void Drag(Point from, Func<Point> to, uint button)
		{
			Move(from);
			XTestFakeButtonEvent(_display, button, true, IntPtr.Zero);
			Point end = to();
			for (int i = 1; i <= 10; i++)
			{
				Move(new Point(from.X + (end.X - from.X) * i / 10, from.Y + (end.Y - from.Y) * i / 10));
			}
			// The target may have moved meanwhile (a tab brought forward is drawn wider); the pointer rests there a moment.
			Move(to());
			Thread.Sleep(500);
			Move(to());
			XTestFakeButtonEvent(_display, button, false, IntPtr.Zero);
			XFlush(_display);
			Thread.Sleep(300);
		}

		/// <summary>
		/// Double-clicks the left mouse button at p.
		/// </summary>
		public static void DoubleClick(Point p)
		{
			Move(p);
			for (int i = 0; i < 2; i++)
			{
				XTestFakeButtonEvent(_display, 1, true, IntPtr.Zero);
				XTestFakeButtonEvent(_display, 1, false, IntPtr.Zero);
			}
			XFlush(_display);
			Thread.Sleep(300);
		}

		/// <summary>
		/// Moves the pointer to p.
		/// </summary>
		public static void Move(Point p)
		{
			XTestFakeMotionEvent(_display, -1, p.X, p.Y, IntPtr.Zero);
			XFlush(_display);
			Thread.Sleep(100);
		}
	}
}
