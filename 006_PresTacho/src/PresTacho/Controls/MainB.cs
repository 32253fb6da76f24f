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
        private Task worker;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ManualResetEvent queueSignal = new ManualResetEvent(false);

        public VehicleDownloader(ApplicationHost h, DeviceConnection i)
        {
            connection = i;
            host = h;

            host.A(connection.H());
            connection.A(host.CloseApplication);
        }

        public void SetSyncCutoff()
        {
            connection.A(UnixTime.UtcNow.AddHours(-3));
        }

        public void PollVehicles()
        {
            try
            {
                var data = connection.c();
                if (data == null)
                {
                    Logger.Trace(StringTable.GetString228());
                    host.B(3);
                }
                else if (data.IsEmpty)
                {
                    Logger.Trace(StringTable.GetString229());
                    if (!connection.D())
                    {
                        host.B(3);
                        return;
                    }
                    try
                    {
                        connection.d();
                    }
                    catch (ReadAbortedException ex)
                    {
                        ex.Retryable();
                    }
                    host.B(4);
                }
                else
                {
                    Logger.Debug(string.Format(StringTable.GetString230(), data.Vehicles.Count));

                    host.B((int)data.AntennaStatus);
                    if (data.Vehicles.Count > 0)
                    {
                        connection.A(data.Vehicles);
                    }
                }
            }
            catch (Exception eerr)
            {
                Logger.Error(eerr, StringTable.GetString231());
                host.B(6);
            }
        }

        private bool IsBeforeCutoff(Vehicle h)
        {
            UnixTime unixTime;
            return connection.M().A(out unixTime) && unixTime.IsAfter(h.CreationTime);
        }

        public void ProcessQueue()
        {
            while (true)
            {
                var vehicles = connection.l();
                if (CommonExtensions.IsDefault(vehicles))
                {
                    Logger.Info(StringTable.GetString232());
                    queueSignal.WaitOne();
                    queueSignal.Reset();

                    Logger.Info(StringTable.GetString233());
                }
                else
                {
                    Logger.Debug(string.Format(StringTable.GetString234(), vehicles.Count));

                    foreach (var vehicle in vehicles)
                    {
                        if (connection.M().a() && IsBeforeCutoff(vehicle))
                        {
                            continue;
                        }
                        try
                        {
                            var reading = connection.A(vehicle);
                            if (reading != null)
                            {
                                host.A(reading);
                                connection.B(reading);
                            }
                        }
                        catch (Exception err)
                        {
                            Logger.Fatal(err, StringTable.GetString235());

                            connection.a().Dispose();

                            host.CloseApplication();
                            return;
                        }

                        host.A(connection.j());
                    }
                }
            }
        }

        internal void ResetDevice()
        {
            connection.I();
        }

        internal void ApplyLimits(SimpleLimits h)
        {
            connection.A(h);
        }

        public void SetFilterLevel(FilterLevels h, int i)
        {
            connection.h()[i] = h;
        }

        public void PublishSettings()
        {
            host.A(connection.h());
            host.A(connection.N());
        }

        public void QueueRecord(TachoReading h)
        {
            connection.a(h);
        }

        public void AttachImages(TachoReading h)
        {
            if (h.imageParts != null)
            {
                host.A(h.Description(), h.imageParts.Select(p => p.ToImage()).ToArray());
                connection.b(h);
            }
            else
            {
                connection.A(h).ContinueWith(task =>
                {
                    var parts = task.Result;
                    if (parts != null)
                    {
                        h.imageParts = parts.Select(bytes => new ImageData(bytes)).ToList();

                        connection.b(h);
                    }

                    host.A(h.Description(), h.imageParts?.Select(p => p.ToImage()).ToArray());

                });
            }
        }

        public void Refresh()
        {
            connection.i();
        }

        public void Start()
        {
            connection.B(OnSessionEnded);

            connection.K();
            connection.b();

            connection.b(OnQueueChanged);
            host.A(connection.J());
            host.A(connection.j());
            host.A(connection.m()?.Version);

            worker = Task.Factory.StartNew(ProcessQueue, TaskCreationOptions.LongRunning);
        }

        private void OnQueueChanged()
        {
            queueSignal.Set();
        }

        public void Close()
        {
            connection.C();
        }

        internal void Suspend()
        {
            connection.L();
        }

        internal void Resume()
        {
            connection.E();
        }

        private void OnSessionEnded()
        {
            host.A();
            host.Navigator.OpenRoute(StringTable.GetString93());

            Close();
        }

        private void OnVehicleSelected(int h)
        {
            host.A(h);
            host.Navigator.OpenRoute(StringTable.GetString93());
        }

        private void OnSelectionChanged(HashSet<int> h)
        {
            connection.A(h);
        }

        public void SubscribeSelection()
        {
            connection.A(new SelectionCallback(host.A));
            host.A(OnSelectionChanged);
        }

        public void UnsubscribeSelection()
        {
            connection.a(new SelectionCallback(host.A));
            host.a(OnSelectionChanged);
        }
    }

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
