using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace TALRETRA.Utilities
{
	/// <summary>
	/// Win32 calls on windows: style, flashing, activation and placement.
	/// </summary>
	public static class NativeMethods
	{
		private const int GWL_STYLE = -16;
		private const int WS_MINIMIZEBOX = 0x20000;
		private const uint FLASHW_STOP = 0;
		private const uint FLASHW_ALL = 3;
		private const uint FLASHW_TIMER = 4;
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_RESTORE = 9;

		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

		/// <summary>
		/// Removes the minimize button; the window's handle must exist (from SourceInitialized on).
		/// </summary>
		public static void DisableMinimize(Window window)
		{
			IntPtr hWnd = new WindowInteropHelper(window).Handle;
			SetWindowLong(hWnd, GWL_STYLE, GetWindowLong(hWnd, GWL_STYLE) & ~WS_MINIMIZEBOX);
		}

		/// <summary>
		/// Flashes caption and taskbar button count times (uint.MaxValue: until stopped).
		/// </summary>
		public static bool FlashWindow(Window window, uint count)
		{
			return Flash(window, FLASHW_ALL | FLASHW_TIMER, count);
		}

		public static bool StopFlashingWindow(Window window)
		{
			return Flash(window, FLASHW_STOP, 0);
		}

		private static bool Flash(Window window, uint flags, uint count)
		{
			FLASHWINFO info = new FLASHWINFO();
			info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
			info.hwnd = new WindowInteropHelper(window).Handle;
			info.dwFlags = flags;
			info.uCount = count;
			return FlashWindowEx(ref info);
		}

		/// <summary>
		/// Brings a window to the front, restoring it first when minimized; a zero handle does nothing.
		/// </summary>
		public static void AppActivate(IntPtr hWnd)
		{
			if (hWnd == IntPtr.Zero) return;
			if (IsIconic(hWnd)) ShowWindow(hWnd, SW_RESTORE);
			SetForegroundWindow(hWnd);
		}

		public static WINDOWPLACEMENT GetPlacement(this IntPtr hWnd)
		{
			WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
			placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
			GetWindowPlacement(hWnd, ref placement);
			return placement;
		}

		/// <summary>
		/// Restores a placement read by GetPlacement; a minimized one comes back normal, and the
		/// empty default placement (never saved) is skipped.
		/// </summary>
		public static void SetPlacement(this IntPtr hWnd, WINDOWPLACEMENT placement)
		{
			if (placement.length == 0) return;
			placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
			placement.flags = 0;
			if (placement.showCmd == SW_SHOWMINIMIZED) placement.showCmd = SW_SHOWNORMAL;
			SetWindowPlacement(hWnd, ref placement);
		}
	}
}
