/*
 * Tests RTM frame parsing through RemoteTachoMonitorBuilder, plate decoding by code page, and the
 * text round trip of Message and RtmSerdes. Plate and BasicFrame build frames byte by byte and are
 * internal so that the report tests can reuse them. Build fixes a speed limit of 90 and the
 * current time Now, so the manipulation flags depend only on the frame.
 */
using System.Linq;
using System.Text;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.DSRC.NCore.Communication.Serdes;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;
using Almero.Utils.Time;
using Xunit;

namespace PresTacho.Tests
{
    public class RtmTests
    {
        /// <summary>
        /// The frame timestamps and the builder's clock both use this value.
        /// </summary>
        private const uint Now = 1700000000;

        // Plate (17 bytes): nation PL (ISO 616 << 6), code page, 13 plate bytes, one byte the element does not read.
        internal static byte[] Plate(byte codePage, byte[] vrn)
        {
            // Three header bytes plus the plate padded with spaces to 14 bytes give 17; "WX12345"
            // gets seven spaces. A plate longer than 14 bytes makes Repeat throw.
            return new byte[] { 0x9A, 0x00, codePage }.Concat(vrn).Concat(Enumerable.Repeat((byte)' ', 14 - vrn.Length)).ToArray();
        }

        /// <summary>
        /// Writes the value as four bytes, most significant first.
        /// </summary>
        private static byte[] U32(uint value) => Almero.Utils.Utils.SetU32Be(value);

        // 53-byte basic frame: plate, 11 flags, 5 times, speed, timestamp.
        internal static byte[] BasicFrame(byte speed)
        {
            // 17 plate bytes + 11 flags + 5 × 4 time bytes (each time a day before Now) + 1 speed
            // byte + 4 timestamp bytes = 53 bytes.
            return Plate(1, Encoding.ASCII.GetBytes("WX12345")).Concat(new byte[11])
                .Concat(Enumerable.Range(0, 5).SelectMany(_ => U32(Now - 86400)))
                .Concat(new[] { speed }).Concat(U32(Now)).ToArray();
        }

        private static IRtmData Build(byte[] frame)
        {
            var limits = SimpleLimits.Default;
            // Speeds above 90 are flagged: 100 is flagged and 80 is not.
            limits.Speed = 90;
            return new RemoteTachoMonitorBuilder(frame, 0) { Limits = limits, CurrentTime = new UnixTime(Now) }.Build();
        }

        [Fact]
        public void BasicFrameParsesAndFlagsSpeeding()
        {
            var data = Build(BasicFrame(100));

            Assert.Equal(Version.Basic, data.Version);
            // The basic version yields 19 entries.
            Assert.Equal(19, data.Entries.Count);
            // Entry 0 prints as the nation, a space, then the plate.
            Assert.Equal("PL WX12345", data.GetEntry(0).ToString());
            Assert.Equal((byte)100, data.GetEntry((int)RemoteTachoMonitor.CURRENT_SPEED).Value);
            Assert.True(data.ManipulationOccured((int)RemoteTachoMonitor.CURRENT_SPEED));
            Assert.Equal(new UnixTime(Now), data.GetEntry((int)RemoteTachoMonitor.TIMESTAMP).Value);
            Assert.False(data.ManipulationOccured((int)RemoteTachoMonitor.TIMESTAMP));
        }

        [Fact]
        public void ExtendedFrameChecksDrivingTimes()
        {
            // GNSS auth a minute ago, continuous driving 251*2 min (over the 500 limit), daily 255 = not available.
            var frame = BasicFrame(80).Concat(U32(Now - 60)).Concat(new byte[] { 251, 255, 10, 10, 10 }).ToArray();

            var data = Build(frame);

            Assert.Equal(Version.Extended, data.Version);
            Assert.False(data.ManipulationOccured((int)RemoteTachoMonitor.CURRENT_SPEED));
            Assert.False(data.ManipulationOccured((int)RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP));
            // The stored 251 reads as 502, over the 500 limit, so it is flagged.
            Assert.Equal(502, data.GetEntry((int)RemoteTachoMonitor.CONTINOUS_DRIVING).Value);
            Assert.True(data.ManipulationOccured((int)RemoteTachoMonitor.CONTINOUS_DRIVING));
            var daily = (DrivingTime)data.GetEntry((int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT);
            // 255 reads as neither available nor valid and raises no flag.
            Assert.False(daily.IsAvailable);
            Assert.False(daily.IsValid);
            Assert.False(data.ManipulationOccured((int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT));
        }

        [Fact]
        public void PlateDecodesWithItsCodePage()
        {
            var frame = BasicFrame(50);
            // Overwrites the first 17 bytes with a plate in code page 2.
            Plate(2, new byte[] { 0xA3, (byte)'D', (byte)' ', (byte)'1', (byte)'2', 0xAC }).CopyTo(frame, 0);

            var plate = (IVehicleRegistrationPlate)Build(frame).GetEntry(0);

            Assert.Equal("PL", plate.NationCode);
            // Code page 2 maps to 28592 (ISO-8859-2), where 0xA3 and 0xAC decode to Ł and Ź.
            Assert.Equal("ŁD 12Ź", plate.VRN);
            Assert.Equal(2, plate.CodePage.Value);
            Assert.Equal(28592, Frames.CodePageMapper.GetCodePageOrDefault(2, 20127));
            // An unknown code page falls back to the given default.
            Assert.Equal(20127, Frames.CodePageMapper.GetCodePageOrDefault(16, 20127));
        }

        [Fact]
        public void MessageAndVehicleRoundTrip()
        {
            // The ulong value is in milliseconds; the seconds-only format in the next test keeps
            // 1700000000.
            var vehicle = new Vehicle.Builder("42", new UnixTime(1700000000123UL), new byte[] { 0x87, 1, 2 }, new byte[] { 0x81, 3 })
            {
                Thumbnail = new byte[] { 0xFF, 0xD8, 0xFF }
            }.Build();
            var serdes = new RtmSerdes(true, new PictureSerdes(), false);
            // The empty item and "a;7:b", which holds separator characters, check that body items
            // survive serialization unchanged.
            var message = new Message(Protocol.TALVELIA, Command.GET_DATA_AND_IMAGES, new[] { "1", serdes.Serialize(vehicle), "", "a;7:b" });

            var back = new Message(message.Serialize());
            var copy = serdes.Deserialize(back.Body[1]);

            Assert.Equal(Protocol.TALVELIA, back.Protocol);
            Assert.Equal(Command.GET_DATA_AND_IMAGES, back.Command);
            Assert.Equal(message.Body, back.Body);
            Assert.Equal("42", copy.Id.ToString());
            Assert.Equal(vehicle.CreationTime, copy.CreationTime);
            Assert.Equal(vehicle.Raw, copy.Raw);
            Assert.Equal(vehicle.Thumbnail, copy.Thumbnail);
        }

        [Fact]
        public void OldFormatKeepsSecondsOnly()
        {
            var vehicle = new Vehicle.Builder("7", new UnixTime(1700000000123UL), new byte[] { 1 }, new byte[] { 2 }).Build();
            // The third flag selects the older format, which drops the milliseconds.
            var serdes = new RtmSerdes(false, null, true);

            Assert.Equal(new UnixTime(1700000000u), serdes.Deserialize(serdes.Serialize(vehicle)).CreationTime);
        }

        [Theory]
        [InlineData("")]
        [InlineData("TALVELIA")]
        [InlineData("KONTOR;GET_DATA")]
        [InlineData("TALVELIA;5")]
        [InlineData("TALVELIA;LOGOUT;9:short")]
        public void BadMessageTextIsRejected(string raw)
        {
            // The cases are empty text, a protocol alone, an unknown protocol, a command Message
            // does not accept, and a body item "9:short".
            Assert.Throws<System.FormatException>(() => new Message(raw));
        }
    }
}
