/*
 * Starts the Windows Forms application. It initializes the language settings and decides from the
 * command-line arguments whether debug logging is on. It hooks an assembly resolver that loads
 * dependencies stored as manifest resources of this executable, then creates the main form and
 * runs the message loop. Exceptions that reach the UI thread or the app domain are logged as
 * fatal, and pending log output is flushed when the application exits.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Core;
using App.Strings2;
using NLog;

namespace PresTacho.Controls
{
    static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Runs before any form is built, so strings read while forms are constructed come from
            // the initialized language.
            LanguageManager.Initialize();
            bool debugMode;
            // When BoolFlags.Never() is false, debug mode is on only if some argument equals the
            // table string exactly, with case-sensitive comparison.
            if (BoolFlags.Never())
                debugMode = true;
            else
                debugMode = args.Any(arg => arg.Equals(StringTable.GetString528()));
            // Registered before the main form is created, so types from embedded assemblies can be
            // resolved the first time the form touches them.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (debugMode)
            {
                LogConfig.Configure();
            }
            mainForm = new PresTacho.Form1();
            Application.ApplicationExit += (sender, e) => LogManager.Flush();
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            Application.Run(mainForm);
        }

        private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Fatal(e.Exception, StringTable.GetString150() + e.Exception.Message);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Fatal(string.Format(StringTable.GetString151(), AppDomain.CurrentDomain, e.ExceptionObject));
        }

        private static PresTacho.Form1 mainForm = null;
        /// <summary>
        /// Computed once when the type is initialized. It keeps only the resource names with the
        /// assembly suffix, and ResolveAssembly searches this list.
        /// </summary>
        private static string[] embeddedAssemblies = Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(name => name.EndsWith(StringTable.GetString152())).ToArray();

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            string assemblyName = new AssemblyName(args.Name).Name + StringTable.GetString152();
            string resource = embeddedAssemblies.FirstOrDefault(res => res.EndsWith(assemblyName));
            // Returning null leaves resolution to the runtime's normal failure path.
            if (resource == null)
                return null;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                byte[] raw = new byte[stream.Length];
                stream.Read(raw, 0, raw.Length);
                try
                {
                    return Assembly.Load(raw);
                }
                catch (Exception)
                {
                    // A load failure returns null instead of throwing from inside the resolve
                    // event.
                    return null;
                }
            }
        }
    }
}
