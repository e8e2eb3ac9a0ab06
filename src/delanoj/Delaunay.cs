/*
 * Triangulates a list of points by inserting them one at a time into a large enclosing triangle.
 * For each new point, every triangle whose circumcircle holds the point strictly inside, as vKrogu
 * tests, is removed. The hole is refilled by joining the point to each edge that only one removed
 * triangle had. Once all points are in, triangles touching the three added vertices are dropped,
 * so the result indexes only the input points.
 */
using System;
using System.Collections.Generic;
using WindowsPhoneGame1.delanoj.Geometry;

namespace WindowsPhoneGame1.delanoj
{
    /// <summary>
    /// Delaunay triangulation (Bowyer-Watson): no point lies inside the circumcircle of a triangle.
    /// </summary>
    public static class Delaunay
    {
        /// <summary>
        /// The triangles' p1 to p3 index the given list.
        /// </summary>
        public static List<Triangle> Triangulate(List<Point> tocke)
        {
            int n = tocke.Count;
            List<Point> vse = new List<Point>(tocke);
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (Point p in tocke)
            {
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
            }
            // A triangle far around all the points starts the triangulation and is taken out at
            // the end.
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            // With points spanning 0 to 100 on both axes, d is 2001 and the added vertices sit
            // about 2000 units out from the centre (50, 50); the +1 keeps d positive when the span
            // is zero.
            double cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
            vse.Add(new Point(cx - d, cy - d));
            vse.Add(new Point(cx + d, cy - d));
            vse.Add(new Point(cx, cy + d));
            // The added vertices take indices n to n+2, after every input point, which is what the
            // final filter tests.
            List<Triangle> trikotniki = new List<Triangle> { new Triangle(n, n + 1, n + 2) };

            for (int i = 0; i < n; i++)
            {
                List<Triangle> slabi = trikotniki.FindAll(t => vKrogu(vse, t, vse[i]));
                List<int[]> robovi = new List<int[]>();
                foreach (Triangle t in slabi)
                {
                    foreach (int[] rob in new[] { new[] { t.p1, t.p2 }, new[] { t.p2, t.p3 }, new[] { t.p3, t.p1 } })
                    {
                        // An edge shared by two removed triangles is inside the hole.
                        int skupni = robovi.FindIndex(r => r[0] == rob[1] && r[1] == rob[0] || r[0] == rob[0] && r[1] == rob[1]);
                        if (skupni >= 0) robovi.RemoveAt(skupni);
                        else robovi.Add(rob);
                    }
                }
                trikotniki.RemoveAll(t => slabi.Contains(t));
                foreach (int[] rob in robovi) trikotniki.Add(new Triangle(rob[0], rob[1], i));
            }
            // With an empty list the loop never runs and this removes the starting triangle, so an
            // empty list comes back.
            trikotniki.RemoveAll(t => t.p1 >= n || t.p2 >= n || t.p3 >= n);
            return trikotniki;
        }
        static bool vKrogu(List<Point> vse, Triangle t, Point p)
        {
            Point a = vse[t.p1], b = vse[t.p2], c = vse[t.p3];
            double dd = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            // Three points on a line have no circumcircle, so such a triangle is never counted as
            // containing a point.
            if (dd == 0) return false;
            double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
            double ux = (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / dd;
            double uy = (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / dd;
            return (p.X - ux) * (p.X - ux) + (p.Y - uy) * (p.Y - uy) < (a.X - ux) * (a.X - ux) + (a.Y - uy) * (a.Y - uy);
        }
    }
}
