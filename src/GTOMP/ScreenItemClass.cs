using System;

namespace GTOMP
{
    /// <summary>
    /// The kinds of item that can stand on a screen layout.
    /// </summary>
    public enum typeOfItems
    {
        ImageBox,
        Line,
    }

    /// <summary>
    /// The common part of a screen layout item: its position, its size and its kind.
    /// </summary>
    [Serializable]
    class ScreenItemClass
    {
        public int X;
        public int Y;
        public int W;
        public int H;
        public typeOfItems itemType;
        public bool fullScreen;
    }
}
