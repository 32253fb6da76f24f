using System.Linq;
using Almero.DSRC.NCore.Communication.Protocols;

namespace Frames
{
    /// <summary>
    /// Lets through only the commands a protocol knows.
    /// </summary>
    internal static class CommandGate
    {
        public static bool IsAllowed(Command command, Command[] allowed)
        {
            // Linear search using default equality; a null array makes Contains throw
            // ArgumentNullException.
            return allowed.Contains(command);
        }
    }
}
