/*
 * Sets up NLog in code: Configure builds a configuration with one JSON file target, attaches a
 * rule for a logger name pattern from the string table, installs it globally and refreshes loggers
 * that already exist. The file target writes one JSON object per event, tagged with a session id
 * that is new each time the target is created.
 */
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
            LoggingConfiguration configuration;
            Target target;
            configuration = new LoggingConfiguration();
            target = CreateFileTarget();
            configuration.AddTarget(target);
            // The level range runs from Trace up to the highest level in LogLevel.AllLevels, so
            // every level is routed to the file target for loggers matching the name pattern.
            configuration.AddRule(LogLevel.Trace, Enumerable.Max(LogLevel.AllLevels), target, StringTable.GetString59());
            LogManager.Configuration = configuration;
            // Without this step, loggers created before the new configuration was assigned would
            // keep their old targets.
            LogManager.ReconfigExistingLoggers();
        }

        private static Target CreateConsoleTarget()
        {
            // Two simple layouts are rendered one after the other into each console line.
            CompoundLayout layout;
            layout = new CompoundLayout();
            layout.Layouts.Add(new SimpleLayout(StringTable.GetString60()));
            layout.Layouts.Add(new SimpleLayout(StringTable.GetString61()));
            return new ConsoleTarget { Name = StringTable.GetString62(), Layout = layout };
        }

        private static Target CreateFileTarget()
        {
            JsonLayout layout;
            Guid sessionId;
            string fileName, archiveFileName;
            layout = new JsonLayout();
            // A new GUID is created on each call, so every run that calls Configure stamps its
            // entries with a distinct session id.
            sessionId = Guid.NewGuid();
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString63(), string.Format(StringTable.GetString64(), sessionId)));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString65(), StringTable.GetString66()));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString67(), StringTable.GetString68()));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString69(), StringTable.GetString70()));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString71(), StringTable.GetString72()));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString73(), StringTable.GetString74()));
            layout.Attributes.Add(new JsonAttribute(StringTable.GetString75(), StringTable.GetString76()));
            // The log file and its archives share the same first two path segments, so archives
            // are placed next to the live file.
            fileName = System.IO.Path.Combine(StringTable.GetString77(), StringTable.GetString78(), StringTable.GetString79());
            archiveFileName = System.IO.Path.Combine(StringTable.GetString77(), StringTable.GetString78(), StringTable.GetString80());
            // Rolls the file daily and on startup, names archives by date, keeps at most 20
            // archive files and none older than 7 days, flushes after each write and creates
            // missing folders.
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
                Layout = layout
            };
        }
    }
}
