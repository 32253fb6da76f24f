using System;
using App.Strings2;

/*
 * Metode
 */

namespace App.Core
{
    internal static class RangeMath
    {
        /// <summary>
        /// Both bounds are inclusive, so Clamp(15, 0, 10) is 10. Min &gt; Max throws even when
        /// Value lies between them.
        /// </summary>
        public static int Clamp(int Value, int Min, int Max)
        {
            if (Min > Max)
            {
                throw new ArgumentException(StringTable.GetString19());
            }

            if (Value < Min)
            {
                return Min;
            }

            if (Value > Max)
            {
                return Max;
            }

            return Value;
        }
    }
}
