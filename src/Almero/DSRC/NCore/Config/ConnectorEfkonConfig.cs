/*
 * Holds the connection settings for one connector, each settable, with these defaults: Host from
 * the string table, Port 80, Heartbeat 60 and KeepAliveTimeoutMs 10000.
 */
using System.Xml.Serialization;
using Strings;

namespace Almero.DSRC.NCore.Config
{
    public class ConnectorEfkonConfig
    {
        public string Host { get; set; } = StringTable.GetString21();
        public int Port { get; set; } = 80;
        public int Heartbeat { get; set; } = 60;
        public uint KeepAliveTimeoutMs { get; set; } = 10000;
    }
}
