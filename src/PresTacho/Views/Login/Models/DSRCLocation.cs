using Newtonsoft.Json;
using System;
using System.IO;

namespace PresTacho.Views.Login.Models
{
    /// <summary>
    /// A saved DSRC server entry, stored as JSON. Deserialization relies on the public setters and
    /// the parameterless constructor.
    /// </summary>
    public class DSRCLocation
    {
        /// <summary>
        /// DSRC location name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// DSRC location address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// DSRC location port.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Last server selected by the user.
        /// </summary>
        public bool LastActive { get; set; }

        /// <summary>
        /// Returns the values shown in the location view.
        /// </summary>
        /// <returns>name, address and port.</returns>
        internal object[] ToObjectArray()
        {
            // The order must match ViewColumns and LocationView.Table.
            return new object[] { Name, Address, Port };
        }

        public DSRCLocation(string Name, string Address, int Port)
        {
            this.Address = Address;
            this.Name = Name;
            this.Port = Port;
        }

        /// <summary>
        /// Defult constructor.
        /// </summary>
        public DSRCLocation() { }

        /// <summary>
        /// File suffix that Save appends and Load tries as a fallback.
        /// </summary>
        private static readonly string EXTENSION = App.Strings2.StringTable.GetString0();

        /// <summary>
        /// Save the addresses to the desgnated location.
        /// </summary>
        /// <param name="Path">path for saving</param>
        /// <param name="locations">addresses to save</param>
        public static void Save(string Path, DSRCLocation[] locations)
        {
            if (locations == null)
            {
                return;
            }

            // The suffix is added only when it appears nowhere in the path, since this checks
            // Contains and not the ending.
            if (!Path.Contains(EXTENSION))
            {
                Path += EXTENSION;
            }

            // CreateText overwrites any existing file with the same name.
            using (StreamWriter sw = File.CreateText(Path))
            {
                JsonSerializer jsonSerializer = new JsonSerializer();
                jsonSerializer.Serialize(sw, locations);
            }
        }

        /// <summary>
        /// Loads the user saved addresses from designated location.
        /// </summary>
        /// <param name="Path">path for addresses</param>
        /// <returns>user saved addresses</returns>
        public static DSRCLocation[] Load(string Path)
        {
            string final = Path;

            // The path is tried as given first, then with the suffix, matching what Save writes.
            if(!File.Exists(Path))
            {
                final = Path + EXTENSION;
            }
            
            if(!File.Exists(final))
            {
                // A missing file gives null, not an empty array.
                return null;
            }

            using (StreamReader sr = File.OpenText(final))
            {
                JsonSerializer jsonSerializer = new JsonSerializer();
                return (DSRCLocation[])jsonSerializer.Deserialize(sr, typeof(DSRCLocation[]));
            }
        }

        /// <summary>
        /// Header texts, in the same order as ToObjectArray.
        /// </summary>
        public static string[] ViewColumns = new string[] { PresTacho.LanGen.Strings.DSRCCTRLColumn1, PresTacho.LanGen.Strings.DSRCCTRLColumn2, PresTacho.LanGen.Strings.DSRCCTRLColumn3 };
    }
}
