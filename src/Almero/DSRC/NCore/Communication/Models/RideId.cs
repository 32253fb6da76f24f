using System;

namespace Almero.DSRC.NCore.Communication.Models
{
    /// <summary>
    /// Identifier of a vehicle's ride (passage) on the server: a decimal number.
    /// </summary>
    public class RideId
    {
        private readonly uint value;

        public RideId(string id)
        {
            // Convert.ToUInt32 turns a null string into 0. Non-numeric text throws
            // FormatException, and a negative value or one above 4294967295 throws
            // OverflowException.
            value = Convert.ToUInt32(id);
        }

        public static explicit operator uint(RideId id)
        {
            return id.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
