using System;
using System.Runtime.InteropServices;

namespace TALRETRA.Utilities
{
    /// <summary>
    /// Win32 POINT, as laid out inside WINDOWPLACEMENT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Point
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// Win32 RECT, as laid out inside WINDOWPLACEMENT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
