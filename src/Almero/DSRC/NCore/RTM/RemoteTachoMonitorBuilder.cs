/*
 * Parses a raw RTM byte sequence into an RtmData holding one IElement per entry, in fixed wire
 * order. Build picks the Basic or Extended layout from the input length, then walks the factory
 * list and Sizes side by side, giving each factory the bytes from its entry onward. Several
 * factories read Limits, CurrentTime or the manufacturer code as they run, so those must be set
 * before Build is called.
 */
using System; using System.Linq;
using System.Collections.Generic;

using Almero.Utils.Time;
using Strings;

namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Construkiert die RtmData Klasse.
    /// </summary>
    public sealed class RemoteTachoMonitorBuilder : IBuilder
    {
        /// <summary>
        /// Enumerated several times by Build (count, skips, final copy), so it must yield the same
        /// bytes on every pass.
        /// </summary>
        private readonly IEnumerable<byte> data;
        private readonly byte manufacturerCode;

        private ILimits limits = Frames.DefaultLimitsProvider.GetInstance();

        /// <summary>
        /// Die Grenzwerte, anhand derer die Monitorelemente validiert werden. 
        /// </summary>
        public ILimits Limits { get { return limits; } set { limits = value; } }

        /// <summary>
        /// Die aktuelle Zeit.
        /// </summary>
        /// <remarks>Einige Monitor-Elemente, wie die LAST_GNSS_AUTH_TIMESTAMP, sind relativ zu der aktuellen Zeit. 
        /// Daher ist die Zeit ein wichtiger Parameter beim Validieren von Monitorelementen.</remarks>
        public UnixTime CurrentTime { get; set; } = UnixTime.UtcNow;

        /// <summary>
        /// Byte width of each entry, aligned by index with the factory list: 25 entries, the first
        /// 17 bytes wide, 62 bytes in total.
        /// </summary>
        private readonly static int[] Sizes = new int[] { 17, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 4, 4, 4, 4, 4, 1, 4, 4, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Shortest accepted input is the combined width of the first BASIC_ENTRY_NUMBER entries;
        /// input of maxSize, 62 bytes, or more uses the Extended layout.
        /// </summary>
        private readonly static int minSize = Sizes.Take(VersionExtensions.BASIC_ENTRY_NUMBER).Sum();
        private readonly static int maxSize = Sizes.Sum();

        /// <summary>
        /// Built on the first Build and then reused; its delegates read limits and CurrentTime when
        /// invoked, not when created, so later changes still apply.
        /// </summary>
        private IEnumerable<RemoteTachoMonitorBuilder.EntryFactory> construct;

        private IElement ConstructVehicleRegistrationPlate(IEnumerable<byte> data) { return new DrivingRecords.VehicleRegistrationPlateElement(data, manufacturerCode); }
        private IElement ConstructLastCalibration(IEnumerable<byte> data) { return new Frames.UnixTimeRangeElement(data, CurrentTime); }
        /// <summary>
        /// The cast keeps only the low 8 bits of the speed limit: the default 255 is unchanged,
        /// while 300 would become 44.
        /// </summary>
        private IElement ConstructMaxSpeed(IEnumerable<byte> data) { return new Frames.RangeCheckElement(data, (byte)limits.Speed); }
        private IElement ConstructTimestamp(IEnumerable<byte> data) { return new DrivingRecords.TimeDriftElement(data, CurrentTime); }
        private IElement ConstructLastGnssAuth(IEnumerable<byte> data) { return new Frames.TimeSpanElement(data, CurrentTime, limits.GnssAuth); }
        private IElement ConstructContinuousDriving(IEnumerable<byte> data) { return new DrivingRecords.ContinuousDrivingTime(data, limits.ContinousDriving); }
        private IElement ConstructLongestDailyShift(IEnumerable<byte> data) { return new DrivingRecords.DailyDrivingTime(data, limits.LongestDailyShift); }
        private IElement ConstructLongestDailyWeek(IEnumerable<byte> data) { return new DrivingRecords.WeeklyDrivingTime(data, limits.LongestDailyWeek); }
        private IElement ConstructWeeklyDriving(IEnumerable<byte> data) { return new DrivingRecords.LongDrivingTime(data, limits.WeeklyDriving); }
        private IElement ConstructFortnightlyDriving(IEnumerable<byte> data) { return new DrivingRecords.ExtendedDrivingTime(data, limits.FortnightlyDriving); }

        public RemoteTachoMonitorBuilder(IEnumerable<byte> data, byte manufacturerCode)
        {
            this.data = data;
            this.manufacturerCode = manufacturerCode;
        }

        /// <summary>
        /// Parses one entry from a sequence that starts at that entry and still holds all later
        /// bytes.
        /// </summary>
        private delegate IElement EntryFactory(IEnumerable<byte> data);

        /// <summary>
        /// Position i must match Sizes[i]; inserting or moving one factory shifts every later entry
        /// onto the wrong bytes.
        /// </summary>
        private List<EntryFactory> InitializeConstruct()
        {
            return new List<EntryFactory>()
            {
                new EntryFactory(ConstructVehicleRegistrationPlate),
                new EntryFactory(bytes => new DrivingRecords.BoolCodeElement(bytes)),
                new EntryFactory(bytes => new Frames.PresenceFlagElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.EnabledFlagElement(bytes)),
                new EntryFactory(bytes => new Frames.ServiceFlagElement(bytes)),
                new EntryFactory(bytes => new Frames.AvailabilityFlagElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.ValidFlagElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.StatusFlagElement(bytes)),
                new EntryFactory(bytes => new Frames.SwitchStateElement(bytes)),
                new EntryFactory(bytes => new Frames.ModeSwitchElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.ByteValueElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.ByteFlagElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.UnixTimeStampElement(bytes)),
                new EntryFactory(bytes => new DrivingRecords.UnixTimeSentinelElement(bytes)),
                new EntryFactory(ConstructLastCalibration),
                new EntryFactory(bytes => new DrivingRecords.CardTimeElement(bytes)),
                new EntryFactory(bytes => new Frames.UnixTimeElement(bytes)),
                new EntryFactory(ConstructMaxSpeed),
                new EntryFactory(ConstructTimestamp),
                new EntryFactory(ConstructLastGnssAuth),
                new EntryFactory(ConstructContinuousDriving),
                new EntryFactory(ConstructLongestDailyShift),
                new EntryFactory(ConstructLongestDailyWeek),
                new EntryFactory(ConstructWeeklyDriving),
                new EntryFactory(ConstructFortnightlyDriving)
            };
        }

        /// <summary>
        /// Erstellt eine RtmData Element.
        /// </summary>
        /// <returns>RtmData Element.</returns>
        public IRtmData Build()
        {
            if (construct == null) construct = InitializeConstruct();

            var remaining = data;

            var elements = new List<IElement>();

            int length = data.Count();

            // Example: 62 or more bytes give Extended, at least minSize but under 62 give Basic,
            // and shorter input throws ArgumentException before any element is built.
            var version = (length >= maxSize) ? Version.Extended :
                          (length >= minSize) ? Version.Basic
                                              : throw new ArgumentException(StringTable.GetString93());

            for (var i = 0; i < version.EntryNumber(); ++i)
            {
                var e = construct.ElementAt(i).Invoke(remaining);
                elements.Add(e);
                // After i passes remaining starts at the sum of the first i widths, e.g. entry 1
                // at offset 17 and entry 12 at offset 28; Skip is lazy, so each factory still sees
                // all later bytes.
                remaining = remaining.Skip(Sizes[i]);
            }

            // Only the first FrameSize() bytes are kept, so input beyond the chosen layout is
            // dropped.
            return new RtmData(elements)
            {
                Bytes = data.Take(version.FrameSize()).ToArray()
            };
        }
    }
}
