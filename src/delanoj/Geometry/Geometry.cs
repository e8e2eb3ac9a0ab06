/*
 * Geometry values: Point holds two doubles with exact two-dimensional equality, Point<T> adds an
 * attribute of any type, and Triangle stores three integers.
 */
using System;

namespace WindowsPhoneGame1.delanoj.Geometry
{
    public class Point
    {
        protected double _X;
        protected double _Y;

        public Point(double x, double y)
        {
            _X = x;
            _Y = y;
        }

        public double X
        {
            get { return _X; }
            set { _X = value; }
        }

        public double Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        public bool Equals2D(Point other)
        {
            // Compares with ==, so 0.1 + 0.2 and 0.3 count as different, and a null other throws.
            return (X == other.X && Y == other.Y);
        }
    }

    public class Point<T> : Point
    {
        private T _attr;

        public Point(double x, double y, T attribute) : base (x,y)
        {
            _attr = attribute;
        }

        /// <summary>
        /// Without an attribute, Attribute holds default(T), such as null for a class or 0 for int.
        /// </summary>
        public Point(double x, double y) : this(x, y, default(T))
        {
        }

        public T Attribute
        {
            get { return _attr; }
            set { _attr = value; }
        }
    }

    public struct Triangle
    {
        public int p1;
        public int p2;
        public int p3;

        public Triangle(int point1, int point2, int point3)
        {
            p1 = point1;
            p2 = point2;
            p3 = point3;
        }
    }
}
