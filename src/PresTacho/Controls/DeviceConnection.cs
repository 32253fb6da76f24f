/*
 * Declares the operations VehicleDownloader calls on the download service: reading and changing
 * the configuration (filter levels, sorting order, limits), polling the server, and moving
 * vehicles through an enqueue/dequeue pair. It also covers turning a vehicle into a TachoReading,
 * storing or saving it, loading a reading's images and syncing the clock. Error, permission,
 * vehicle-added and session-limit handlers are registered through it too.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.RTM;
using Almero.Reader;
using Almero.Reader.Cards;
using Almero.Utils.Time;
using PresTacho.AppInfo;
using PresTacho.Models;

namespace PresTacho.Controls
{
    /// <summary>
    /// What <see cref="VehicleDownloader"/> uses of the <see cref="DownloadService"/>.
    /// </summary>
    internal interface DeviceConnection
    {
        Configuration GetConfiguration();

        void AddErrorHandler(Action handler);

        int RemoveOlderThan(UnixTime time);

        MessageData DownloadData();

        bool IsClientConnected();

        bool AuthenticateClient();

        void EnqueueVehicles(IList<Vehicle> vehicles);

        TimeStore GetTimeStore();

        IList<Vehicle> DequeueVehicles();

        TachoReading ProcessVehicle(Vehicle vehicle);

        void InsertRecord(TachoReading record);

        TachoReader GetReader();

        CounterSet GetCounters();

        void PrepareCard();

        void SetLimiter(SimpleLimits value);

        List<FilterLevels> GetFilterLevels();

        HashSet<int> GetSortingOrder();

        void SetSortingOrder(HashSet<int> value);

        Task SaveRecordAsync(TachoReading record);

        void SetCurrentRecord(TachoReading value);

        Task<List<byte[]>> LoadImagesAsync(TachoReading record);

        void SyncClock();

        void SetPermissionErrorHandler(Action value);

        void SubscribeReaderEvents();

        void StartPolling();

        void StopPolling();

        void AddVehicleAddedHandler(Action handler);

        ReadingCollection GetVehicles();

        ApplicationInfo GetAppInfo();

        void Logout();

        /// <summary>
        /// The callback receives the server's session limit; RemoveSessionLimitHandler must get an
        /// equal delegate for the removal to match the earlier registration.
        /// </summary>
        void AddSessionLimitHandler(SelectionCallback handler);

        void RemoveSessionLimitHandler(SelectionCallback handler);
    }
}
