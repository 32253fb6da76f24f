/*
 * Connects to a remote vehicle server, downloads vehicle records and decodes each one through a
 * local tachograph card reader into a reading that can be saved as PDF reports and JPEG images. A
 * session runs Connect (validate address, authenticate, read the server clock offset), then
 * SubscribeReaderEvents to reset per-session state, then repeated DownloadData calls whose batches
 * pass through a concurrent queue to ProcessVehicle. loginLock serialises calls on the shared
 * client, and processLock serialises card-reader calls. A one-shot timer replays the last
 * successful card request after 180 idle seconds, and each replay restarts it.
 */
namespace PresTacho.Controls
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Timers;
    using App.Core;
    using App.Strings2;
    using Almero.DSRC.NCore.Communication;
    using Almero.DSRC.NCore.Communication.Models;
    using Almero.DSRC.NCore.RTM;
    using Almero.Reader;
    using Almero.Reader.Cards;
    using Almero.Utils.Time;
    using NLog;
    using PresTacho.AppInfo;
    using PresTacho.Models;

    internal class DownloadService : ISessionController, DeviceConnection
    {
        private const string ReportsPath = "Reports";
        private const string DumpPath = "Dump";
        private const string TimestampDateTimeFormat = "yyyy_MM_dd";
        private const int FirstRetryAttempt = 1;
        private const int MaxRetryAttempts = 2;

        public static readonly int MaxRecords = 1500;

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private ApplicationInfo appInfo;
        private TachoReader reader;
        private CardIdentification cardId;
        private ApplicationIdentification appId;
        private int historyMinutes;
        private ConcurrentQueue<IList<Vehicle>> downloadedVehiclesQueue;
        private event Action errorOccurred;
        private event Action dataAvailableInQueue;
        private event SelectionCallback SessionLimitExceeded;
        /// <summary>
        /// One-shot timer: ProcessRequest stops it while the reader is busy and starts it again
        /// afterwards, so it fires only after 180 seconds without card traffic.
        /// </summary>
        private readonly Timer dumpTimer;
        /// <summary>
        /// Last request the card decoded successfully; the idle timer replays it, and nothing is
        /// replayed until one has succeeded.
        /// </summary>
        private byte[] lastRequest;
        public IVehicleClient vehicleClient;
        private ReadingCollection readings;
        private TachoReading currentRecord;
        private Action permissionErrorHandler;
        private Authority authority;
        private int sleep;
        private readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        /// <summary>
        /// Guards every call on vehicleClient (authenticate, download, logout, image fetch) so they
        /// never overlap on one connection.
        /// </summary>
        private readonly object loginLock = new object();
        private ResourceManager langResourceInstance = PresTacho.LanGen.Strings.ResourceManager;
        private AttemptTracker attempts = new AttemptTracker();
        /// <summary>
        /// Serialises card-reader access between ProcessVehicle and the idle-timer replay.
        /// </summary>
        private object processLock = new object();
        /// <summary>
        /// Local UTC minus server time, measured at authentication; subtracting it turns a local
        /// time into the server's clock.
        /// </summary>
        private TimeSpan serverTimeLead = TimeSpan.Zero;
        /// <summary>
        /// Lower bound for the next download; it only moves forward in DownloadData, and SyncClock
        /// resets it.
        /// </summary>
        private DateTime lastDownloadTime = DateTime.MinValue;
        private readonly TimeStore timeStore = new TimeStore();
        private readonly object lastDownloadLock = new object();
        private Configuration configuration = Configuration.Default;
        private CounterState counters = new CounterState();

        public DownloadService()
        {
            dumpTimer = new Timer { Interval = TimeSpan.FromSeconds(180).TotalMilliseconds, Enabled = false, AutoReset = false };
            dumpTimer.Elapsed += DumpingTimerHandler;
        }

        private string GetReportsDirectory()
        {
            return Path.Combine(AppPaths.GetExecutableDirectory(), StringTable.GetString572());
        }

        internal string GetTransitDirectory()
        {
            return Path.Combine(AppPaths.GetExecutableDirectory(), StringTable.GetString573());
        }

        public int GetMaxClockDrift()
        {
            return 5;
        }

        public ApplicationInfo GetAppInfo()
        {
            return appInfo;
        }

        public TachoReader GetReader()
        {
            return reader;
        }

        public void SetReader(TachoReader value)
        {
            reader = value;
        }

        public CardIdentification GetCardIdentification()
        {
            return cardId;
        }

        public void SetCardIdentification(CardIdentification value)
        {
            cardId = value;
        }

        public ApplicationIdentification GetApplicationIdentification()
        {
            return appId;
        }

        public void SetApplicationIdentification(ApplicationIdentification value)
        {
            appId = value;
        }

        public int GetHistoryMinutes()
        {
            return historyMinutes;
        }

        public void SetHistoryMinutes(int value)
        {
            historyMinutes = value;
        }

        public ResourceManager GetResources()
        {
            return langResourceInstance;
        }

        public void SetResources(ResourceManager value)
        {
            langResourceInstance = value;
        }

        public void AddErrorHandler(Action handler)
        {
            errorOccurred += handler;
        }

        public void RemoveErrorHandler(Action handler)
        {
            errorOccurred -= handler;
        }

        public void AddVehicleAddedHandler(Action handler)
        {
            dataAvailableInQueue += handler;
        }

        public void RemoveVehicleAddedHandler(Action handler)
        {
            dataAvailableInQueue -= handler;
        }

        public void AddSessionLimitHandler(SelectionCallback handler)
        {
            SessionLimitExceeded += handler;
        }

        public void RemoveSessionLimitHandler(SelectionCallback handler)
        {
            SessionLimitExceeded -= handler;
        }

        public DateTime GetLastSync()
        {
            return lastDownloadTime;
        }

        private void SetLastSync(DateTime value)
        {
            lastDownloadTime = value;
        }

        public TimeStore GetTimeStore()
        {
            return timeStore;
        }

        public Configuration GetConfiguration()
        {
            return configuration;
        }

        public void SetConfiguration(Configuration value)
        {
            configuration = value;
        }

        public List<FilterLevels> GetFilterLevels()
        {
            return GetConfiguration().FilterLevels;
        }

        public void SetFilterLevels(List<FilterLevels> value)
        {
            GetConfiguration().FilterLevels = value;
        }

        public SimpleLimits GetLimiter()
        {
            return GetConfiguration().Limiter;
        }

        public void SetLimiter(SimpleLimits value)
        {
            GetConfiguration().Limiter = value;
        }

        public ReadingCollection GetVehicles()
        {
            return readings;
        }

        private void SetReadings(ReadingCollection value)
        {
            readings = value;
        }

        public TachoReading GetCurrentRecord()
        {
            return currentRecord;
        }

        public void SetCurrentRecord(TachoReading value)
        {
            currentRecord = value;
        }

        /// <summary>
        /// Any exception while the reader state is checked counts as not initialised rather than
        /// reaching the caller.
        /// </summary>
        public bool IsInitialized()
        {
            try
            {
                return GetReader()?.IsInitialized ?? false;
            }
            catch
            {
                return false;
            }
        }

        public void ResetAttempts()
        {
            attempts.Reset();
        }

        public List<AttemptTracker.Attempt> GetAttempts()
        {
            return attempts.GetAttempts();
        }

        /// <summary>
        /// Reads the application id first and rejects company and driver cards before the card id
        /// and authority are replaced, so a rejected card leaves the previous card id and authority
        /// set.
        /// </summary>
        public void PrepareCard()
        {
            SetApplicationIdentification(GetReader().GetAppId());
            if (GetApplicationIdentification().TypeOfTachographCard == TypeOfTachographCardId.COMPANY || GetApplicationIdentification().TypeOfTachographCard == TypeOfTachographCardId.DRIVER)
            {
                throw new InvalidCardException();
            }
            SetCardIdentification(GetReader().GetCardId());
            SetAuthority(new Authority(GetCardIdentification(), GetApplicationIdentification()));
        }

        /// <summary>
        /// Saves the current record's images as JPEG files in a folder named by its local date,
        /// under three names built from the report file name.
        /// </summary>
        public void SaveImages()
        {
            string reportsDirectory = GetReportsDirectory();
            DateTime time = ((DateTime)GetCurrentRecord().Time).ToLocalTime();
            DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(reportsDirectory, time.ToString(StringTable.GetString574())));
            string fileName = BuildFileName(GetCurrentRecord());
            string basePath = Path.Combine(folder.FullName, fileName);
            List<string> fileNames = new List<string>();
            fileNames.Add(basePath + StringTable.GetString575());
            fileNames.Add(basePath);
            fileNames.Add(basePath + StringTable.GetString576());
            IEnumerable<string> paths = fileNames.Select(path => path + StringTable.GetString620());
            TachoReading record = GetCurrentRecord();
            // Decoded image parts come first; the record's main Image, if set, is inserted at
            // index 0 ahead of them.
            List<Image> images = record?.imageParts?.Select(part => part.ToImage()).ToList() ?? new List<Image>();
            if (GetCurrentRecord().Image != null)
            {
                images.Insert(0, GetCurrentRecord().Image);
            }
            // Zip stops at the shorter sequence, so at most three images are written: e.g. a main
            // image plus three parts saves only the first three, and a single image saves only the
            // first name.
            foreach (var (image, path) in images.Zip(paths, (image, path) => (image, path)))
            {
                image.Save(path, ImageFormat.Jpeg);
            }
        }

        public Action GetPermissionErrorHandler()
        {
            return permissionErrorHandler;
        }

        public void SetPermissionErrorHandler(Action value)
        {
            permissionErrorHandler = value;
        }

        public Authority GetAuthority()
        {
            return authority;
        }

        private void SetAuthority(Authority value)
        {
            authority = value;
        }

        public int GetSleep()
        {
            return sleep;
        }

        public void SetSleep(int value)
        {
            sleep = value;
        }

        public CounterSet GetCounters()
        {
            return counters;
        }

        public bool IsClientConnected()
        {
            return vehicleClient?.IsClientConnected ?? false;
        }

        public HashSet<int> GetSortingOrder()
        {
            return GetConfiguration().SortingOrder;
        }

        public void SetSortingOrder(HashSet<int> value)
        {
            GetConfiguration().SortingOrder = value;
        }

        /// <summary>
        /// The address must be non-empty and match the pattern from the string table, and the port
        /// must be between 1 and 65535.
        /// </summary>
        private void ValidateAddress(string address, int port)
        {
            Regex pattern = new Regex(StringTable.GetString577());
            if (string.IsNullOrEmpty(address) || !pattern.IsMatch(address))
            {
                throw new InvalidAddressException();
            }
            if (port <= 0 || port > System.Net.IPEndPoint.MaxPort)
            {
                throw new InvalidPortException();
            }
        }

        /// <summary>
        /// Builds a new client on every call, with permission and session-limit callbacks routed to
        /// this service's handlers, and reads the application info only after authentication
        /// succeeds.
        /// </summary>
        public bool Connect(string address, int port)
        {
            ValidateAddress(address, port);
            vehicleClient = new VehicleClientTalvelia(address, port) { OnPermissionError = HandlePermissionError, OnSessionLimitExceeded = HandleSessionLimitExceeded };
            try
            {
                bool authenticated = AuthenticateClient();
                if (authenticated)
                {
                    appInfo = vehicleClient.GetApplicationId(GetSleep());
                }
                return authenticated;
            }
            catch (ReadAbortedException)
            {
                appInfo = vehicleClient.GetApplicationId(GetSleep());
                throw;
            }
        }

        /// <summary>
        /// Logs in with the current card number (null if no card is prepared), then measures the
        /// server clock offset and seeds the download start time on first use.
        /// </summary>
        public bool AuthenticateClient()
        {
            bool authenticated;
            lock (loginLock)
            {
                authenticated = vehicleClient.Authenticate(GetCardIdentification()?.CardNumber, GetSleep());
            }
            if (authenticated)
            {
                try
                {
                    UnixTime serverTime = new UnixTime(vehicleClient.Timestamp);
                    // E.g. local 12:07 and server 12:00 gives a lead of +7 minutes, and Ceiling(7)
                    // is more than 5, so the session is aborted; a lead of -5.5 minutes rounds to
                    // -5 and passes.
                    serverTimeLead = UnixTime.UtcNow.Subtract(serverTime);
                    // The start time is set only before the first download, to server time minus
                    // the history window, and it keeps that value even if the drift check below
                    // throws.
                    if (GetLastSync() == DateTime.MinValue)
                    {
                        SetLastSync((DateTime)serverTime.AddMinutes(-GetHistoryMinutes()));
                    }
                    if (Math.Abs(Math.Ceiling(serverTimeLead.TotalMinutes)) > GetMaxClockDrift())
                    {
                        throw new ReadAbortedException(authenticated);
                    }
                }
                catch (NotImplementedException)
                {
                    SetLastSync((DateTime)UnixTime.UtcNow.AddMinutes(-GetHistoryMinutes()));
                }
            }
            return authenticated;
        }

        public void Logout()
        {
            vehicleClient.Logout(GetSleep());
        }

        /// <summary>
        /// The download runs under loginLock; the start time then moves to the newest CreationTime
        /// in the batch, but only forward, so a batch of older records never moves it back.
        /// </summary>
        public MessageData DownloadData()
        {
            MessageData data;
            lock (loginLock)
            {
                data = vehicleClient.DownloadData(GetLastSync(), GetSleep(), true);
            }
            if (data != null && !data.IsEmpty && data.Vehicles.Any())
            {
                DateTime newest = (DateTime)data.Vehicles.Max(vehicle => vehicle.CreationTime);
                lock (lastDownloadLock)
                {
                    if (newest > GetLastSync())
                    {
                        SetLastSync(newest);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Re-initialises the reader with its current protocol and prepares the card again before
        /// resending, to recover from a card or reader failure.
        /// </summary>
        private byte[] ReinitializeAndProcess(byte[] request)
        {
            GetReader().Init(GetReader().Protocol);
            PrepareCard();
            return GetReader().ProcessDSRC(request);
        }

        /// <summary>
        /// Sends a request to the card and makes up to two further tries, each with
        /// re-initialisation, before the last exception is passed on. The idle timer is restarted
        /// on both success and final failure.
        /// </summary>
        private byte[] ProcessRequest(byte[] request)
        {
            byte[] response = null;
            lock (processLock)
            {
                dumpTimer.Stop();
                try
                {
                    logger.Trace(StringTable.GetString578() + BitConverter.ToString(request));
                    response = GetReader().ProcessDSRC(request);
                }
                catch (Exception exception)
                {
                    for (int attempt = FirstRetryAttempt; attempt <= MaxRetryAttempts; attempt++)
                    {
                        logger.Warn(exception, string.Format(StringTable.GetString579(), attempt));
                        try
                        {
                            logger.Trace(StringTable.GetString580() + BitConverter.ToString(request));
                            response = ReinitializeAndProcess(request);
                            break;
                        }
                        catch (Exception retryException)
                        {
                            // Only the last retry's exception is passed on; earlier failures
                            // appear only in the warning log.
                            exception = retryException;
                            if (attempt == MaxRetryAttempts)
                            {
                                dumpTimer.Start();
                                throw;
                            }
                        }
                    }
                }
                dumpTimer.Start();
            }
            return response;
        }

        private TachoReading CreateUnprocessedReading(Vehicle vehicle)
        {
            return new TachoReadingBuilder(vehicle.Raw, new byte[0])
            {
                rideId = vehicle.Id,
                image = new ImageData(vehicle.Thumbnail).ToImage(),
                currentTime = vehicle.CreationTime,
                cardIdentification = GetCardIdentification()
            }.Build();
        }

        /// <summary>
        /// Invalid vehicles and card failures are counted and returned as readings with an empty
        /// response, so the batch continues; any other exception is logged as fatal and passed on.
        /// </summary>
        public TachoReading ProcessVehicle(Vehicle vehicle)
        {
            if (!vehicle.IsValid)
            {
                // The attempt is recorded with the counter value before it is incremented, so the
                // first invalid vehicle gets index 0.
                attempts.RecordInvalid(counters.InvalidCount, vehicle.CreationTime);
                counters.InvalidCount++;
                return CreateUnprocessedReading(vehicle);
            }
            byte[] request = vehicle.Raw;
            byte[] response;
            try
            {
                response = ProcessRequest(request);
            }
            catch (Exception exception)
            {
                if (exception is SmartCardException || exception is SmartCardReaderException)
                {
                    attempts.RecordFailure(counters.FailedCount, vehicle.CreationTime);
                    counters.FailedCount++;
                    logger.Info(exception, string.Concat(StringTable.GetString581(), BitConverter.ToString(vehicle.Encrypted), StringTable.GetString582(), BitConverter.ToString(vehicle.Security), StringTable.GetString583()));
                    return CreateUnprocessedReading(vehicle);
                }
                logger.Fatal(exception, string.Concat(StringTable.GetString584(), BitConverter.ToString(vehicle.Encrypted), StringTable.GetString582(), BitConverter.ToString(vehicle.Security), StringTable.GetString583()));
                throw;
            }
            logger.Info(StringTable.GetString585());
            counters.SuccessCount++;
            // Only a successful request becomes the one the idle timer replays.
            lastRequest = request;
            return new TachoReadingBuilder(request, response)
            {
                authority = GetAuthority(),
                rideId = vehicle.Id,
                image = new ImageData(vehicle.Thumbnail).ToImage(),
                filterLevels = new List<FilterLevels>(GetFilterLevels()),
                limits = GetLimiter(),
                currentTime = vehicle.CreationTime,
                cardIdentification = GetCardIdentification()
            }.Build();
        }

        /// <summary>
        /// The record is marked as manipulated on the calling thread before the PDF is written on a
        /// background task.
        /// </summary>
        public Task SaveRecordAsync(TachoReading record)
        {
            record.Manipulated = true;
            return Task.Factory.StartNew(() => SaveReport(record, GetReportsDirectory()));
        }

        private void SaveReport(TachoReading record, string baseDirectory)
        {
            DateTime time = ((DateTime)record.Time).ToLocalTime();
            string directory = Path.Combine(baseDirectory, time.ToString(StringTable.GetString574()));
            WriteReport(record, directory);
        }

        /// <summary>
        /// Creates the target folder if needed and writes the PDF under the sanitised file name
        /// with the report extension.
        /// </summary>
        private void WriteReport(TachoReading record, string directory)
        {
            DirectoryInfo folder = Directory.CreateDirectory(directory);
            ReportBuilder builder = new ReportBuilder(record, GetResources());
            string fileName = BuildFileName(record);
            fileName = Path.Combine(folder.FullName, fileName + StringTable.GetString586());
            builder.GeneratePdf(fileName);
        }

        /// <summary>
        /// Joins the description and the record's local time, then replaces every character not
        /// allowed in file names with '_'.
        /// </summary>
        public string BuildFileName(TachoReading record)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(record.Description);
            builder.Append(StringTable.GetString587());
            DateTime time = ((DateTime)record.Time).ToLocalTime();
            builder.Append(time.ToString(StringTable.GetString588()));
            return new string(builder.ToString().Select(ReplaceInvalidChar).ToArray());
        }

        /// <summary>
        /// Takes loginLock on a background thread so the image request does not overlap
        /// authentication or downloads on the shared client.
        /// </summary>
        public Task<List<byte[]>> LoadImagesAsync(TachoReading record)
        {
            return Task<List<byte[]>>.Factory.StartNew(() =>
            {
                lock (loginLock)
                {
                    return vehicleClient.GetImage(record.RideIdentifier, 10000);
                }
            });
        }

        public void ExportTransitMaps()
        {
            // The collection is copied with ToArray before filtering, so changes to it during the
            // slow PDF writes do not break enumeration.
            foreach (TachoReading record in GetVehicles().ToArray().Where(reading => reading.HasRtmData))
            {
                string date = record.Time.ToString(StringTable.GetString589());
                // Reports are grouped under the transit folder by date and then by the upper-cased
                // name that TransitMapper gives the record's status.
                string directory = Path.Combine(GetTransitDirectory(), date, TransitMapper.Instance[record.Status].ToUpper());
                WriteReport(record, directory);
            }
        }

        public void StartPolling()
        {
            dumpTimer.Start();
        }

        public void StopPolling()
        {
            dumpTimer.Stop();
        }

        public void InsertRecord(TachoReading record)
        {
            GetVehicles().Insert(0, record);
        }

        /// <summary>
        /// Converts a local cutoff to the server clock before removing readings: with a +7 minute
        /// lead, a cutoff of 12:07 becomes 12:00.
        /// </summary>
        public int RemoveOlderThan(UnixTime time)
        {
            time = new UnixTime(time.AsDateTime().Subtract(serverTimeLead));
            return GetVehicles().RemoveObsolete(time);
        }

        /// <summary>
        /// Starts a fresh session: clears attempts, disposes the previous readings, resets counters
        /// and the queue, and hooks card insert and remove events. The reader must already be set,
        /// and EnqueueVehicles needs the queue created here or in SyncClock.
        /// </summary>
        public void SubscribeReaderEvents()
        {
            attempts.Clear();
            if (vehicleClient != null)
            {
                vehicleClient.OnPermissionError = RaisePermissionError;
            }
            GetVehicles()?.Dispose();
            SetReadings(new ReadingCollection());
            counters = new CounterState();
            downloadedVehiclesQueue = new ConcurrentQueue<IList<Vehicle>>();
            GetReader().Reader.SmartCardRemove += OnCardRemoved;
            GetReader().Reader.SmartCardInsert += OnCardInserted;
        }

        /// <summary>
        /// The insert event returns at once; re-initialisation runs on a background task.
        /// </summary>
        private void OnCardInserted(IReader cardReader)
        {
            Task.Factory.StartNew(() => HandleCardInserted(cardReader));
        }

        /// <summary>
        /// Re-initialises the reader for the new card and logs the client out under loginLock; any
        /// failure is only logged as a warning.
        /// </summary>
        private void HandleCardInserted(IReader cardReader)
        {
            try
            {
                GetReader().Init(GetReader().Protocol);
                PrepareCard();
                lock (loginLock)
                {
                    vehicleClient.Logout(GetSleep());
                }
                logger.Info(string.Concat(StringTable.GetString590(), GetCardIdentification().CardNumber, StringTable.GetString591(), cardReader.Name));
            }
            catch
            {
                logger.Warn(StringTable.GetString592());
            }
        }

        /// <summary>
        /// Clears the card and application ids; the authority built by PrepareCard is kept.
        /// </summary>
        private void OnCardRemoved(IReader cardReader)
        {
            logger.Warn(StringTable.GetString593() + cardReader.Name);
            SetCardIdentification(null);
            SetApplicationIdentification(null);
        }

        /// <summary>
        /// Sets the time store and the download start time to the current server time, estimated as
        /// local UTC minus the lead, and discards any batches still waiting in the queue.
        /// </summary>
        public void SyncClock()
        {
            DateTime now = DateTime.UtcNow.Subtract(serverTimeLead);
            GetTimeStore().Update(new UnixTime(now));
            lock (lastDownloadLock)
            {
                SetLastSync(now);
            }
            logger.Debug(string.Format(StringTable.GetString594(), now));
            downloadedVehiclesQueue = new ConcurrentQueue<IList<Vehicle>>();
        }

        /// <summary>
        /// Subscribers are notified only after the batch is in the queue, so a handler that
        /// dequeues will find it.
        /// </summary>
        public void EnqueueVehicles(IList<Vehicle> vehicles)
        {
            downloadedVehiclesQueue.Enqueue(vehicles);
            dataAvailableInQueue?.Invoke();
        }

        public IList<Vehicle> DequeueVehicles()
        {
            return CommonExtensions.DequeueOrDefault(downloadedVehiclesQueue);
        }

        /// <summary>
        /// Replays the last request on the idle timer; smart-card errors are ignored, and any other
        /// failure raises the error event. ProcessRequest restarts the timer even when it throws.
        /// </summary>
        private void DumpingTimerHandler(object sender, ElapsedEventArgs args)
        {
            try
            {
                if (lastRequest != null)
                {
                    ProcessRequest(lastRequest);
                }
            }
            catch (Exception exception)
            {
                if (!(exception is SmartCardException))
                {
                    errorOccurred?.Invoke();
                }
            }
        }

        private void HandlePermissionError()
        {
            GetPermissionErrorHandler()?.Invoke();
        }

        private void HandleSessionLimitExceeded(int count)
        {
            SessionLimitExceeded?.Invoke(count);
        }

        private char ReplaceInvalidChar(char character)
        {
            if (!invalidFileNameChars.Contains(character))
            {
                return character;
            }
            return '_';
        }

        private void RaisePermissionError()
        {
            GetPermissionErrorHandler()?.Invoke();
        }
    }
}
