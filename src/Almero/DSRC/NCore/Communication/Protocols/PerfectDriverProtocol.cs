/*
 * Implements two server protocols that read vehicles from AppData.StorageProvider.
 * PerfectDriverProtocol is binary. CreateResponse strips the FrameCodec envelope, ProcessRequest
 * dispatches on the command byte, and the reply is wrapped again. Each inner reply starts with a
 * sync byte and the command (or Unknown for errors), carries the antenna status, and ends with an
 * XOR checksum of its own bytes, so a wrapped reply holds two checksums. TALVELIA is text-based:
 * it parses each request into a Message and tracks sessions through a SessionResolver. Both
 * protocols refuse most work while their IsSuperUser flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.Communication.Models;
using System.Text;
using Almero.DSRC.Snapshot;
using Almero.DSRC.Snapshot.Images;
using Almero.Utils.Time;
using NLog;

namespace Almero.DSRC.NCore.Communication.Protocols
{
	public class PerfectDriverProtocol : ISuperUser
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Matched against the second byte of an unwrapped request. Unknown is placed in the
		/// command position of every error reply.
		/// </summary>
		private enum CommandCode : int
        {
            Login        = 1,
            Status       = 2,
            ListVehicles = 3,
            GetImages    = 4,
            Version      = 5,
            Unknown      = 255,
        }


		/// <summary>
		/// Sent as the fourth byte of an error reply built by CreateError.
		/// </summary>
		private enum ReplyCode : int
        {
            Success = 0,
            Busy = 1,
            Reject = 2,
            Retry = 3,
            MissingData = 4,
            WrongPin = 5,
            NotFound = 6,
            Overflow = 7,
            BadChecksum = 8,
            Unsupported = 9,
            SuperUserLocked = 16,
        }
		
        /// <summary>
        /// First byte of every reply ProcessRequest builds.
        /// </summary>
        private const Byte CMD_SYNC = 66;
        private readonly int antennaId;
        private readonly ManagerConfig snapshotParams;
        private readonly AppData _serverData;
        /// <summary>
        /// Caps the vehicles per ListVehicles reply, which also keeps the count within the single
        /// byte it is written into.
        /// </summary>
        private const int GET_NEW_DATA_MAX_COUNT = 20;
        /// <summary>
        /// Compared with the ASCII text of a Login payload. Login rejects payloads that are not
        /// exactly six bytes, so a pin of any other length can never match.
        /// </summary>
        private readonly string pin;
        private readonly Frames.FrameCodec frameCodec = new Frames.FrameCodec();

        public string ProtocolName => Strings.StringTable.GetString99();

        /// <summary>
        /// serverData is required. A null snapshotConfigs is replaced by a default ManagerConfig,
        /// so snapshotParams is never null.
        /// </summary>
        public PerfectDriverProtocol(AppData serverData, string pin="123456", int antennaId = 0, ManagerConfig snapshotConfigs = null)
        {
            _serverData = serverData ?? throw new ArgumentNullException(Strings.StringTable.GetString100());
            this.pin = pin;

            this.antennaId = antennaId;
            snapshotParams = snapshotConfigs ?? new ManagerConfig();
        }
        
        /// <summary>
        /// Read afresh from the shared AppData each time a reply is built, then cast to a byte.
        /// </summary>
        private AntennaStatus ANTENNA => _serverData.AntennaStatus;

        private bool _isSuperUser;
        public bool IsSuperUser { get => _isSuperUser; set => _isSuperUser = value; }


		/// <summary>
		/// Builds a five-byte reply: sync, 255, antenna status, reply code, and the XOR of those
		/// four. For example, status 0 with NotFound (6) gives 66 ^ 255 ^ 0 ^ 6 = 187 as the last
		/// byte.
		/// </summary>
		private byte[] CreateError(ReplyCode errType)
        {
            var packet = new List<byte> {CMD_SYNC,(Byte)CommandCode.Unknown, (Byte)ANTENNA, (Byte)errType};
            var crc = Frames.Checksum.Xor(packet);
            packet.Add(crc);
            return packet.ToArray();
        }

		/// <summary>
		/// Byte 1 is the command, and the payload is bytes 2 to length-2, because the last byte is
		/// left out. A 9-byte request therefore gives a 6-byte payload. A request shorter than four
		/// bytes has no payload and gets MissingData, even for commands such as Status that ignore
		/// the payload.
		/// </summary>
		private byte[] ProcessRequest(byte[] request)
        {
            var cmd = request[1];
            var payload = request.Length > 3
                ? request.Skip(2).Take(request.Length - 3).ToArray()
                : null;
            var commandPayload = new List<Byte>();
            if (payload == null)
            {
                Logger.Warn(Strings.StringTable.GetString101());
                commandPayload.AddRange(CreateError(ReplyCode.MissingData));
            }
            else if (IsSuperUser)
            {
                commandPayload.AddRange(CreateError(ReplyCode.SuperUserLocked));
            }
            else if (cmd == (Byte)CommandCode.Version)
            {
                var protocolVersion = (Byte)1;
                var version = _serverData.Context.Version;
                var appVersion =
                    string.Format(Strings.StringTable.GetString102(), version.Major, version.Minor, version.Build);
                // Reply layout: sync, cmd, protocol version 1, length byte, then the UTF-8 text
                // and the XOR. appVersion.Length counts characters, which matches the byte count
                // only when the text is ASCII.
                commandPayload.Add(CMD_SYNC);
                commandPayload.Add(cmd);
                commandPayload.Add(protocolVersion);
                commandPayload.Add((Byte) appVersion.Length);
                commandPayload.AddRange(Encoding.UTF8.GetBytes(appVersion));
                var crc = Frames.Checksum.Xor(commandPayload);
                commandPayload.Add(crc);
            }
            else if (cmd == (Byte)CommandCode.Login)
            {
                if (payload.Length != 6)
                {
                    commandPayload.AddRange(CreateError(ReplyCode.MissingData));
                }
                else
                {
                    var authPin = Encoding.ASCII.GetString(payload);
                    if (!pin.Equals(authPin))
                    {
                        commandPayload.AddRange(CreateError(ReplyCode.WrongPin));
                    }
                    else
                    {
                        // Reply layout: sync, cmd, antenna status, UTC seconds as four big-endian
                        // bytes, and antennaId as one byte. Then come a camera count byte and
                        // exactly two four-byte width/height blocks, followed by the XOR.
                        var unixTime = UnixTime.UtcNow;
                        var timet = new byte[4];
                        Almero.Utils.Utils.SetU32Be(unixTime.TotalSeconds, timet, 0);
                        commandPayload.Add(CMD_SYNC);
                        commandPayload.Add(cmd);
                        commandPayload.Add((byte) ANTENNA);
                        commandPayload.AddRange(timet);
                        commandPayload.Add((Byte) (antennaId));
                        var cameraParams = snapshotParams.SnapshotConfig.ToArray();
                        // The count byte takes the real number of configured cameras. Two blocks
                        // are still always written, so with one camera the count is 1 and the
                        // second block stays all zeros.
                        commandPayload.Add((Byte) cameraParams.Length);
                        for (var i = 0; i < 2; i++)
                        {
                            var image = new byte[4];
                            // A missing config at index i is swallowed, which leaves the block as
                            // zeros so the reply keeps its fixed length.
                            try
                            {
                                var config = cameraParams[i];
                                Almero.Utils.Utils.SetU16Be((ushort) config.SnapshotSize.Width, image, 0);
                                Almero.Utils.Utils.SetU16Be((ushort) config.SnapshotSize.Height, image, 2);
                            }
                            catch
                            {
                                // ignored
                            }

                            commandPayload.AddRange(image);
                        }

                        var crc = Frames.Checksum.Xor(commandPayload);
                        commandPayload.Add(crc);
                    }
                }
            }
            else if (cmd == (Byte)CommandCode.Status)
            {
                commandPayload.Add(CMD_SYNC);
                commandPayload.Add(cmd);
                commandPayload.Add((Byte)ANTENNA);
                var crc = Frames.Checksum.Xor(commandPayload);
                commandPayload.Add(crc);
            }
            else if (cmd == (Byte)CommandCode.GetImages)
            {
                // Payload bytes 0-3 are the big-endian vehicle id, byte 4 is the photo index, and
                // bytes 5-6 are the scale in ten-thousandths. For example, 5000 gives a scale of
                // 0.5. The raw id bytes are echoed back unchanged in the reply.
                var id = payload.Take(4).ToArray();
                var vehicleId = Almero.Utils.Utils.GetU32Be(payload, 0);
                var vehicle = _serverData.StorageProvider.GetOrDefault(vehicleId);
                // An unknown vehicle returns a NotFound error at once, with none of the reply
                // fields below.
                if (vehicle is null)
                {
                    commandPayload.AddRange(CreateError(ReplyCode.NotFound));
                    return commandPayload.ToArray();
                }
                var photoId = payload[4];
                var scale = Almero.Utils.Utils.GetU16Be(payload, 5)/10000d;
                var buffer = new byte[0];
                // An out-of-range photo index or a failed decode or rescale leaves the buffer
                // empty, so the reply is still sent with no image bytes.
                try
                {
                    buffer = vehicle.Images[photoId].FromBytes().Rescale(scale).IntoBytes();
                }
                catch
                {
                    // ignored
                }
                commandPayload.Add(CMD_SYNC);
                commandPayload.Add(cmd);
                commandPayload.Add((Byte) ANTENNA);
                commandPayload.Add(photoId);
                commandPayload.AddRange(id);
                commandPayload.AddRange(buffer);
                var crc = Frames.Checksum.Xor(commandPayload);
                commandPayload.Add(crc);
            }
            else if (cmd == (Byte)CommandCode.ListVehicles)
            {
                // The payload is a four-byte seconds value or a six-byte form, as read by
                // TimeRangeReader. Vehicles from that time up to now are fetched, at most
                // GET_NEW_DATA_MAX_COUNT of them. The reply's time format follows the request's.
                var req = new Frames.TimeRangeReader(payload);

                var vehicles = _serverData.StorageProvider
                    .GetVehicles(req.Timestamp, UnixTime.UtcNow, GET_NEW_DATA_MAX_COUNT);
                commandPayload.Add(CMD_SYNC);
                commandPayload.Add(cmd);
                commandPayload.Add((Byte)ANTENNA);
                commandPayload.Add((Byte)vehicles.Count());
                foreach (var vehicle in vehicles)
                {
                    var vehicleId = Almero.Utils.Utils.SetU32Be((uint)vehicle.Id);
                    byte[] vehicleTime;
                    if (req.Format == Frames.TimestampFormat.Seconds)
                    {
                        // Milliseconds are converted to seconds rounded up, so 1500 ms is sent as
                        // 2.
                        vehicleTime = Almero.Utils.Utils.SetU32Be((uint) Math.Ceiling(vehicle.CreationTime.TotalMilliseconds/1000d));
                    }
                    else
                    {
                        // The six bytes hold the low 48 bits of the millisecond value, big-endian:
                        // bits 16-47 go in bytes 0-3 and bits 0-15 in bytes 4-5. For example,
                        // 0x00010002 becomes 00 00 00 01 00 02.
                        vehicleTime = new byte[6];
                        var milliseconds = vehicle.CreationTime.TotalMilliseconds;
                        Almero.Utils.Utils.SetU32Be((uint) (milliseconds >> 16), vehicleTime, 0);
                        Almero.Utils.Utils.SetU16Be((ushort) (milliseconds &0xffff), vehicleTime, 4);
                    }
                    var encrypted = vehicle.Encrypted;
                    var security = vehicle.Security;
                    
                    // The section length byte counts the id, time, encrypted and security bytes,
                    // but not itself. A total over 255 is truncated by the byte cast.
                    var sectionLength = 4 + vehicleTime.Length + encrypted.Length + security.Length;
                    commandPayload.Add((Byte) sectionLength);
                    commandPayload.AddRange(vehicleId);
                    commandPayload.AddRange(vehicleTime);
                    commandPayload.AddRange(encrypted);
                    commandPayload.AddRange(security);
                }
                var crc = Frames.Checksum.Xor(commandPayload);
                commandPayload.Add(crc);
            }
            else
            {
                // Returns directly, because the error already carries its own checksum.
                return CreateError(ReplyCode.Unsupported);
            }

            return commandPayload.ToArray();
        }

        /// <summary>
        /// The request's header length decides how many bytes Unwrap passes to ProcessRequest. The
        /// reply is then given a fresh header and an outer checksum.
        /// </summary>
        public byte[] CreateResponse(byte[] request)
        {
            var data = frameCodec.Unwrap(request);
            var result = ProcessRequest(data);
            return frameCodec.Wrap(result);
        }
	}

    /// <summary>
    /// Handles text Message frames tagged with the TALVELIA protocol. Only the commands in
    /// _commands pass CheckProtocol and CreateRequest.
    /// </summary>
    public class TALVELIA : ISuperUser
    {
        private readonly SessionResolver _sessionResolver;
        private bool _superUser;
        public static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly Protocol _name = Protocol.TALVELIA;
        private static readonly Serdes.PictureSerdes PictureSerdes = new Serdes.PictureSerdes();
        private static readonly Command[] _commands = { Command.AUTHENTICATE, Command.GET_DATA,
            Command.GET_DATA_AND_IMAGES, Command.GET_IMAGES, Command.LOGOUT, Command.APP_INFO};
        private AppData _data;

        public TALVELIA(AppData data, SessionResolver sessionResolver)
        {
            this._data = data;
            _sessionResolver = sessionResolver;
        }

        /// <summary>
        /// Leaves data and resolver null, which suits CheckProtocol and CreateRequest because
        /// neither touches those fields.
        /// </summary>
        public TALVELIA()
        {
            this._data = null;
            _sessionResolver = null;
        }

        public string ProtocolName => _name.ToString();

        public bool IsSuperUser { get => _superUser; set => _superUser = value; }

        public bool CheckProtocol(string Request)
        {
            try
            {
                // Any parse failure is logged and reported as false, not thrown.
                var message = new Message(Request);
                return _name == message.Protocol &&
                       _commands.Contains(message.Command);
            }
            catch (Exception e)
            {
                Logger.Warn(e, Strings.StringTable.GetString84());
                return false;
            }
        }

        /// <summary>
        /// Registers a new session from the request text. The reply body is the session id and the
        /// server time in seconds. When the resolver throws a SessionException, the body becomes a
        /// fixed marker string plus the exception's limit. Empty input returns an empty string, not
        /// a Message.
        /// </summary>
        internal string Authenticate(string Request)
        {
            if (string.IsNullOrEmpty(Request))
            {
                return string.Empty;
            }
            Message response;
            try
            {
                Session session;
                _sessionResolver.RegisterNew(Request, out session);
                var serverTime = UnixTime.UtcNow;
                response = new Message(TALVELIA._name,
                    Command.AUTHENTICATE, new string[]
                    {
                        session.SessionId.ToString(),
                        serverTime.TotalSeconds.ToString(),
                    });
            }
            catch (DrivingRecords.SessionException e)
            {
                Logger.Info(e, Strings.StringTable.GetString103());
                response = new Message(TALVELIA._name,
                    Command.AUTHENTICATE, new string[]
                    {
                        Strings.StringTable.GetString104(),
                        e.Limit.ToString()
                    });
            }
            return response.Serialize();
        }

        /// <summary>
        /// Unregisters the session when a resolver exists, then replies with an empty body.
        /// </summary>
        internal string Logout(Guid sessionId)
        {
            _sessionResolver?.Unregister(sessionId);
            var response = new Message(
                TALVELIA._name,
                Command.LOGOUT, new string[]
                {
                });
            return response.Serialize();
        }

        /// <summary>
        /// Body[0] is the session, Body[1] the seconds, and Body[2] an optional millisecond
        /// remainder. A two-element body is the old format, with a remainder of 0. For example,
        /// 1700 and 250 produce the value 1700250. The reply body starts with the antenna status,
        /// followed by up to 20 serialized vehicles.
        /// </summary>
        internal string GetData(Message message, bool includePictures)
        {
            var oldFormat = message.Body.Length == 2;
            var unixSeconds = Convert.ToUInt64(message.Body[1]);
            var unixRestMilliseconds = oldFormat ? 0 : Convert.ToUInt64(message.Body[2]);
            var startFrom = new UnixTime(unixSeconds*1000+unixRestMilliseconds);
            var entries = new List<string> { ((int)_data.AntennaStatus).ToString() };
            var serdes = new Serdes.RtmSerdes(includePictures, PictureSerdes, oldFormat);
            var vehicles = _data.StorageProvider
                .GetVehicles(startFrom, UnixTime.Max, 20)
                .Select(serdes.Serialize);

            if (vehicles.Count() != 0)
            {
                entries.AddRange(vehicles);
            }
            var response = new Message(TALVELIA._name,
               message.Command, entries);
            return response.Serialize();
        }

        /// <summary>
        /// Body[1] is the vehicle id. Null image slots become empty strings so the remaining images
        /// keep their positions. An unknown vehicle, or one without images, gets an empty body.
        /// </summary>
        internal string GetImages(Message message)
        {
            var vehicleId = Convert.ToUInt32(message.Body[1]);
            var imageParams = new List<string>();
            var vehicle = _data.StorageProvider
                .GetOrDefault(vehicleId);
            if (vehicle != null && vehicle.HasImages)
            {
                var pictureSerdes = new Serdes.PictureSerdes();
                var images = vehicle.Images
                    .Select(data => data is null ? string.Empty : pictureSerdes.Serialize(data));
        
                imageParams.AddRange(images);
            }
            var response = new Message(TALVELIA._name, Command.GET_IMAGES, imageParams.ToArray());
            return response.Serialize();
        }

        /// <summary>
        /// The request body is not read; the reply carries only the formatted version text.
        /// </summary>
        private string GetAppInfo(string[] request)
        {
            var version = _data.Context.Version;
            var serverInfo = new []{ string.Format(Strings.StringTable.GetString102(), version.Major, version.Minor, version.Build) };
            var message = new Message(TALVELIA._name, Command.APP_INFO, serverInfo);
            return message.Serialize();
        }

        public byte[] CreateResponse(string Request)
        {
            // Parsing happens before the try block, so a malformed request throws out of this
            // method instead of returning null.
            var message = new Message(Request);
            Logger.Trace(message.Serialize());

            try
            {
                Logger.Trace(string.Format(Strings.StringTable.GetString105(), _name, message.Command));
                string result;
                // APP_INFO is answered even while the super-user flag is set. Under that flag,
                // every other command unregisters the session named in the body and gets a fixed
                // reply.
                if (message.Command == Command.APP_INFO)
                {
                    result = GetAppInfo(message.Body);
                }
                else if (IsSuperUser)
                {
                    var sessionId = message.Body.FirstOrDefault();
                    _sessionResolver?.Unregister(sessionId ?? string.Empty);
                    result = new Message(message.Protocol,
                        message.Command, new[]
                        {
                            Strings.StringTable.GetString85()
                        }).Serialize();
                }
                else if (message.Command == Command.AUTHENTICATE)
                {
                    result = Authenticate(message.Body.FirstOrDefault());
                }
                else
                {
                    // Every remaining command needs a Guid session that the resolver can still
                    // extend. Otherwise the reply is a zero-length array rather than null.
                    if (!Guid.TryParse(message.Body.FirstOrDefault(), out var sessionId) ||
                        !_sessionResolver.Extend(sessionId))
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        switch (message.Command)
                        {
                            case Command.GET_DATA:
                                result = GetData(message, false);
                                break;
                            case Command.GET_DATA_AND_IMAGES:
                                result = GetData(message, true);
                                break;
                            case Command.GET_IMAGES:
                                result = GetImages(message);
                                break;
                            case Command.LOGOUT:
                                result = Logout(sessionId);
                                break;
                            // A command that passed CheckProtocol but has no handler here returns
                            // null.
                            default:
                                return null;
                        }
                    }
                }
                return System.Text.Encoding.UTF8.GetBytes(result);
            }
            catch (Exception e)
            {
                Logger.Warn(e, Strings.StringTable.GetString86());
                return null;
            }
        }

        /// <summary>
        /// CMD must be the name of a Command value and must be allowed by CommandGate against
        /// _commands; otherwise an empty string is returned.
        /// </summary>
        public string CreateRequest(string CMD, params string[] Params)
        {
            if (Enum.TryParse(CMD, out Command messageCmd) &&
                Frames.CommandGate.IsAllowed(messageCmd, _commands))
            {
                var response = new Message(TALVELIA._name,
                    messageCmd, Params);
                return response.Serialize();
            }
            return string.Empty;
        }
    }
}
