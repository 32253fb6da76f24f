// Stand-in for the PC/SC service and its devices (pcsc-sharp is not served here): a simulated
// reader holding a simulated tachograph control card. No cryptography, no hardware.
//
// Setting: the environment variable PRESTACHO_PCSC_READERS lists the readers, separated by ';',
// each as "reader name=card image file" (a relative path is taken from the current folder), e.g.
//   PRESTACHO_PCSC_READERS="Simulated Reader 0=stubs/PCSC/sample/control-card.txt"
// Unset: there is no PC/SC service (NoServiceException). A reader whose card image file is missing
// (or that names none) holds no card; creating/deleting the file inserts/removes the card (the
// monitor polls). The variable is read anew on every call, so readers can come and go as well.
//
// Card image file: text; '#' starts a comment; "FFFF:" (file identifier in hex, then a colon) starts an
// elementary file of the tachograph application, the hex bytes that follow (any lines, spaces allowed)
// are its content. See sample/control-card.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PCSC
{
    internal static class Simulation
    {
        public const string ReadersVariable = "PRESTACHO_PCSC_READERS";

        /// <returns>(reader name, card image file or null) in the setting's order; null when unset.</returns>
        public static List<KeyValuePair<string, string>> Readers()
        {
            string setting = Environment.GetEnvironmentVariable(ReadersVariable);
            if (setting == null)
            {
                return null;
            }
            return setting.Split(';')
                .Where(entry => entry.Trim().Length > 0)
                .Select(entry =>
                {
                    int separator = entry.IndexOf('=');
                    return separator < 0
                        ? new KeyValuePair<string, string>(entry.Trim(), null)
                        : new KeyValuePair<string, string>(entry.Substring(0, separator).Trim(), entry.Substring(separator + 1).Trim());
                })
                .ToList();
        }

        public static bool IsKnown(string readerName)
        {
            return Readers()?.Any(reader => reader.Key == readerName) ?? false;
        }

        public static string CardFile(string readerName)
        {
            return Readers()?.FirstOrDefault(reader => reader.Key == readerName).Value;
        }

        public static bool IsCardPresent(string readerName)
        {
            string file = CardFile(readerName);
            return file != null && File.Exists(file);
        }

        public static SCRState GetState(string readerName)
        {
            if (!IsKnown(readerName))
            {
                return SCRState.Unavailable;
            }
            return IsCardPresent(readerName) ? SCRState.Present : SCRState.Empty;
        }
    }

    /// <summary>The simulated tachograph control card: its files come from the card image file.</summary>
    internal class SimulatedCard
    {
        private static readonly byte[] TachographG2Aid = { 0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54 };

        private readonly Dictionary<ushort, byte[]> files;
        private bool applicationSelected;
        private byte[] currentFile;
        private byte[] pendingResponse;

        public SimulatedCard(string imageFile)
        {
            files = Load(imageFile);
        }

        private static Dictionary<ushort, byte[]> Load(string imageFile)
        {
            var result = new Dictionary<ushort, List<byte>>();
            List<byte> current = null;
            foreach (string line in File.ReadAllLines(imageFile))
            {
                string text = line.Split('#')[0].Trim();
                int colon = text.IndexOf(':');
                if (colon >= 0)
                {
                    current = result[Convert.ToUInt16(text.Substring(0, colon).Trim(), 16)] = new List<byte>();
                    text = text.Substring(colon + 1);
                }
                string hex = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
                for (int i = 0; i < hex.Length; i += 2)
                {
                    current.Add(Convert.ToByte(hex.Substring(i, 2), 16));
                }
            }
            return result.ToDictionary(file => file.Key, file => file.Value.ToArray());
        }

        public byte[] Process(byte[] apdu)
        {
            byte[] pending = pendingResponse;
            pendingResponse = null;
            if (apdu.Length < 4)
            {
                return Status(0x6700);
            }
            byte[] data = new byte[0];
            int le = 0;
            if (apdu.Length == 5)
            {
                le = apdu[4] == 0 ? 256 : apdu[4];
            }
            else if (apdu.Length > 5)
            {
                if (apdu.Length != 5 + apdu[4] && apdu.Length != 6 + apdu[4])
                {
                    return Status(0x6700);
                }
                data = apdu.Skip(5).Take(apdu[4]).ToArray();
            }

            switch (apdu[0] << 8 | apdu[1])
            {
                case 0x00A4:
                    return Select(apdu[2] << 8 | apdu[3], data);
                case 0x00B0:
                    return ReadBinary(apdu[2] << 8 | apdu[3], le);
                case 0x00C0:
                    if (pending == null)
                    {
                        return Status(0x6985);
                    }
                    return Respond(pending.Take(le).ToArray(), 0x9000);
                case 0x802A:
                    if ((apdu[2] << 8 | apdu[3]) != 0x80B0)
                    {
                        return Status(0x6A86);
                    }
                    return ProcessDsrcMessage(data);
                default:
                    return Status(apdu[0] == 0x00 || apdu[0] == 0x80 ? 0x6D00 : 0x6E00);
            }
        }

        private byte[] Select(int p1p2, byte[] data)
        {
            if (p1p2 == 0x040C)
            {
                applicationSelected = data.SequenceEqual(TachographG2Aid);
                currentFile = null;
                return Status(applicationSelected ? 0x9000 : 0x6A82);
            }
            if (p1p2 == 0x020C && data.Length == 2)
            {
                if (!applicationSelected || !files.TryGetValue((ushort)(data[0] << 8 | data[1]), out byte[] file))
                {
                    return Status(0x6A82);
                }
                currentFile = file;
                return Status(0x9000);
            }
            return Status(0x6A86);
        }

        private byte[] ReadBinary(int offset, int le)
        {
            if (currentFile == null)
            {
                return Status(0x6986);
            }
            if (offset > currentFile.Length)
            {
                return Status(0x6B00);
            }
            byte[] content = currentFile.Skip(offset).Take(le).ToArray();
            return Respond(content, content.Length < le ? 0x6282 : 0x9000);
        }

        /// <summary>No cryptography: the plaintext is the tag-87 data object without its padding-indicator byte.</summary>
        private byte[] ProcessDsrcMessage(byte[] data)
        {
            if (!applicationSelected)
            {
                return Status(0x6985);
            }
            for (int i = 0; i + 1 < data.Length;)
            {
                byte tag = data[i++];
                int length = data[i++];
                if (length == 0x81 && i < data.Length)
                {
                    length = data[i++];
                }
                else if (length == 0x82 && i + 1 < data.Length)
                {
                    length = data[i] << 8 | data[i + 1];
                    i += 2;
                }
                if (tag == 0x87 && length > 0 && i + length <= data.Length)
                {
                    pendingResponse = data.Skip(i + 1).Take(length - 1).ToArray();
                    return Status(0x6100 | pendingResponse.Length & 0xFF);
                }
                i += length;
            }
            return Status(0x6A80);
        }

        private static byte[] Respond(byte[] content, int status)
        {
            return content.Concat(Status(status)).ToArray();
        }

        private static byte[] Status(int status)
        {
            return new[] { (byte)(status >> 8), (byte)status };
        }
    }
}
