/*
 * Holds a version supplied at construction, settable only inside the class.
 */
using System;

namespace PresTacho.AppInfo
{
    public class ApplicationInfo
    {
        public ApplicationInfo(Version version)
        {
            this.Version = version;
        }

        public Version Version { get; private set; }
    }
}
