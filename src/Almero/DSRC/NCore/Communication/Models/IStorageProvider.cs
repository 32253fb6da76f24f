/*
 * Declares storage contracts for Vehicle records: IVehicleList removes entries by a UnixTime
 * cutoff, and IStorageProvider saves vehicles, fetches one by unsigned id, lists them by time
 * range and count, either directly or as a Task, and reports counts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication.Models {

    /// <summary>
    /// Contains methods used as database methods
    /// </summary>
    public interface IVehicleList {
        int RemoveObsolete(UnixTime ut);
    }

    public interface IStorageProvider {
        void Save(Vehicle vehicle);

        Vehicle GetOrDefault(UInt32 id);

        Task<IEnumerable<Vehicle>> GetVehiclesAsync(UnixTime begin, UnixTime end, int count);

        IEnumerable<Vehicle> GetVehicles(UnixTime begin, UnixTime end, int count);

        void Init();

        void RemoveObsolete();

        int ImagesCount { get; }
        int VehicleCount { get; }
    }
}
