using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Almero.Internal
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class ResourceStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal ResourceStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Almero.Internal.ResourceStrings", typeof(ResourceStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string GetMCADCompatibleOnly()
        {
            return ResourceManager.GetString("MCADCompatibleOnly", resourceCulture);
        }

        internal static string GetNoSocketCreated()
        {
            return ResourceManager.GetString("NoSocketCreated", resourceCulture);
        }
    }
}
