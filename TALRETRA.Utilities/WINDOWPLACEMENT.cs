/*
 * Serializable value type holding a length, flags, a show command, and minimized, maximized and
 * normal positions.
 */
using System;

namespace TALRETRA.Utilities
{
    [Serializable]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public Point minPosition;
	    public Point maxPosition;
	    public Rect normalPosition;
    }
}
