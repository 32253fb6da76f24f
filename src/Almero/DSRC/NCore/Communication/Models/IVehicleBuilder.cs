/*
 * Declares building a Vehicle from an id, a creation time and two byte arrays, either directly or
 * as a Task.
 */
using System.Threading.Tasks;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication.Models {
    public interface IVehicleBuilder {
        Vehicle Build(int id, UnixTime creationTime, byte[] encrypted, byte[] security);

        Task<Vehicle> BuildAsync(int id, UnixTime creationTime, byte[] encrypted, byte[] security);
    }
}
