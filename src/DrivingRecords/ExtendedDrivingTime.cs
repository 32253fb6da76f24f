using System.Collections.Generic;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class ExtendedDrivingTime : LongDrivingTime
    {
        public ExtendedDrivingTime(byte b) : this(b, 7500) { }
        public ExtendedDrivingTime(IEnumerable<byte> b) : this(b, 7500) { }

        public ExtendedDrivingTime(byte b, int l) : base(b, l) { }

        public ExtendedDrivingTime(IEnumerable<byte> b, int l) : base(b, l) { }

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
