/*
 * Base class for driving-time elements that store one raw byte and multiply it by the subclass's
 * Resolution to give Value. A raw 255 means the value is not available, and raw bytes up to 250
 * count as valid. The largest scaled value is therefore 250 × Resolution. The constructor checks
 * the caller's limit against that ceiling and replaces a negative limit with it.
 * AlmeroManipulationOccured then flags an available value whose scaled form is above the limit.
 * Subclasses supply Resolution, Id and their default limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Strings;

namespace Almero.DSRC.NCore.RTM.Elements
{
    public abstract class DrivingTime : IElement, IDrivingTime
    {
        public const int NO_LIMIT = -1;
        public abstract int Resolution { get; }
        public int RawValue { get { return _value; } }

        public override object Value
        {
           get { return _value * Resolution; }
        }
        
        private readonly int _value;
        private readonly int _limit;

        protected DrivingTime(byte value, int limit)
        {
            // Resolution is read virtually here, before the subclass constructor body runs; this
            // works because the subclasses return constants. Example: with Resolution 2 the
            // ceiling is 500, so a limit of 501 throws.
            if (limit > (250 * Resolution))
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString95());
            }
            _value = value;
            // NO_LIMIT, or any other negative value, becomes the ceiling. For example, Resolution
            // 4 gives a limit of 1000.
            _limit = limit >= 0 ? limit : (250 * Resolution);
        }

        /// <summary>
        /// Only the first byte is used, and an empty sequence makes First throw.
        /// </summary>
        protected DrivingTime(IEnumerable<byte> values, int limit): this(values.First(), limit)
        {
        }
        
        protected DrivingTime(byte value) : this(value,NO_LIMIT)
        {
        }

        protected DrivingTime(IEnumerable<byte> value) : this(value,NO_LIMIT)
        {
        }

        protected override bool AlmeroManipulationOccured
        {
            // Example with Resolution 2 and limit 500: raw 251 gives Value 502 and is flagged. Raw
            // 255 is unavailable and is never flagged.
            get { return IsAvailable && (int)Value > _limit; }
        }
        
        public bool IsAvailable
        {
            get { return _value != 255; }
        }

        public bool IsValid
        {
            // Raw values 251 to 254 are available but not valid.
            get { return _value <= 250 && IsAvailable; }
        }


        public override string ToString()
        {
            return string.Format(StringTable.GetString96(), Value);
        }

        private class LimitRange
        {
            public readonly int lowerBound;
            public readonly int upperBound;

            public LimitRange(int lowerLimit, int upperLimit)
            {
                if (lowerLimit >= upperLimit) throw new ArgumentException(StringTable.GetString106());
                lowerBound = lowerLimit;
                upperBound = upperLimit;
            }

            public bool IsWithin(int value)
            {
                return value >= this.lowerBound && value <= this.upperBound;
            }
        }
    }
}
