// Stand-in for the DSRC antenna: replays the vehicles of a data file as if they were passing now.
// Each line of the file: ride id;recorded UTC time (ISO 8601);plate;country;Encrypted (the 87 TLV) hex;Security (81 + 8E TLVs) hex.
// Lines starting with '#' are comments. The vehicles pass one after another, one each interval, round after round
// (round r adds r * RoundStep to the ride ids). A passing vehicle gets the current time as its creation time and
// its recorded times move with it: the stand-in card does no cryptography, so the 87 object holds the plain RTM frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.Snapshot;
using Almero.Utils;
using Almero.Utils.Time;

namespace DsrcServer
{
    internal class VehicleFeeder
    {
        internal class Record
        {
            public uint RideId;
            public UnixTime Recorded;
            public string Plate;
            public string Country;
            public byte[] Encrypted;
            public byte[] Security;
        }

        private const uint RoundStep = 1000000;

        // offsets of the 4-byte times in the RTM frame (RemoteTachoMonitorBuilder: elements 13-17, 19, 20)
        private static readonly int[] RtmTimeOffsets = { 28, 32, 36, 40, 44, 49, 53 };

        private readonly IList<Record> records;
        private readonly IStorageProvider storage;
        private readonly SnapshotManager snapshots;
        private readonly TimeSpan interval;

        public VehicleFeeder(IList<Record> records, IStorageProvider storage, SnapshotManager snapshots, TimeSpan interval)
        {
            this.records = records;
            this.storage = storage;
            this.snapshots = snapshots;
            this.interval = interval;
        }

        public static IList<Record> Read(string file)
        {
            return File.ReadAllLines(file)
                .Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                .Select(line => line.Split(';').Select(field => field.Trim()).ToArray())
                .Select(fields => new Record
                {
                    RideId = uint.Parse(fields[0]),
                    Recorded = new UnixTime(DateTime.Parse(fields[1], CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal)),
                    Plate = fields[2],
                    Country = fields[3],
                    Encrypted = Hex.ToBytes(fields[4]),
                    Security = Hex.ToBytes(fields[5])
                })
                .ToList();
        }

        public void Run()
        {
            for (uint round = 0; ; round++)
            {
                foreach (var record in records)
                {
                    Pass(record, round);
                    Thread.Sleep(interval);
                }
            }
        }

        private void Pass(Record record, uint round)
        {
            var now = UnixTime.UtcNow;
            var shift = (long)now.TotalSeconds - record.Recorded.TotalSeconds;
            var encrypted = (byte[])record.Encrypted.Clone();
            var security = (byte[])record.Security.Clone();
            // 87 L 01(padding indicator) RTM frame
            if (encrypted.Length > 3 && encrypted[0] == 0x87)
            {
                foreach (var offset in RtmTimeOffsets.Where(offset => 3 + offset + 4 <= encrypted.Length))
                {
                    ShiftTime(encrypted, 3 + offset, shift);
                }
            }
            // 81 10 time(4) counter(3) VU serial(8) key version(1), 8E L MAC
            if (security.Length > 6 && security[0] == 0x81)
            {
                ShiftTime(security, 2, shift);
            }

            var snapshot = snapshots.GetData();
            var vehicle = new Vehicle.Builder((record.RideId + round * RoundStep).ToString(), now, encrypted, security)
            {
                Thumbnail = snapshot.Thumbnail,
                Images = snapshot.Image,
                VehicleIdentity = new Vehicle.VehicleId(record.Country, record.Plate)
            }.Build();
            storage.Save(vehicle);
            storage.RemoveObsolete();
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} vehicle {vehicle.Id} {record.Country} {record.Plate} passed, {vehicle.NumberOfImages} images");
        }

        // 0 and 255 mean "none" / "not available" in the RTM frame and stay as they are
        private static void ShiftTime(byte[] data, int offset, long shift)
        {
            var time = Utils.GetU32Be(data, offset);
            if (time != 0 && time != 255)
            {
                Utils.SetU32Be((uint)(time + shift), data, offset);
            }
        }
    }
}
