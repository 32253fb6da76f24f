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

        public LongDrivingTime(byte b) : this(b, 5000) { }
        public LongDrivingTime(IEnumerable<byte> b) : this(b, 5000) { }

        public LongDrivingTime(byte b, int l) : base(b, l) { }

        public LongDrivingTime(IEnumerable<byte> b, int l) : base(b, l) { }

    }
}
