/*
 * Returns the running program's folder from the executing assembly and its bare name without
 * extension from the entry assembly, which may differ.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
/*
 * Static properties.
 */

namespace App.Core
{
    internal static class AppPaths
    {
        internal static string GetExecutableDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        internal static string GetExecutableName()
        {
            return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
        }
    }
}
