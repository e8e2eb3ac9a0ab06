/*
 * Models a car sprite moving in a bounded play area. Callers set Gas and Brake and call
 * changeDirection; each drive call updates speed, moves position along the heading, pushes the car
 * back inside the bounds and raises itemHit when a corner enters the item rectangle. Headings are
 * degrees clockwise from straight up in screen coordinates, shared by calculatePoint, Draw and
 * changeDirection. Initialize must run before Draw or drive, since both read the texture size.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsPhoneGame1
{
    public class Auto
    {
        #region Variables
        /// <summary>
        /// Largest allowed Y of any corner; xBound is the largest X and minYBound the smallest Y,
        /// while the smallest X is fixed at 0 in checkPosition.
        /// </summary>
        private double yBound;
        private double xBound;
        private double minYBound;

        /// <summary>
        /// Heading in degrees, kept in [0, 360) by changeDirection; 0 moves up and 90 moves right.
        /// </summary>
        private double direction;

        /// <summary>
        /// Midpoint of the car's front edge; the body extends Height pixels backwards from here.
        /// </summary>
        private Vector2 position;
        private Texture2D playerTexture;

        /// <summary>
        /// Pixels moved per drive call, from -2 (reversing) to 15.
        /// </summary>
        private double speed;

        private bool gas, brake;
        #endregion

        #region Properties
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public double Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public Texture2D PlayerTexture
        {
            get { return playerTexture; }
            set { playerTexture = value; }
        }

        public int Width
        {
            get { return playerTexture.Width; }
        }

        public int Height
        {
            get { return playerTexture.Height; }
        }

        public double YBound
        {
            get { return yBound; }
        }

        public double XBound
        {
            get { return xBound; }
        }

        public bool Gas
        {
            set { gas = value; }
        }

        public bool Brake
        {
            set { brake = value; }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Raised once per corner inside the item rectangle, so one drive call can raise it up to
        /// four times.
        /// </summary>
        public event EventHandler itemHit;

        private void onItemHit()
        {
            if (itemHit != null)
            {
                itemHit(this, new EventArgs());
            }
        }
        #endregion

        public void Initialize(Texture2D texture, Vector2 position, double xBound, double yBound, double minYBound)
        {
            PlayerTexture = texture;
            this.position = position;
            this.speed = 0;
            this.direction = 0;
            this.xBound = xBound;
            this.yBound = yBound;
            this.minYBound = minYBound;
            gas = brake = false;
        }

        public void Update(GameTime gameTime)
        {

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Steps half the width to the car's left to reach the texture's top-left corner, which
            // is also the rotation origin. With direction 0, position (100, 200) and width 40 this
            // draws at (80, 200).
            Vector2 origen = calculatePoint(position, playerTexture.Width / 2, direction - 90);
            spriteBatch.Draw(playerTexture, origen, null, Color.White, (float)(direction * (Math.PI/180)), Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public void drive(Rectangle itemRectangle)
        {
            // Speed is updated before moving, so the pedal state applies on the same call; a
            // negative speed moves backwards.
            calculateSpeed();
            position = calculatePoint(position, speed, direction);

            checkPosition(itemRectangle);
        }

        public void changeDirection(double wijziging)
        {
            // A stopped car cannot turn; a reversing car turns with the same sign as one driving
            // forward.
            if (speed == 0)
            {
                return;
            }
            // From direction 10, an input of -100 becomes -23, giving -13 and then 347 after
            // wrapping.
            wijziging *= 0.23;
            direction += wijziging;

            if (direction < 0)
            {
                direction += 360;
            }

            direction %= 360;
        }

        #region Calculations
        private void checkPosition(Rectangle itemRectangle)
        {
            // Front corners lie half a width either side of position; each is moved Height pixels
            // opposite the heading to give the rear corners.
            List<Vector2> points = new List<Vector2>();
            Vector2 right = calculatePoint(position, playerTexture.Width / 2, direction - 90);
            points.Add(right);
            Vector2 left = calculatePoint(position, playerTexture.Width / 2, direction + 90);
            points.Add(left);
            Vector2 upRight = calculatePoint(right, playerTexture.Height, direction - 180);
            points.Add(upRight);
            Vector2 upLeft = calculatePoint(left, playerTexture.Height, direction - 180);
            points.Add(upLeft);

            // Extremes start at the bounds, so they only change for a corner outside them, and the
            // overshoot becomes the correction below.
            double xRechts = xBound;
            double xLinks = 0;
            double yUnder = yBound;
            double yHigher = minYBound;

            foreach (Vector2 point in points)
            {
                if(point.X < xLinks)
                {
                    xLinks = point.X;
                }
                else if(point.X > xRechts)
                {
                    xRechts = point.X;
                }

                if (point.Y < yHigher)
                {
                    yHigher = point.Y;
                }
                else if (point.Y > yUnder)
                {
                    yUnder = point.Y;
                }

                //item botsing detecteren
                if (point.X > itemRectangle.X && point.X < (itemRectangle.X + itemRectangle.Width) &&
                    point.Y > itemRectangle.Y && point.Y < (itemRectangle.Y + itemRectangle.Height))
                {
                    // The strict comparisons mean a corner exactly on the rectangle's edge is not
                    // a hit.
                    onItemHit();
                }
            }

            //x as check
            if (xLinks < 0)
            {
                // A leftmost corner at -12 moves the car 12 pixels right.
                position.X += (float)(Math.Abs(xLinks));
            }
            if (xRechts > xBound)
            {
                position.X -= (float)(xRechts - xBound);
            }

            //y as check
            if (yHigher < minYBound)
            {
                // Both branches add minYBound minus yHigher: with minYBound 50 and yHigher -10 the
                // else branch adds 50 + 10 = 60.
                if (yHigher >= 0)
                {
                    position.Y += (float)(Math.Abs(minYBound - yHigher));
                }
                else
                {
                    position.Y += (float)(Math.Abs(minYBound + Math.Abs(yHigher)));
                }
            }
            if (yUnder > yBound)
            {
                position.Y -= (float)(yUnder - yBound);
            }
        }

        /// <summary>
        /// The angle is wrapped by one turn only, which covers the direction ± 90 and - 180 offsets
        /// used here while direction stays in [0, 360).
        /// </summary>
        private Vector2 calculatePoint(Vector2 currentPoint, double distance, double angle)
        {
            if(angle < 0)
            {
                angle += 360;
            }
            else if(angle >= 360)
            {
                angle -= 360;
            }

            Vector2 point = new Vector2(currentPoint.X, currentPoint.Y);

            // The switch truncates, so an angle from 90 up to 91 moves exactly right.
            switch ((int)angle)
            {
                case 0:
                    point.Y -= (float)distance;
                    return point;
                case 90:
                    point.X += (float)distance;
                    return point;
                case 180:
                    point.Y += (float)distance;
                    return point;
                case 270:
                    point.X -= (float)distance;
                    return point;
                default:
                    // hoek is the angle within its quadrant; the branches pick signs and swap the
                    // sine and cosine parts, and the final adds use y for X. For 120 degrees and
                    // distance 10: hoek 30, X += 8.66, Y += 5.
                    double hoek = angle % 90;
                    double y = Math.Sin(hoek * (Math.PI/180)) * distance;
                    double x = Math.Cos(hoek * (Math.PI/180)) * distance;

                    if(angle > 0 && angle < 90)
                    {
                        x = -x;
                    }
                    else if(angle > 90 && angle < 180)
                    {
                        double a = y;
                        y = x;
                        x = a;
                    }
                    else if(angle > 180 && angle < 270)
                    {
                        y = -y;
                    }
                    else if(angle > 270 && angle < 360)
                    {
                        double a = y;
                        y = -x;
                        x = -a;
                    }

                    point.X += (float)y;
                    point.Y += (float)x;

                    return point;
            }
        }

        private void calculateSpeed()
        {
            // Gas has priority over brake; from rest, speed 15 takes 75 calls.
            if (gas)
            {
                speed += 0.2;
                if (speed > 15)
                {
                    speed = 15;
                }

                return;
            }

            if (brake)
            {
                speed -= 0.5;
                if (speed < -2)
                {
                    speed = -2;
                }

                return;
            }

            // Coasting slows by 0.2 per call; a reversing car drops straight to 0 here.
            speed -= 0.2;
            if (speed < 0)
            {
                speed = 0;
            }
        }
        #endregion
    }
}
