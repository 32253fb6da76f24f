using System.IO;
using App.Core;
using Newtonsoft.Json;

namespace PresTacho.Models
{
    /// <summary>
    /// Loads and saves the <see cref="Configuration"/> as JSON in the configured file
    /// (a relative name is taken from the executable's folder).
    /// </summary>
    public class SettingsStore
    {
        private readonly string file;

        public SettingsStore(string file)
        {
            this.file = file;
        }

        private string GetPath()
        {
            // Resolved on every call, so a relative name always points next to the executable,
            // whatever the working directory is.
            return Path.IsPathRooted(file) ? file : Path.Combine(AppPaths.GetExecutableDirectory(), file);
        }

        /// <summary>
        /// A missing or unreadable file throws. No fallback to Configuration.Default happens here.
        /// </summary>
        public Configuration Load()
        {
            return JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(GetPath()));
        }

        /// <summary>
        /// Overwrites the whole file with indented JSON.
        /// </summary>
        public void Save(Configuration configuration)
        {
            File.WriteAllText(GetPath(), JsonConvert.SerializeObject(configuration, Formatting.Indented));
        }
    }
}
