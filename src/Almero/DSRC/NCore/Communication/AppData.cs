using System;
using Almero.DSRC.NCore.Communication.Models;
using PresTacho.AppInfo;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// What the protocol server halves serve: the stored vehicles, the antenna status and the server application.
    /// </summary>
    public class AppData
    {
        public AppData(IStorageProvider storageProvider, ApplicationInfo context)
        {
            StorageProvider = storageProvider;
            // Context is required. The storage provider is not checked and may be null.
            Context = context ?? throw new ArgumentNullException(Strings.StringTable.GetString57());
        }

        public IStorageProvider StorageProvider { get; }

        /// <summary>
        /// Mutable; it starts as UNKNOWN until a status is set.
        /// </summary>
        public AntennaStatus AntennaStatus { get; set; } = AntennaStatus.UNKNOWN;

        public ApplicationInfo Context { get; }
    }
}
