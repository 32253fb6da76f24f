using System;

namespace PresTacho.Controls
{
    /// <summary>
    /// The server address is empty or not an address.
    /// </summary>
    internal class InvalidAddressException : Exception
    {
    }

    /// <summary>
    /// The server port is outside 1..65535.
    /// </summary>
    internal class InvalidPortException : Exception
    {
    }
}
