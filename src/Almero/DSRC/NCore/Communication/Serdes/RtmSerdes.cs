/*
 * Converts a Vehicle to and from one comma-separated line. The two flags fixed at construction
 * choose seconds or milliseconds for the time and whether a fifth Base64 picture field is written
 * and read, so both ends must use the same settings.
 */
using System;
using Almero.DSRC.NCore.Communication.Models;
using Almero.Utils;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication.Serdes
{
    /// <summary>
    /// A vehicle as text: <c>id,time,HEX(encrypted),HEX(security)</c> and, with pictures, <c>,thumbnail</c>.
    /// The time is in milliseconds, or in seconds in the old format (servers before milliseconds support).
    /// </summary>
    public class RtmSerdes : ISerdes<Vehicle>
    {
        private const char SEPARATOR = ',';
        private readonly bool includePictures;
        private readonly PictureSerdes pictureSerdes;
        private readonly bool oldFormat;

        public RtmSerdes(bool includePictures, PictureSerdes pictureSerdes, bool oldFormat)
        {
            // Pictures need the picture serializer, so a missing one is refused at construction
            // rather than on the first call.
            if (includePictures && pictureSerdes == null)
            {
                throw new ArgumentNullException(nameof(pictureSerdes), Strings.StringTable.GetString67());
            }
            this.includePictures = includePictures;
            this.pictureSerdes = pictureSerdes;
            this.oldFormat = oldFormat;
        }

        public string Serialize(Vehicle @object)
        {
            // The old format writes whole seconds, the new one milliseconds.
            var time = oldFormat ? (ulong)@object.CreationTime.TotalSeconds : @object.CreationTime.TotalMilliseconds;
            var text = string.Join(SEPARATOR.ToString(), @object.Id, time, Hex.ToString(@object.Encrypted), Hex.ToString(@object.Security));
            return includePictures ? text + SEPARATOR + pictureSerdes.Serialize(@object.Thumbnail) : text;
        }

        public Vehicle Deserialize(string @object)
        {
            // Hex and Base64 text contain no commas, so the split gives four fields, or five with
            // pictures; a fifth field is ignored when pictures are off.
            var fields = @object.Split(SEPARATOR);
            var time = oldFormat ? new UnixTime(Convert.ToUInt32(fields[1])) : new UnixTime(Convert.ToUInt64(fields[1]));
            var builder = new Vehicle.Builder(fields[0], time, Hex.ToBytes(fields[2]), Hex.ToBytes(fields[3]));
            if (includePictures)
            {
                builder.Thumbnail = pictureSerdes.Deserialize(fields[4]);
            }
            return builder.Build();
        }
    }
}
