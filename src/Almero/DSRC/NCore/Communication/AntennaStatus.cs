
/*
 * Lists antenna states, with UNKNOWN at -1 below DISCONNECTED at zero.
 */
namespace Almero.DSRC.NCore.Communication
{
    public enum AntennaStatus
    {
        UNKNOWN = -1,
        DISCONNECTED = 0,
        CONNECTED = 1,
        LOST = 2
    };
}
