/*
 * Keeps the application's list of selectable UI languages and tracks which one is active.
 * Initialize must run once: it fills the list through RegisterLanguages, then picks a start
 * language from the saved setting, the system UI culture, or a fallback display name, in that
 * order, and activates it. Activating a language stores it and uses reflection on CultureInfo to
 * write a culture built from its key into a non-public static field. The two hash sets persist
 * across calls and reject codes or names already seen, compared in lowercase.
 */
namespace App.Core
{
    using App.Strings2;
    using PresTacho.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;

    internal static class LanguageManager
    {
        private const string DefaultLanguageName = "English";
        /// <summary>
        /// Lowercased display names and codes already registered; AddLanguage uses them to refuse
        /// duplicates.
        /// </summary>
        private static HashSet<string> displayNames = new HashSet<string>();
        private static HashSet<string> languageCodes = new HashSet<string>();
        private static bool initialized = false;
        private static List<ImageEntry> languages;
        private static ImageEntry currentLanguage;

        internal static List<ImageEntry> GetLanguages() => 
            languages;

        private static void SetLanguages(List<ImageEntry> value)
        {
            languages = value;
        }

        internal static ImageEntry GetCurrentLanguage() => 
            currentLanguage;

        /// <summary>
        /// A null argument is ignored, so if ChooseInitialLanguage finds nothing, the current
        /// language stays null.
        /// </summary>
        internal static void SetCurrentLanguage(ImageEntry language)
        {
            if (language != null)
            {
                currentLanguage = language;
                ApplyCulture(currentLanguage);
            }
        }

        internal static void Initialize()
        {
            // A second call throws; the flag is set only after registration and selection both
            // complete.
            if (initialized)
            {
                throw new InvalidOperationException(StringTable.GetString36());
            }
            RegisterLanguages();
            SetCurrentLanguage(ChooseInitialLanguage());
            initialized = true;
        }

        private static ImageEntry FindBySystemCulture()
        {
            string languageCode;
            languageCode = CommonExtensions.GetLanguageCode(CultureInfo.CurrentUICulture);
            // Returns null when no registered key equals the code derived from the current UI
            // culture.
            return GetLanguages().Find(language => language.GetKey() == languageCode);
        }

        private static ImageEntry ChooseInitialLanguage()
        {
            ImageEntry chosen = null;
            string isoCode = PresTacho.Properties.Settings.Default.ChosenAppLangIsoTwoLetter;
            if (!string.IsNullOrEmpty(isoCode))
            {
                // Keys are stored lowercase by AddLanguage, and this comparison is exact and
                // case-sensitive.
                chosen = GetLanguages().Find(language => language.GetKey() == isoCode);
            }
            if (chosen == null)
            {
                ImageEntry systemLanguage = FindBySystemCulture();
                if (systemLanguage != null)
                {
                    chosen = systemLanguage;
                }
                else
                {
                    // Last resort: the entry whose display name equals the one registered first in
                    // RegisterLanguages; if that also fails, the result is null.
                    chosen = GetLanguages().Find(language => language.GetDisplayName() == StringTable.GetString40());
                }
            }
            return chosen;
        }

        private static void ApplyCulture(ImageEntry language)
        {
            Type type = typeof(CultureInfo);
            // The CultureInfo constructor throws CultureNotFoundException for a key that is not a
            // known culture name, and this line is outside the try block.
            CultureInfo culture = new CultureInfo(language.GetKey());
            try
            {
                // Sets a non-public static CultureInfo field, whose name comes from the string
                // table, to the new culture; any exception from this reflective write is caught
                // and discarded.
                type.InvokeMember(StringTable.GetString37(), BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static, null, culture, new object[] { culture });
            }
            catch
            {
            }
        }

        private static void AddLanguage(string code, string displayName)
        {
            bool added = languageCodes.Add(code.ToLower());
            // The && short-circuits, so a display name is checked and recorded only when the code
            // was new; adding code "xx" twice fails on the code set and throws.
            added = added && displayNames.Add(displayName.ToLower());
            if (added)
            {
                GetLanguages().Add(new ImageEntry(code.ToLower(), displayName));
            }
            else
            {
                throw new ArgumentException(StringTable.GetString38());
            }
        }

        /// <summary>
        /// Starts a fresh list; each pair below must be unique in both code and display name or
        /// AddLanguage throws, and the first pair's display name is the fallback used by
        /// ChooseInitialLanguage.
        /// </summary>
        private static void RegisterLanguages()
        {
            SetLanguages(new List<ImageEntry>());
            AddLanguage(StringTable.GetString39(), StringTable.GetString40());
            AddLanguage(StringTable.GetString41(), StringTable.GetString42());
            AddLanguage(StringTable.GetString43(), StringTable.GetString44());
            AddLanguage(StringTable.GetString45(), StringTable.GetString46());
            AddLanguage(StringTable.GetString47(), StringTable.GetString48());
            AddLanguage(StringTable.GetString49(), StringTable.GetString50());
            AddLanguage(StringTable.GetString51(), StringTable.GetString52());
            AddLanguage(StringTable.GetString53(), StringTable.GetString54());
            AddLanguage(StringTable.GetString55(), StringTable.GetString56());
            AddLanguage(StringTable.GetString57(), StringTable.GetString58());
        }
    }
}
