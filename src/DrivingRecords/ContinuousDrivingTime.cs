/*
 * Continuous driving time with a resolution of 2, so raw 250 scales to 500. The constructors
 * without a limit pass 500, which equals that ceiling, so only raw bytes 251 to 254 can exceed it.
 */
using System.Collections.Generic;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;

namespace DrivingRecords
{
    internal class ContinuousDrivingTime : DrivingTime
    {
        public ContinuousDrivingTime(byte value, int limit) : base(value, limit)
        {
        }
        public ContinuousDrivingTime(IEnumerable<byte> values, int limit) : base(values, limit) { }
        public ContinuousDrivingTime(byte value) : this(value,500)
        {
        }
        public ContinuousDrivingTime(IEnumerable<byte> value) : this(value, 500) { }

        public override int Resolution
        {
            get { return 2; }
        }

        public override int Id
        {
            // The Id is taken from RemoteTachoMonitor.CONTINOUS_DRIVING through Index().
            get { return RemoteTachoMonitor.CONTINOUS_DRIVING.Index();}
        }
    }
}
