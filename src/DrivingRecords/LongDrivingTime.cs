/*
 * Driving-time element with Id 24 and a resolution of 20. Raw 250 scales to 5000, which is the
 * default limit, and the base turns a negative limit into 5000 as well.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class LongDrivingTime : Almero.DSRC.NCore.RTM.Elements.DrivingTime
    {
        public override int Resolution
        {
            get { return 20; }
        }

        public override int Id
        {
            get { return 24; }
        }

        public LongDrivingTime(byte value) : this(value, 5000) { }
        public LongDrivingTime(IEnumerable<byte> data) : this(data, 5000) { }

        /// <summary>
        /// A limit above 250 times the effective Resolution throws ArgumentOutOfRangeException in
        /// the base constructor.
        /// </summary>
        public LongDrivingTime(byte value, int limit) : base(value, limit) { }

        public LongDrivingTime(IEnumerable<byte> data, int limit) : base(data, limit) { }

    }
}
