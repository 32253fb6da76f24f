/*
 * Holds the connection settings for another connector. Address, Adapter and Pin default to
 * string-table entries, KeepAliveTimeoutMs defaults to 10000 and Pulse to 0.
 */
using System.Xml.Serialization;
using Strings;

namespace Almero.DSRC.NCore.Config
{
    public class ConnectorVDOConfig
    {
        public string Address { get; set; } = StringTable.GetString22();
        public string Adapter { get; set; } = StringTable.GetString23();
        public string Pin { get; set; } = StringTable.GetString24();
        public uint KeepAliveTimeoutMs { get; set; } = 10000;
        public int Pulse { get; set; } = 0;
    }
}
