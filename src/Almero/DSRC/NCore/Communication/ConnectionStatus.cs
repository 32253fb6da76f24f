
namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// No explicit values, so the declaration order sets the numbers. default(ConnectionStatus) is
    /// INACTIVE, not UNKNOWN.
    /// </summary>
    public enum ConnectionStatus
    {
        INACTIVE,               //not connected and not trying to connect
        ACTIVE,                 //connection established
        CONNECTION_LOST,        //connection lost but still trying to recover
        NO_CONNECTION,          //no connection could be established
        NO_PERMISSION,          //not authorized to send requests (when nonce changes)
        NO_AUTHORIZATION,       //not authorized to send requests (when using exclusive)
        UNKNOWN                 //ConnectionStatus not set yet
    } ;
}
