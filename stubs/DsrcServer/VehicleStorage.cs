// Stand-in for the DSRC roadside server's vehicle store: the host's IStorageProvider over the project's VehicleList.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Almero.DSRC.NCore.Communication.Models;
using Almero.Utils.Time;

namespace DsrcServer
{
    internal class VehicleStorage : IStorageProvider
    {
        // vehicles older than this are dropped
        private static readonly TimeSpan Retention = TimeSpan.FromHours(1);

        private readonly VehicleList vehicles = new VehicleList(int.MaxValue);

        public void Save(Vehicle vehicle)
        {
            vehicles.Add(vehicle);
        }

        public Vehicle GetOrDefault(uint id)
        {
            return vehicles.ToList().FirstOrDefault(vehicle => (uint)vehicle.Id == id);
        }

        public Task<IEnumerable<Vehicle>> GetVehiclesAsync(UnixTime begin, UnixTime end, int count)
        {
            return Task.Factory.StartNew(() => GetVehicles(begin, end, count));
        }

        public IEnumerable<Vehicle> GetVehicles(UnixTime begin, UnixTime end, int count)
        {
            return vehicles.ToList().Where(vehicle => !vehicle.CreationTime.IsAfter(end)).ToList().GetYoungest(begin, count);
        }

        public void Init()
        {
            vehicles.Clear();
        }

        public void RemoveObsolete()
        {
            vehicles.RemoveObsolete(new UnixTime(DateTime.UtcNow - Retention));
        }

        public int ImagesCount => vehicles.ImagesStored;

        public int VehicleCount => vehicles.Count;
    }
}
