/*
 * Atributi
 */

namespace App.Core
{
    internal static class BoolFlags
    {
        /// <summary>
        /// Uvek vraća netačnu vrednost.
        /// </summary>
        public static bool Never()
        {
            return false;
        }

        /// <summary>
        /// Uvek vraća tačnu vrednost.
        /// </summary>
        public static bool Always()
        {
            // Defined through Never, so the two always return opposite values.
            return !Never();
        }
    }
}
