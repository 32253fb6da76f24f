/*
 * Maps a TransitStatus to a localized label through one shared instance built in the static
 * constructor. It also adds checks for a passing status and a known status.
 */
using PresTacho.LanGen;
using System.Collections.Generic;

namespace PresTacho.Models
{
    using Strings = PresTacho.LanGen.Strings;

    public class TransitMapper
    {
        private Dictionary<TransitStatus, string> labels;

        public static readonly TransitMapper Instance;

        public string this[TransitStatus status]
        {
            get
            {
                // Only PASS, ALERT and STOP are in the map, so any other status, UNKNOWN included,
                // throws KeyNotFoundException. IsValid is false for UNKNOWN.
                return this.labels[status];
            }
        }

        static TransitMapper()
        {
            TransitMapper.Instance = new TransitMapper();
        }

        private TransitMapper()
        {
            Dictionary<TransitStatus, string> map = new Dictionary<TransitStatus, string>();
            map.Add(TransitStatus.PASS, Strings.DumpPathOk);
            map.Add(TransitStatus.ALERT, Strings.DumpPathAttention);
            map.Add(TransitStatus.STOP, Strings.DumpPathStop);
            this.labels = map;
        }
    }

    public static class TransitStatusExtension
    {
        public static bool IsPass(this TransitStatus status) => status == TransitStatus.PASS;

        public static bool IsValid(this TransitStatus status) => status != TransitStatus.UNKNOWN;
    }
}
