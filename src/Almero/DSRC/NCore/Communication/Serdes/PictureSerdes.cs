using System;

namespace Almero.DSRC.NCore.Communication.Serdes
{
    /// <summary>
    /// A picture (image file bytes) as Base64 text; no picture is the empty text.
    /// </summary>
    public class PictureSerdes : ISerdes<byte[]>
    {
        public string Serialize(byte[] @object)
        {
            // The empty array serializes to empty text, so it comes back as null rather than an
            // empty array. Text that is not valid Base64 throws FormatException.
            return @object == null ? string.Empty : Convert.ToBase64String(@object);
        }

        public byte[] Deserialize(string @object)
        {
            return string.IsNullOrEmpty(@object) ? null : Convert.FromBase64String(@object);
        }
    }
}
