using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Strings2;

/*
 * Metode proširenja
 */

namespace App.Core
{
    /// <summary>
    /// Pomoćna metoda proširenja za izvršavanje osnovnih operacija nad tipovima.
    /// </summary>
    internal static class CommonExtensions
    {
        /// <summary>
        /// Ekstenzija za concurrent queue koja čita i vraća čekani objekat.
        /// </summary>
        /// <typeparam name="T">Tip objekta koji se nalazi u kolekciji.</typeparam>
        /// <param name="Collection">Kolekcija.</param>
        /// <returns>Prvi objekat u kolekciji.</returns>
        public static T DequeueOrDefault<T>(this ConcurrentQueue<T> Collection)
        {
            // An empty queue gives default(T), which cannot be told apart from a dequeued default
            // value such as null or 0.
            if (!Collection.TryDequeue(out T result))
            {
                return default(T);
            }

            return result;
        }

        /// <summary>
        /// Ekstenzija koja proverava da li objekat ima podrazumevanu vrednost svog tipa.
        /// </summary>
        /// <typeparam name="T">Tip objekta.</typeparam>
        /// <param name="Object">Objekat koji se proverava.</param>
        /// <returns>Da li je objekat jednak podrazumevanoj vrednosti.</returns>
        public static bool IsDefault<T>(this T Object)
        {
            // Uses object.Equals, so a null reference counts as default and value types are
            // compared through their Equals override after boxing.
            return object.Equals(Object, default(T));
        }

        /// <summary>
        /// Ekstenzija koja proverava da li se zadatak završio na neki način.
        /// </summary>
        /// <param name="Task">Zadatak.</param>
        /// <returns>Da li je završen.</returns>
        public static bool IsTerminated(this Task Task)
        {
            // IsCompleted is also true for canceled and faulted tasks, so any finished task
            // returns true.
            return Task.IsCanceled || Task.IsCompleted || Task.IsFaulted;
        }

        /// <summary>
        /// Ekstenzija koja proverava da li se zadatak završio na neki način.
        /// </summary>
        /// <param name="Task">Zadatak.</param>
        /// <returns>Da li je završen.</returns>
        public static bool IsTerminated<T>(this Task<T> Task)
        {
            return Task.IsCanceled || Task.IsCompleted || Task.IsFaulted;
        }

        /// <summary>
        /// Ekstenzija koja generiše objekat datuma bez delova manjih od milisekunde.
        /// </summary>
        /// <param name="Time">Vreme.</param>
        /// <returns>Vreme odsečeno na milisekunde.</returns>
        public static DateTime TruncateToMilliseconds(this DateTime Time)
        {
            // Rebuilds from the parts, dropping the last four tick digits, e.g. 12:00:00.1234567
            // becomes 12:00:00.123; Kind is kept.
            return new DateTime(Time.Year, Time.Month, Time.Day, Time.Hour, Time.Minute, Time.Second, Time.Millisecond, Time.Kind);
        }

        /// <summary>
        /// Vraća dvoslovnu oznaku jezika.
        /// </summary>
        /// <param name="cultureInfo">Jezička kultura.</param>
        /// <returns>Dvoslovni identifikator.</returns>
        public static string GetLanguageCode(this CultureInfo cultureInfo)
        {
            // TwoLetterISOLanguageName has three letters for languages without a two-letter code;
            // only the first two are kept.
            return cultureInfo.TwoLetterISOLanguageName.Substring(0, 2);
        }

        /// <summary>
        /// Vraća kopiju selektovanog reda u DGV-u.
        /// </summary>
        /// <param name="Row">Selektovani red.</param>
        /// <returns>Kopiju selektovanog reda.</returns>
        public static DataGridViewRow CloneRow(this DataGridViewRow Row)
        {
            // Clone copies the row's structure and cells but not their values, hence the loop; the
            // copy belongs to no grid.
            DataGridViewRow copy = (DataGridViewRow)Row.Clone();

            for (int i = 0; i < Row.Cells.Count; i++)
            {
                copy.Cells[i].Value = Row.Cells[i].Value;
            }

            return copy;
        }

        /// <summary>
        /// Metoda vraća selektovani u DGV-u.
        /// </summary>
        /// <param name="DataGridView">DataGridView u kome se nalazi red.</param>
        /// <returns>Selektovani red.</returns>
        public static DataGridViewRow GetFirstSelectedRow(this DataGridView DataGridView)
        {
            if (DataGridView.SelectedRows.Count <= 0)
            {
                return null;
            }

            // SelectedRows[0] need not be the topmost selected row.
            return DataGridView.SelectedRows[0];
        }

        /// <summary>
        /// Metoda vraća prvi red u DGV-u.
        /// </summary>
        /// <param name="DataGridView">DataGridView u kome se nalazi red.</param>
        /// <returns>Prvi red.</returns>
        public static DataGridViewRow GetFirstRow(this DataGridView DataGridView)
        {
            if (DataGridView.Rows.Count <= 0)
            {
                return null;
            }

            return DataGridView.Rows[0];
        }

        /// <summary>
        /// Ekstenzija za selektovanje posebnog reda u DGV kontroli.
        /// </summary>
        /// <param name="Grid">Mreža koja sadrži red.</param>
        /// <param name="Index">Indeks reda za selektovanje.</param>
        public static void SelectRow(this DataGridView Grid, int Index)
        {
            // An index outside Rows throws ArgumentOutOfRangeException.
            Grid.Rows[Index].Selected = true;
        }

        /// <summary>
        /// Pretvara timespan u prikazivu nisku.
        /// </summary>
        /// <param name="span">Razlika u vremenu.</param>
        /// <param name="Dot">Na kraju se ili ostavlja prazan string ili "." u slučaju da se očekuju dodatni parametri.</param>
        /// <returns>Prevedeni timeSpan.</returns>
        public static string ToHoursMinutesString(this TimeSpan span, bool Dot = false)
        {
            // TotalHours is not wrapped at 24, e.g. 26 h 30 min gives 26 and 30; the days variant
            // gives 1, 2 and 30.
            var values = new (int, string)[]
            {
                 ((int)span.TotalHours, StringTable.GetString20()), // cast da bude ceo deo
                 (span.Minutes, StringTable.GetString21()),
            };

            return FormatParts(values, Dot);
        }

        /// <summary>
        /// Pretvara timespan u prikazivu nisku.
        /// </summary>
        /// <param name="span">Razlika u vremenu.</param>
        /// <param name="Dot">Na kraju se ili ostavlja prazan string ili "." u slučaju da se očekuju dodatni parametri.</param>
        /// <returns>Prevedeni timeSpan.</returns>
        public static string ToDaysHoursMinutesString(this TimeSpan span, bool Dot = false)
        {
            var values = new (int, string)[]
            {
                (span.Days, StringTable.GetString22()),
                (span.Hours, StringTable.GetString20()),
                (span.Minutes, StringTable.GetString21()),
            };

            return FormatParts(values, Dot);
        }

        /// <summary>
        /// Pretvara time span u prikazivu nisku.
        /// </summary>
        /// <param name="values">Vrednosti koje se pretvaraju u nisku.</param>
        /// <param name="Dot">Da li ostaviti prazan string na kraju ili ostaviti jednu tačku u slučaju nadovezivanja.</param>
        /// <returns>Modifikovana date/time vrednost u niskovni tip.</returns>
        static string FormatParts((int Value, string Description)[] values, bool Dot = false)
        {
            List<string> numericInformations = new List<string>();

            bool shouldAdd = false;

            foreach (var item in values)
            {
                int value = item.Value;
                string description = item.Description;
                // Leading zero parts are skipped, but once a positive part is seen, later zeros
                // are kept: (0 h, 5 min) shows only minutes, (2 h, 0 min) shows both.
                shouldAdd = shouldAdd || value > 0;
                if (shouldAdd)
                {
                    numericInformations.Add(string.Format(StringTable.GetString23(), value, description));
                }
            }

            string result = string.Join(Dot ? StringTable.GetString24() : string.Empty, numericInformations);

            // Empty when every part is zero or negative.
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            // Then only GetString25 plus the smallest unit's description is returned.
            return StringTable.GetString25() + values.Last().Description;
        }

        /// <summary>
        /// Čita nisku iz resursa po prvom ključu, a ako ona ne postoji ili je prazna, po drugom ključu.
        /// </summary>
        /// <param name="resources">Menadžer resursa.</param>
        /// <param name="key">Prvi ključ.</param>
        /// <param name="fallbackKey">Rezervni ključ.</param>
        /// <returns>Učitane vrednosti.</returns>
        public static string GetStringOrFallback(this System.Resources.ResourceManager resources, string key, string fallbackKey)
        {
            string value;

            try
            {
                value = resources.GetString(key);

                // Whitespace-only values count as missing and also fall back.
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = resources.GetString(fallbackKey);
                }
            }
            catch
            {
                // An exception from the first lookup falls back too; one from the fallback lookup
                // propagates, and a missing fallback key gives null.
                value = resources.GetString(fallbackKey);
            }

            return value;
        }

        public static string ToSentenceCase(this string Str)
        {
            // Throws on an empty string; casing follows the current culture.
            return char.ToUpper(Str[0]) + Str.Substring(1).ToLower();
        }

        /// <summary>
        /// Determines whether list contains exactly N objects that satisfy criteria.
        /// </summary>
        /// <typeparam name="T">Type of IEnumerable object.</typeparam>
        /// <param name="Collection">List to check.</param>
        /// <param name="Criteria">Criteria function.</param>
        /// <param name="N">Number of objects to satisfy criteria.</param>
        /// <returns>True if N is zero or list has exactly N objects that satisfy criteria.</returns>
        public static bool HasCount<T>(this IEnumerable<T> Collection, Func<T, bool> Criteria, int N = 1)
        {
            if (Collection == null)
            {
                throw new ArgumentNullException(StringTable.GetString26());
            }

            if (N < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString27(), N, StringTable.GetString28());
            }

            // Count enumerates the whole collection even after more than N matches.
            return N == 0 || Collection.Where(Criteria).Count() == N;
        }
    }
}
