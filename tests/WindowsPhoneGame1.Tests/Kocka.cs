using System;
using System.Collections.Generic;

namespace WindowsPhoneGame1.Tests
{
    /// <summary>
    /// Dice that throw the given values in turn, then the last one again.
    /// </summary>
    class Kocka : Random
    {
        Queue<int> meti;
        int zadnji;

        public Kocka(params int[] meti)
        {
            this.meti = new Queue<int>(meti);
        }
        public override int Next(int minValue, int maxValue)
        {
            if (meti.Count > 0) zadnji = meti.Dequeue();
            return zadnji;
        }
    }
}
