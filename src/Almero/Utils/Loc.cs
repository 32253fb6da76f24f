using Almero.Internal;

namespace Almero.Utils
{
    /// <summary>Localised texts of the reader part (Almero.Internal.ResourceStrings).</summary>
    internal static class Loc
    {
        public static string GetString(string key)
        {
            // Returns null when no culture searched has the key.
            return ResourceStrings.ResourceManager.GetString(key, ResourceStrings.Culture);
        }
    }
}
