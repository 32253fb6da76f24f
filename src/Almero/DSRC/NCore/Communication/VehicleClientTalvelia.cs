using System;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.Communication.Models;
using Almero.Colloquium.Client;
using Almero.Utils.Time;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.DSRC.NCore.Communication.Serdes;
using App.Strings2;
using NLog;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// Implementation of device used for DSRC communication.
    /// </summary>
    public class VehicleClientTalvelia : IVehicleClient
    {
        /// <summary>
        /// Class "private" logger that is reported on each statement.
        /// </summary>
        public readonly static Logger Logger = LogManager.GetCurrentClassLogger();
        private string sessionId;

        /// <summary>
        /// Gets or sets the sesion id from the server.
        /// </summary>
        public string SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }

        /// <summary>
        /// First server application version that accepts milliseconds in data requests.
        /// </summary>
        private static readonly Version MillisecondsSupportVersion = new Version(2, 5, 0);
        private PresTacho.AppInfo.ApplicationInfo applicationInfo;

        /// <summary>
        /// Client instance.
        /// </summary>
        internal StringClient Client;

        /// <summary>
        /// Disposes the string client.
        /// </summary>
        public void Dispose()
        {
            Client.Dispose();
        }

        /// <summary>
        /// Action that is called in case of server error from the client connection.
        /// </summary>
        public Action<int> OnSessionLimitExceeded { get; set; }

        /// <summary>
        /// Action that is called in case if the connected client is refused to connect to the device.
        /// </summary>
        public Action OnPermissionError { get; set; }

        /// <summary>
        /// Vraća serverski timestamp.
        /// </summary>
        private uint timestamp;

        /// <summary>
        /// Gets the unfiform time from the server.
        /// </summary>
        public uint Timestamp
        {
            // Set only by a successful Authenticate.
            get { return timestamp; }
            private set { timestamp = value; }

        }

        /// <summary>
        /// Indikator povezanosti sa serverskom komponentom.
        /// </summary>
        public bool IsClientConnected { get => Client?.Connected ?? false; }

        /// <summary>
        /// Check if it is a permission error or not from the given message.
        /// </summary>
        /// <param name="m">message to check.</param>
        /// <returns>is it a permission error.</returns>
        private bool CheckForError(Message m)
        {
            // A permission error is a body of exactly one element equal to the error text. It is
            // checked before the session-limit test, which reads the same first element.
            return m.ContainsBody && m.Body.Length == 1 && StringTable.GetString1().Equals(m.Body[0]);
        }

        /// <summary>
        /// Check if the incomming message reports that the session limit is exceeded.
        /// </summary>
        /// <param name="m">message to check</param>
        /// <returns>is the session limit exceeded.</returns>
        private static bool IsSessionLimit(Message m)
        {
            return m.ContainsBody && StringTable.GetString2().Equals(m.Body[0]);
        }

        /// <summary>
        /// Message protocol implementation.
        /// </summary>
        private TALVELIA protocol = new TALVELIA();

        /// <summary>
        /// Client's constructor: This does not connects the client to the server.
        /// </summary>
        /// <param name="Address">destination address.</param>
        /// <param name="Port">destination port.</param>
        public VehicleClientTalvelia(string Address, int Port)
        {
            Client = new StringClient(Address, Port);
        }

        /// <summary>
        /// Send card id for authentication, download the session id to the client.
        /// </summary>
        /// <param name="CardId">card id to be sent.</param>
        /// <param name="Timeout">communication timeout.</param>
        /// <returns>communication status.</returns>
        public bool Authenticate(string CardId, int Timeout)
        {
            Logger.Trace(StringTable.GetString3());
            // Any earlier session is ended first. Logout disconnects and clears SessionId, so each
            // login starts on a fresh connection. This also runs when CardId is empty.
            Logout(Timeout);

            if (string.IsNullOrEmpty(CardId)) return false;

            try
            {
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (!Client.Connected)
                {
                    return false;
                }

                Client.Send(protocol.CreateRequest(Command.AUTHENTICATE.ToString(), CardId));

                string response = Client.Receive(Timeout);

                if (string.IsNullOrEmpty(response))
                {
                    Logger.Trace(StringTable.GetString5());
                    return false;
                }

                Message m = new Message(response);

                // A reply for another protocol or command falls through to the final return false.
                if (m.Protocol == Protocol.TALVELIA && m.Command == Command.AUTHENTICATE)
                {
                    if (CheckForError(m))
                    {
                        OnPermissionError?.Invoke();
                        Client.Disconnect();
                        return false;
                    }

                    if (IsSessionLimit(m))
                    {
                        // The second body element is the connected user count. If it is missing or
                        // not a number, 0 is passed.
                        int users = int.TryParse(m.Body.ElementAtOrDefault(1), out int result) ? result : 0;

                        OnSessionLimitExceeded?.Invoke(users);

                        Client.Disconnect();
                        return false;
                    }

                    Logger.Trace(StringTable.GetString4());
                    // Body[0] is the session id and Body[1] the server timestamp. A missing or
                    // non-numeric timestamp throws, is caught below, and the login returns false.
                    SessionId = m.Body[0];
                    Timestamp = uint.Parse(m.Body[1]);

                    return true;
                }


            }
            catch (Exception ex)
            {
                Logger.Error(ex, StringTable.GetString6());
                return false;
            }

            return false;
        }

        /// <summary>
        /// Logs out from the server if it is authenticated, deletes the session id.
        /// </summary>
        /// <param name="Timeout">communication timeout.</param>
        public void Logout(int Timeout)
        {
            // Without a session nothing is sent, and the connection is left as it is.
            if (string.IsNullOrEmpty(SessionId))
            {
                return;
            }


            Logger.Trace(StringTable.GetString7());

            try
            {
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (!Client.Connected)
                {
                    return;
                }

                Client.Send(protocol.CreateRequest(Command.LOGOUT.ToString(), SessionId));

                string response = Client.Receive(Timeout);

                if (string.IsNullOrEmpty(response))
                {
                    return;
                }
                else
                {
                    Logger.Trace(StringTable.GetString8());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, StringTable.GetString9());
            }
            finally
            {
                // This runs on every path past the session check, including no connection and
                // failure, so the client is always disconnected and the session id cleared.
                Client?.Disconnect();
                SessionId = string.Empty;
            }
        }

        /// <summary>
        /// Unused function, use DownloadData(..) for communication purposes.
        /// </summary>
        /// <param name="Start">time to start from.</param>
        /// <param name="Timeout">maximum timeout for communication.</param>
        /// <param name="Images">should the images be downloaded.</param>
        public Vehicle[] GetRTMDatas(DateTime Start, int Timeout, bool Images)
        {
            throw new NotSupportedException();
        }

        public PresTacho.AppInfo.ApplicationInfo GetApplicationId(int timeout)
        {
            try
            {
                if (!Client.Connected)
                {
                    Client.Connect(timeout);
                }

                if (Client.Connected)
                {
                    // The request carries no session id.
                    Client.Send(protocol.CreateRequest(Command.APP_INFO.ToString(), null));

                    string response = Client.Receive(timeout);

                    if (string.IsNullOrEmpty(response))
                        return null;
                    else
                    {
                        Message msg = new Message(response);

                        if (msg.ContainsBody)
                        {
                            // The first character of the version text is skipped before parsing.
                            // An empty element makes Substring throw, which is logged and gives
                            // null. An unparsable version gives info with a null version.
                            bool valid = Version.TryParse(msg.Body[0].Substring(1), out var version);

                            // The result is cached for DownloadData, which picks the time format
                            // from it. A failed call leaves the previous value in place.
                            applicationInfo = new PresTacho.AppInfo.ApplicationInfo(valid ? version : null);

                            return applicationInfo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, StringTable.GetString621());
            }

            return null;
        }

        /// <summary>
        /// Returns null on no connection, rejection or exception. Returns an empty MessageData for
        /// an empty reply, a reply for another protocol or command, or a reply without a body.
        /// </summary>
        public MessageData DownloadData(DateTime Start, int Timeout, bool Images)
        {
            AntennaStatus status = AntennaStatus.UNKNOWN;

            Logger.Trace(StringTable.GetString10());

            try
            {
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (Client.Connected)
                {
                    List<Vehicle> results = new List<Vehicle>();
                    // Images selects both the command and whether each vehicle line carries a
                    // thumbnail field.
                    Command command = Images ? Command.GET_DATA_AND_IMAGES : Command.GET_DATA;

                    UnixTime uxt = new UnixTime(Start);

                    // Until GetApplicationId has succeeded, and for servers below 2.5.0, requests
                    // and replies use seconds only.
                    bool oldApp = applicationInfo == null || applicationInfo.Version < MillisecondsSupportVersion;

                    // Arguments are sent in this order: session id, Unix seconds, then the
                    // millisecond part for newer servers only.
                    var arguments = new List<string>()
                    {
                       SessionId,
                       uxt.TotalSeconds.ToString(),
                    };

                    if (!oldApp)
                    {
                        arguments.Add(uxt.Millisecond.ToString());
                    }

                    Client.Send(protocol.CreateRequest(command.ToString(), arguments.ToArray()));

                    string response = Client.Receive(Timeout);

                    if (string.IsNullOrEmpty(response))
                    {
                        return new MessageData();
                    }

                    Logger.Trace(StringTable.GetString11());

                    Message m = new Message(response);

                    if (m.Protocol == Protocol.TALVELIA && m.Command == command)
                    {
                        if (CheckForError(m))
                        {
                            OnPermissionError?.Invoke();
                            Client.Disconnect();
                            return null;
                        }

                        if (m.ContainsBody)
                        {
                            // Body[0] is the antenna status. int.Parse throws on a non-number, and
                            // Enum.ToObject accepts values that AntennaStatus does not define.
                            status = (AntennaStatus)Enum.ToObject(typeof(AntennaStatus), int.Parse(m.Body[0]));

                            // The reply is parsed with the same oldApp flag as the request, so its
                            // times are read in the unit that was asked for.
                            RtmSerdes deserializer = new RtmSerdes(Images, new PictureSerdes(), oldApp);

                            Logger.Trace(StringTable.GetString12());

                            // Every further element is one vehicle. A single malformed vehicle
                            // throws, and the whole download returns null.
                            foreach (string s in m.Body.Skip(1))
                            {
                                results.Add(deserializer.Deserialize(s));
                            }

                            return new MessageData(status, results);
                        }
                        else
                        {
                            return new MessageData();
                        }
                    }

                    return new MessageData();
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, StringTable.GetString13());

                return null;
            }
        }

        /// <summary>
        /// Učitava slike sa prosleđene vožnje.
        /// </summary>
        /// <param name="Id">Identifikator vožnje.</param>
        /// <param name="Timeout">Timeout povezivanja i učitavanja slike.</param>
        /// <returns>Pročitana slika sa vožnje.</returns>
        public List<byte[]> GetImage(RideId Id, int Timeout)
        {
            // A null id returns null without touching the connection.
            if (Id == null)
            {
                return null;
            }

            try
            {
                Logger.Trace(StringTable.GetString14());
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (!Client.Connected)
                {
                    return null;
                }

                Client.Send(protocol.CreateRequest(Command.GET_IMAGES.ToString(), SessionId, Id.ToString()));

                string response = Client.Receive(Timeout);

                if (string.IsNullOrEmpty(response))
                {
                    Logger.Trace(StringTable.GetString17());
                    return null;
                }

                Message m = new Message(response);

                Logger.Trace(StringTable.GetString15());

                if (m.Protocol == Protocol.TALVELIA && m.Command == Command.GET_IMAGES)
                {
                    Logger.Trace(StringTable.GetString16());

                    if (CheckForError(m))
                    {
                        OnPermissionError?.Invoke();
                        Client.Disconnect();
                        return null;
                    }

                    PictureSerdes deserializer = new PictureSerdes();

                    List<byte[]> resultImages = new List<byte[]>();
                    // Each body element is one Base64 image. An empty element adds a null entry,
                    // so list positions still match the reply.
                    foreach (string ss in m.Body)
                    {
                        byte[] image = deserializer.Deserialize(ss);
                        resultImages.Add(image);
                    }

                    return resultImages;
                }

                // A reply for another protocol or command gives null.
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, StringTable.GetString18());
                return null;
            }
        }
    }
}
