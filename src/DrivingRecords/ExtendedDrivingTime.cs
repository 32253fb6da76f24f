/*
 * Extends LongDrivingTime with a resolution of 30 and Id 25. Raw 250 scales to 7500, which is also
 * the default limit.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class ExtendedDrivingTime : LongDrivingTime
    {
        public ExtendedDrivingTime(byte value) : this(value, 7500) { }
        public ExtendedDrivingTime(IEnumerable<byte> data) : this(data, 7500) { }

        /// <summary>
        /// Because Resolution is read virtually, the base check uses 30 here, so any limit above
        /// 7500 throws.
        /// </summary>
        public ExtendedDrivingTime(byte value, int limit) : base(value, limit) { }

        public ExtendedDrivingTime(IEnumerable<byte> data, int limit) : base(data, limit) { }

        public override int Resolution
        {
            get { return 30; }
        }

        public override int Id
        {
            get { return 25; }
        }

    }
}
