/*
 * Screen item for an image area, made either with default values or spanning two corner points.
 */
using System.Drawing;
using System;
namespace GTOMP 
{
    [Serializable()]
    class ImageBox:ScreenItemClass
    {
        public ImageBox()
        {
            itemType = typeOfItems.ImageBox;
            fullScreen = false;
        }
        public ImageBox(Point start,Point end)
        {
            X = start.X;
            Y = start.Y;
            // Width and height are end minus start, so they come out negative if end lies left of
            // or above start.
            W = (end.X - start.X);
            H = (end.Y - start.Y);
            itemType = typeOfItems.ImageBox;
            fullScreen = false;
        }
    }
}
