/*
 * Represents a serializable line screen item whose X and Y come from the start point and whose W
 * and H are the offsets from start to end point.
 */
using System;
using System.Drawing;

namespace GTOMP
{
    [Serializable]
    class LineItem : ScreenItemClass
    {
        public bool FullScreen = false;
        public LineItem()
        {
            itemType = typeOfItems.Line;
            fullScreen = false;
        }
        //start point have to be upper left of Box
        public LineItem(Point start, Point end)
        {
            X = start.X; Y = start.Y;
            W = end.X - start.X; H = end.Y - start.Y;
            itemType = typeOfItems.Line;
            fullScreen = false;
        }
    }
}
