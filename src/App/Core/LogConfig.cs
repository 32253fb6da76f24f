namespace App.Core
{
    using App.Strings2;
    using NLog;
    using NLog.Config;
    using NLog.Layouts;
    using NLog.Targets;
    using System;
    using System.Linq;

    internal class LogConfig
    {
        private const string LogsFolderName = "Logs";

        public static void Configure()
        {
            LoggingConfiguration c;
            Target target;
            c = new LoggingConfiguration();
            target = CreateFileTarget();
            c.AddTarget(target);
            c.AddRule(LogLevel.Trace, Enumerable.Max(LogLevel.AllLevels), target, StringTable.GetString59());
            LogManager.Configuration = c;
            LogManager.ReconfigExistingLoggers();
        }

        private static Target CreateConsoleTarget()
        {
            CompoundLayout f;
            f = new CompoundLayout();
            f.Layouts.Add(new SimpleLayout(StringTable.GetString60()));
            f.Layouts.Add(new SimpleLayout(StringTable.GetString61()));
            return new ConsoleTarget { Name = StringTable.GetString62(), Layout = f };
        }

        private static Target CreateFileTarget()
        {
            JsonLayout f;
            Guid sessionId;
            string fileName, archiveFileName;
            f = new JsonLayout();
            sessionId = Guid.NewGuid();
            f.Attributes.Add(new JsonAttribute(StringTable.GetString63(), string.Format(StringTable.GetString64(), sessionId)));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString65(), StringTable.GetString66()));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString67(), StringTable.GetString68()));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString69(), StringTable.GetString70()));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString71(), StringTable.GetString72()));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString73(), StringTable.GetString74()));
            f.Attributes.Add(new JsonAttribute(StringTable.GetString75(), StringTable.GetString76()));
            fileName = System.IO.Path.Combine(StringTable.GetString77(), StringTable.GetString78(), StringTable.GetString79());
            archiveFileName = System.IO.Path.Combine(StringTable.GetString77(), StringTable.GetString78(), StringTable.GetString80());
            return new FileTarget
            {
                Name = StringTable.GetString81(),
                FileName = fileName,
                MaxArchiveDays = 7,
                MaxArchiveFiles = 20,
                ArchiveNumbering = ArchiveNumberingMode.Date,
                ArchiveEvery = FileArchivePeriod.Day,
                ArchiveFileName = archiveFileName,
                ArchiveOldFileOnStartup = true,
                AutoFlush = true,
                CreateDirs = true,
                Layout = f
            };
        }
    }
}
