/*
 * Holds a settable flag that, when set, makes implementing protocols refuse normal requests.
 */
namespace Almero.DSRC.NCore.Communication.Protocols
{
    public interface ISuperUser
    {
        bool IsSuperUser { get; set; }
    }
}
