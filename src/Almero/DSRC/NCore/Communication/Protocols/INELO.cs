/*
 * Answers a semicolon-delimited text protocol built on the shared ServerUserList. A frame whose
 * first field equals CMDAuth logs a card in. Any other frame carries a timestamp in field 0 and a
 * session id in field 1, and is answered with up to 20 stored vehicles. CreateResponse is the
 * entry point: it sends login frames to HandleLogin, checks the session with CheckUser, and
 * reaches ReadVehicles through HandleRequest, which formats each vehicle with FormatVehicle.
 * CreateRequest builds the matching client frames, and FromFrame parses one vehicle record back.
 */
using Almero.DSRC.NCore.Communication.Models;
using Almero.Utils;
using Almero.Utils.Time;
using NLog;
using System;
using System.Linq;
using System.Text;

// ReSharper disable HeapView.BoxingAllocation
// ReSharper disable CheckNamespace
// ReSharper disable CommentTypo

namespace Almero.DSRC.NCore.Communication.Protocols
{
    // ReSharper disable once InconsistentNaming
    [Obsolete]
    public class INELO
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// CreateResponse uses this encoding to turn every reply string into bytes.
        /// </summary>
        private static Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// ProtocolName returns this field. It is written into each ServerUser's Protocol and
        /// compared against it, so changing it changes which sessions count as belonging to this
        /// protocol.
        /// </summary>
        public static string Name = Strings.StringTable.GetString87();
        public static readonly string CMDAuth = Strings.StringTable.GetString88();
        public static readonly string CMDGET = Strings.StringTable.GetString89();
        /// <summary>
        /// Both separators are the same character, so request frames and vehicle records split the
        /// same way.
        /// </summary>
        public static readonly char SEPARATORRTM = ';';
        public static readonly char SEPARATORFRAME = ';';
        private AppData _data;

        public string ProtocolName => Name;

        public INELO(AppData data)
        {
            _data = data;
        }

        /// <summary>
        /// Writes "id;encryptedHex;securityHex;creationSeconds", so the record always has four
        /// fields. For a null vehicle the last three fields are empty: an id of 5 gives "5;;;".
        /// </summary>
        internal string FormatVehicle(int id, Vehicle vehicle)
        {
            var builder = new StringBuilder();
            builder.Append($"{id}{SEPARATORRTM}");
            if (vehicle != null)
            {
                var encrypted = Hex.ToString(vehicle.Encrypted);
                var security = Hex.ToString(vehicle.Security);
                builder.Append($"{encrypted}{SEPARATORRTM}");
                builder.Append($"{security}{SEPARATORRTM}");
                builder.Append(vehicle.CreationTime.TotalSeconds);
            }
            else
            {
                builder.Append($"{string.Empty}{SEPARATORRTM}");
                builder.Append($"{string.Empty}{SEPARATORRTM}");
                builder.Append($"{string.Empty}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Expects the FormatVehicle layout. Field 0 is ignored, fields 1 and 2 are hex, and field
        /// 3 is seconds. A null or empty input, too few fields, or a field that fails to parse all
        /// yield null instead of an exception.
        /// </summary>
        public Vehicle FromFrame(string Data)
        {
            Vehicle vehicle;
            if (!string.IsNullOrEmpty(Data))
            {
                try
                {
                    var strings = Data.Split(SEPARATORRTM);
                    var builder = new Vehicle.Builder(Strings.StringTable.GetString70(),
                        new UnixTime((uint) Convert.ToInt64(strings[3])),
                        Hex.ToBytes(strings[1]), Hex.ToBytes(strings[2]));
                    vehicle = builder.Build();
                }
                catch (Exception)
                {
                    vehicle = null;
                }
            }
            else
            {
                return null;
            }

            return vehicle;
        }

        /// <summary>
        /// Looks up field 1 as a session id and returns its index in ServerUserList, or a negative
        /// value (logged as a warning) when the session is unknown. A request with no separator
        /// throws here; CreateResponse catches that and returns null.
        /// </summary>
        public int CheckUser(string Request)
        {
            var strings = Request.Split(SEPARATORFRAME);
            var id = ServerUserList.Instance.IndexOfSession(strings[1]);
            if (id < 0)
            {
                Logger.Warn(Strings.StringTable.GetString71() + strings[1]);
            }
            return id;
        }

        /// <summary>
        /// Field 1 is the card. The method returns whatever Authenticate produces for that user, or
        /// an empty string if any step throws.
        /// </summary>
        internal string HandleLogin(string Request)
        {
            string result;
            try
            {
                var strings = Request.Split(SEPARATORFRAME);
                var id = ServerUserList.Instance.IndexOfCard(strings[1]);
                Logger.Trace(Strings.StringTable.GetString72(), Strings.StringTable.GetString73() +
                             id + Strings.StringTable.GetString74() +
                             ServerUserList.Instance.Count);
                // Clears the session of every user already bound to this protocol name, including
                // the card's own entry, before the card is authenticated. As a result the new
                // login leaves no older session of this protocol in place.
                for (int index = 0; index < ServerUserList.Instance.Count; index++)
                {
                    if (!string.IsNullOrEmpty(ServerUserList.Instance[index].SessionId) &&
                        ServerUserList.Instance[index].Protocol == ProtocolName)
                    {
                        Logger.Info(Strings.StringTable.GetString75(),
                            ServerUserList.Instance[index].ToLog());
                        ServerUserList.Logger.Info(
                            $"{Strings.StringTable.GetString76()}{ProtocolName}{Strings.StringTable.GetString40()}{ServerUserList.Instance[index].ToLog()}");
                        ServerUserList.Instance[index].SessionClear();
                    }
                }

                // A known card reuses its existing list entry; an unknown card gets a new
                // ServerUser appended to the shared list.
                if (id >= 0)
                {
                    var clientServerUser = ServerUserList.Instance[id].Authenticate();
                    ServerUserList.Instance[id].Protocol = ProtocolName;
                    Logger.Info(Strings.StringTable.GetString77(),
                        ServerUserList.Instance[id].ToLog());
                    ServerUserList.Logger.Info($"{Strings.StringTable.GetString78()}{ProtocolName}{Strings.StringTable.GetString40()}{ServerUserList.Instance[id].ToLog()}");
                    result = clientServerUser;
                }
                else
                {
                    var item = new ServerUser(strings[1]);
                    var clientServerUser =
                        item.Authenticate();
                    item.Protocol = ProtocolName;
                    ServerUserList.Instance.Add(item);
                    Logger.Info(Strings.StringTable.GetString79(),
                        item.ToLog());
                    ServerUserList.Logger.Info(
                        $"{Strings.StringTable.GetString80()}{ProtocolName}{Strings.StringTable.GetString40()}{item.ToLog()}");
                    result = clientServerUser;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, Strings.StringTable.GetString72());
                result = string.Empty;
            }

            return result;
        }
        
        /// <summary>
        /// Field 0 is parsed as unix seconds, and up to 20 vehicles from that time to UnixTime.Max
        /// are fetched. Each vehicle is written with id 1, followed by the GetString81 text, and
        /// trailing '\n' characters are trimmed from the joined result.
        /// </summary>
        internal string ReadVehicles(string request, out AntennaStatus antennaStatus)
        {
            var timestamp = new UnixTime((uint)Convert.ToInt64(request.Split(SEPARATORFRAME)[0]));
            var builder = new StringBuilder();
            var vehicles = _data.StorageProvider.GetVehicles(timestamp, UnixTime.Max, 20);
            if (vehicles.Count() > 0)
            {
                foreach (var vehicle in vehicles)
                {
                    builder.Append(this.FormatVehicle(1, vehicle) + Strings.StringTable.GetString81());
                }
            }
            else
            {
                // With no vehicles, the reply is a single empty record whose id field carries the
                // numeric antenna status.
                builder.Append(this.FormatVehicle((int) _data.AntennaStatus, null));
            }
            // The out value is set on both paths; HandleRequest discards it.
            antennaStatus = _data.AntennaStatus;
            return builder.ToString().TrimEnd('\n');
        }

        /// <summary>
        /// An unknown session yields an empty string. When called from CreateResponse, the session
        /// has already been checked once by CheckUser.
        /// </summary>
        internal string HandleRequest(string request)
        {
            var id = CheckUser(request);
            if (id >= 0)
            {
                Logger.Trace(Strings.StringTable.GetString82() + request);
                ServerUserList.Logger.Trace(
                    $"{Strings.StringTable.GetString83()}{ProtocolName}{Strings.StringTable.GetString40()}{ServerUserList.Instance[id].ToLog()}");
                return ReadVehicles(request, out var _);
            }
            return string.Empty;
        }

        /// <summary>
        /// Any frame starting with CMDAuth is accepted, whatever follows. Otherwise the frame is
        /// accepted only when field 1 names a session whose Protocol equals this protocol name. A
        /// single-field frame gives false.
        /// </summary>
        public bool CheckProtocol(string Request)
        {
            try
            {
                var strings = Request.Split(SEPARATORFRAME);
                if (strings[0] == CMDAuth)
                {
                    return true;
                }
                if (strings.Length > 1)
                {
                    int id = ServerUserList.Instance.IndexOfSession(strings[1]);
                    if (id >= 0)
                        return ServerUserList.Instance[id].Protocol == ProtocolName;
                }

                return false;
            }
            catch (Exception e)
            {
                Logger.Warn(e, Strings.StringTable.GetString84());
                return false;
            }
        }

        /// <summary>
        /// While the shared list's IsSuperUser flag is set, every request gets the same fixed
        /// reply. A null return means an unknown session or an exception. A failed login returns a
        /// zero-length array, because HandleLogin returns an empty string.
        /// </summary>
        public byte[] CreateResponse(string Request)
        {
            if (ServerUserList.Instance.IsSuperUser)
                return encoding.GetBytes(Strings.StringTable.GetString85());
            try
            {
                var strings = Request.Split(SEPARATORFRAME);
                if (CMDAuth == (strings[0]))
                {
                    return encoding.GetBytes(HandleLogin(Request));
                }
                if (CheckUser(Request) < 0)
                    return null;
                return encoding.GetBytes(HandleRequest(Request));
            }
            catch (Exception e)
            {
                Logger.Warn(e, Strings.StringTable.GetString86());
                return null;
            }
        }

        /// <summary>
        /// For auth, Params[0] is the card. For get, Params[0] is the timestamp and Params[1] the
        /// session, matching the field positions read by ReadVehicles and CheckUser. Any other
        /// command gives an empty string, and too few Params throws.
        /// </summary>
        public string CreateRequest(string CMD, params string[] Params)
        {
            if (CMD == CMDAuth)
            {
                return $"{CMDAuth}{SEPARATORFRAME}{Params[0]}";
            }
            if (CMD == CMDGET)
            {
                return $"{Params[0]}{SEPARATORFRAME}{Params[1]}";
            }

            return string.Empty;
        }
    }
}
