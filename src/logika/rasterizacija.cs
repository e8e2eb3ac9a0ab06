using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace WindowsPhoneGame1.logika
{
    /// <summary>
    /// Antialiased lines between field centres (Xiaolin Wu).
    /// </summary>
    class rasterizacija
    {
        /// <summary>
        /// Returns two pixels a step, and in barve their colour: white scaled by the coverage. A
        /// steep line is walked with x and y swapped; zamenjaniXY is then set and the points come
        /// back swapped.
        /// </summary>
        public List<Point> crtaRasteriziraj(Point a, Point b, ref List<Color> barve, ref bool zamenjaniXY)
        {
            List<Point> tocke = new List<Point>();
            zamenjaniXY = Math.Abs(b.Y - a.Y) > Math.Abs(b.X - a.X);
            if (zamenjaniXY)
            {
                a = new Point(a.Y, a.X);
                b = new Point(b.Y, b.X);
            }
            if (a.X > b.X)
            {
                Point t = a;
                a = b;
                b = t;
            }
            int dx = b.X - a.X;
            double naklon = dx == 0 ? 0 : (double)(b.Y - a.Y) / dx;
            double y = a.Y;
            for (int x = a.X; x <= b.X; x++)
            {
                int spodnji = (int)Math.Floor(y);
                float pokritost = (float)(y - spodnji);
                tocke.Add(new Point(x, spodnji));
                barve.Add(Color.White * (1 - pokritost));
                tocke.Add(new Point(x, spodnji + 1));
                barve.Add(Color.White * pokritost);
                y += naklon;
            }
            return tocke;
        }
    }
}
