/*
 * Moves vehicle readings from the device connection to the application host. PollVehicles
 * downloads data, reports a numeric status to the host and puts any vehicles in the connection's
 * queue. ProcessQueue runs on one long-running task started by Start; it drains that queue and
 * waits on a reset event between batches, and the connection's vehicle-added handler sets that
 * event. The remaining methods pass settings, images and session events between host and
 * connection, and FilterLevelInfo is the label-and-icon pair used by the filter level lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.RTM;
using Almero.Utils.Time;
using NLog;
using App.Core;
using App.Strings2;
// ReSharper disable MemberCanBeMadeStatic.Global

namespace PresTacho.Controls
{
    internal class VehicleDownloader
    {
        private readonly DeviceConnection connection;
        private readonly ApplicationHost host;
        /// <summary>
        /// The null-coalescing assignment in Start keeps repeated Start calls from launching a
        /// second queue processor.
        /// </summary>
        private Task worker;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Starts unsignaled; OnQueueChanged sets it, and ProcessQueue waits on it and resets it.
        /// </summary>
        private readonly ManualResetEvent queueSignal = new ManualResetEvent(false);

        public VehicleDownloader(ApplicationHost host, DeviceConnection connection)
        {
            this.connection = connection;
            this.host = host;

            // The host takes its configuration from the connection, and any connection error
            // closes the application.
            host.SetConfiguration(connection.GetConfiguration());
            connection.AddErrorHandler(host.CloseApplication);
        }

        public void RemoveOldReadings()
        {
            // Drops stored readings whose time is more than three hours before the current UTC
            // time.
            connection.RemoveOlderThan(UnixTime.UtcNow.AddHours(-3));
        }

        public void PollVehicles()
        {
            try
            {
                var data = connection.DownloadData();
                // No data at all gives status 3; empty data gives status 3 if the client is
                // disconnected, otherwise status 4; real data takes its status from the antenna.
                if (data == null)
                {
                    Logger.Trace(StringTable.GetString228());
                    host.SetStatus(3);
                }
                else if (data.IsEmpty)
                {
                    Logger.Trace(StringTable.GetString229());
                    if (!connection.IsClientConnected())
                    {
                        host.SetStatus(3);
                        return;
                    }
                    // A ReadAbortedException from authentication is ignored so status 4 is still
                    // reported; any other exception reaches the outer catch and gives status 6.
                    try
                    {
                        connection.AuthenticateClient();
                    }
                    catch (ReadAbortedException)
                    {
                    }
                    host.SetStatus(4);
                }
                else
                {
                    Logger.Debug(string.Format(StringTable.GetString230(), data.Vehicles.Count));

                    host.SetStatus((int)data.AntennaStatus);
                    if (data.Vehicles.Count > 0)
                    {
                        connection.EnqueueVehicles(data.Vehicles);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from download or status handling ends here, so the caller of
                // PollVehicles never sees one.
                Logger.Error(ex, StringTable.GetString231());
                host.SetStatus(6);
            }
        }

        private bool IsBeforeCutoff(Vehicle vehicle)
        {
            UnixTime unixTime;
            // True only when a time is stored and it is after the vehicle's creation time, e.g. a
            // stored 10:00 skips a vehicle created at 09:59; with no stored time it is false.
            return connection.GetTimeStore().TryGetTime(out unixTime) && unixTime.IsAfter(vehicle.CreationTime);
        }

        public void ProcessQueue()
        {
            // The only exit is the return after a processing failure.
            while (true)
            {
                var vehicles = connection.DequeueVehicles();
                if (CommonExtensions.IsDefault(vehicles))
                {
                    Logger.Info(StringTable.GetString232());
                    // After waking, the event is reset and the loop dequeues again, so vehicles
                    // added while waiting are taken on the next pass.
                    queueSignal.WaitOne();
                    queueSignal.Reset();

                    Logger.Info(StringTable.GetString233());
                }
                else
                {
                    Logger.Debug(string.Format(StringTable.GetString234(), vehicles.Count));

                    foreach (var vehicle in vehicles)
                    {
                        // A skipped vehicle is neither processed nor followed by a counter update.
                        if (connection.GetTimeStore().HasTime() && IsBeforeCutoff(vehicle))
                        {
                            continue;
                        }
                        try
                        {
                            var reading = connection.ProcessVehicle(vehicle);
                            // A null reading is neither shown nor stored, but counters are still
                            // refreshed.
                            if (reading != null)
                            {
                                host.ShowReading(reading);
                                connection.InsertRecord(reading);
                            }
                        }
                        catch (Exception err)
                        {
                            // One failing vehicle disposes the reader, closes the application and
                            // ends the worker, leaving the rest of the batch unprocessed.
                            Logger.Fatal(err, StringTable.GetString235());

                            connection.GetReader().Dispose();

                            host.CloseApplication();
                            return;
                        }

                        host.SetCounters(connection.GetCounters());
                    }
                }
            }
        }

        internal void ResetDevice()
        {
            connection.PrepareCard();
        }

        internal void ApplyLimits(SimpleLimits limits)
        {
            connection.SetLimiter(limits);
        }

        public void SetFilterLevel(FilterLevels level, int index)
        {
            connection.GetFilterLevels()[index] = level;
        }

        public void PublishSettings()
        {
            host.SetFilterLevels(connection.GetFilterLevels());
            host.SetSortingOrder(connection.GetSortingOrder());
        }

        public void QueueRecord(TachoReading reading)
        {
            connection.SaveRecordAsync(reading);
        }

        public void AttachImages(TachoReading reading)
        {
            // Parts already on the reading are shown at once; otherwise they are loaded, cached on
            // the reading and shown, so later calls take this branch.
            if (reading.imageParts != null)
            {
                host.ShowImages(reading.Description, reading.imageParts.Select(p => p.ToImage()).ToArray());
                connection.SetCurrentRecord(reading);
            }
            else
            {
                connection.LoadImagesAsync(reading).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                        Logger.Error(task.Exception.GetBaseException(), StringTable.GetString18());
                    // task.Result is read only when the task did not fault, because reading it on
                    // a faulted task rethrows.
                    var parts = task.IsFaulted ? null : task.Result;
                    if (parts != null)
                    {
                        reading.imageParts = parts.Select(bytes => new ImageData(bytes)).ToList();

                        connection.SetCurrentRecord(reading);
                    }

                    // When loading failed and nothing was cached, the host receives a null image
                    // array.
                    host.ShowImages(reading.Description, reading.imageParts?.Select(p => p.ToImage()).ToArray());

                });
            }
        }

        public void Refresh()
        {
            connection.SyncClock();
        }

        public void Start()
        {
            // The permission handler is attached before polling starts, so a permission error
            // raised by the first poll already ends the session.
            connection.SetPermissionErrorHandler(OnSessionEnded);

            connection.SubscribeReaderEvents();
            connection.StartPolling();

            connection.AddVehicleAddedHandler(OnQueueChanged);
            host.SetVehicles(connection.GetVehicles());
            host.SetCounters(connection.GetCounters());
            // A missing app info passes a null version to the host.
            host.SetServerVersion(connection.GetAppInfo()?.Version);

            worker = worker ?? Task.Factory.StartNew(ProcessQueue, TaskCreationOptions.LongRunning);
        }

        private void OnQueueChanged()
        {
            queueSignal.Set();
        }

        public void Close()
        {
            connection.Logout();
        }

        internal void Suspend()
        {
            connection.StopPolling();
        }

        internal void Resume()
        {
            connection.StartPolling();
        }

        private void OnSessionEnded()
        {
            host.EndSession();
            host.Navigator.OpenRoute(StringTable.GetString94());

            // The host is moved off the session before the connection logs out.
            Close();
        }

        private void OnVehicleSelected(int h)
        {
            host.ShowSessionLimit(h);
            host.Navigator.OpenRoute(StringTable.GetString93());
        }

        private void OnSelectionChanged(HashSet<int> sortingOrder)
        {
            connection.SetSortingOrder(sortingOrder);
        }

        public void SubscribeSelection()
        {
            connection.AddSessionLimitHandler(new SelectionCallback(host.ShowSessionLimit));
            host.AddLayoutChangeHandler(OnSelectionChanged);
        }

        public void UnsubscribeSelection()
        {
            // A new SelectionCallback wrapping the same host method equals the one added, since
            // delegates compare by target and method.
            connection.RemoveSessionLimitHandler(new SelectionCallback(host.ShowSessionLimit));
            host.RemoveLayoutChangeHandler(OnSelectionChanged);
        }
    }

    /// <summary>
    /// Immutable pair; both fields are fixed at construction.
    /// </summary>
    internal class FilterLevelInfo
    {
        public readonly string LabelText;
        public readonly Image Icon;

        public FilterLevelInfo(string labelText, Image icon)
        {
            LabelText = labelText;
            Icon = icon;
        }
    }
}
