using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Almero.DSRC.NCore.RTM;
using Almero.Quick;
using PresTacho.Models;

namespace PresTacho.Controls
{
    /// <summary>
    /// The monitoring screen as <see cref="VehicleDownloader"/> drives it.
    /// </summary>
    internal interface ApplicationHost
    {
        Navigator Navigator { get; }

        void CloseApplication();

        /// <summary>
        /// Shows the antenna/connection status (<see cref="Almero.DSRC.NCore.Communication.AntennaStatus"/> values;
        /// 3 no data or disconnected, 4 authenticated again, 6 error).
        /// </summary>
        void SetStatus(int status);

        void SetConfiguration(Configuration configuration);

        void ShowReading(TachoReading reading);

        /// <summary>
        /// DownloadService passes its CounterState here and replaces it in SubscribeReaderEvents,
        /// so a stored reference can stop updating.
        /// </summary>
        void SetCounters(CounterSet counters);

        /// <summary>
        /// DownloadService hands over the configuration's own list, not a copy.
        /// </summary>
        void SetFilterLevels(List<FilterLevels> filterLevels);

        /// <summary>
        /// DownloadService hands over the configuration's own set, not a copy.
        /// </summary>
        void SetSortingOrder(HashSet<int> sortingOrder);

        void ShowImages(string title, Image[] images);

        void SetVehicles(ObservableCollection<TachoReading> vehicles);

        void SetServerVersion(System.Version version);

        void EndSession();

        void ShowSessionLimit(int limit);

        void AddLayoutChangeHandler(Action<HashSet<int>> handler);

        void RemoveLayoutChangeHandler(Action<HashSet<int>> handler);
    }
}
