/*
 * Checks PDF report generation and the language resources. Reading builds a TachoReading from a
 * small DSRC request, a basic RTM frame reused from RtmTests and an authority card, and PdfText
 * pulls the report's text back out. ChooseLanguage reaches LanguageManager's private static
 * methods through reflection. It sets the saved language and the thread's UI culture first and
 * restores both in finally, so other tests see no change.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Almero.DSRC.Interface;
using Almero.DSRC.NCore.RTM;
using Almero.Reader.Cards;
using App.Core;
using PresTacho.Controls;
using PresTacho.Properties;
using Xunit;

namespace PresTacho.Tests
{
    public class ResourceTests
    {
        /// <summary>A reading whose DSRC request holds the given encrypted data object (tag 87).</summary>
        private static TachoReading Reading(params byte[] encrypted)
        {
            byte[] security = { 0x65, 0x53, 0xF1, 0x00, 0x00, 0x00, 0x07, 0x00, 0x01, 0xE2, 0x40, 0x01, 0x24, 0x01, 0xA1, 0x02 };
            // For encrypted bytes 01 AA BB the request is 87 03 01 AA BB 81 10 followed by the
            // sixteen security bytes; in the empty case it starts 87 00. The frame uses speed 80.
            return new TachoReading
            {
                Monitor = new RTM(new byte[] { 0x87, (byte)encrypted.Length }.Concat(encrypted).Concat(new byte[] { 0x81, 16 }).Concat(security).ToArray()),
                RtmData = new RemoteTachoMonitorBuilder(RtmTests.BasicFrame(80), 0).Build(),
                Authority = new Authority(new CardIdentification
                {
                    CardNumber = "C000012345678901", CardIssuingAuthorityName = "Authority", BodyName = "Road Inspection",
                    BodyAddress = "Main Street 1", HolderFirstNames = "Anna", HolderSurname = "Nowak"
                }, null)
            };
        }

        [Theory]
        [InlineData(new byte[] { 0x01, 0xAA, 0xBB })]
        [InlineData(new byte[0])]
        public void GeneratePdfWritesTheReadingIntoTheReport(byte[] encrypted)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                // Report texts come from this resource manager in the current UI culture, the same
                // culture the assertion below reads.
                new ReportBuilder(Reading(encrypted), LanGen.Strings.ResourceManager).GeneratePdf(path);

                string text = PdfText(File.ReadAllBytes(path));
                Assert.Contains("C000012345678901", text);
                Assert.Contains(LanGen.Strings.RTM18Description, text);
            }
            finally
            {
                // Runs even if an assertion fails; File.Delete does not throw for a missing file.
                File.Delete(path);
            }
        }

        [Fact]
        public void GenerateAsyncReportsAReportThatCannotBeWritten()
        {
            // The GUID folder is never created, so writing the report has to fail.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "report.pdf");

            // Wait wraps the failed task's exception in an AggregateException.
            var error = Assert.Throws<AggregateException>(() => new ReportBuilder(Reading(0x01, 0xAA, 0xBB), LanGen.Strings.ResourceManager).GenerateAsync(path).Wait());

            Assert.IsType<DirectoryNotFoundException>(error.InnerException);
        }

        // The text of a PdfSharpCore file: inflates its streams and reads the glyph ids of each <hex> Tj string through
        // every ToUnicode map (<first><last><unicode> ranges) in turn; the right font's reading is among them.
        private static string PdfText(byte[] pdf)
        {
            // Singleline lets the dot match line breaks, and the lazy match stops at the first
            // endstream. Latin-1 maps each byte to one character and back, so stream bytes survive
            // the round trip.
            var streams = Regex.Matches(Latin1(pdf), @"stream\r?\n(.*?)\r?\nendstream", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Inflate(Encoding.GetEncoding(28591).GetBytes(m.Groups[1].Value))).ToList();
            // Collects the hex strings drawn with the Tj operator, in the order the streams hold
            // them.
            var strings = streams.SelectMany(s => Regex.Matches(s, @"<([0-9A-F]+)>\s*Tj").Cast<Match>()).Select(m => m.Groups[1].Value).ToList();
            var text = new StringBuilder();
            foreach (string map in streams.Where(s => s.Contains("beginbfrange")))
            {
                // Only ranges of four hex digits are read, so glyph ids are two bytes.
                var ranges = Regex.Matches(map, @"<([0-9A-F]{4})><([0-9A-F]{4})><([0-9A-F]{4})>").Cast<Match>()
                    .Select(m => m.Groups.Cast<Group>().Skip(1).Select(g => Convert.ToInt32(g.Value, 16)).ToArray()).ToList();
                foreach (string hex in strings)
                {
                    // Takes four hex digits per glyph and skips any shorter leftover.
                    for (int i = 0; i + 4 <= hex.Length; i += 4)
                    {
                        int glyph = Convert.ToInt32(hex.Substring(i, 4), 16);
                        int[] range = ranges.FirstOrDefault(r => r[0] <= glyph && glyph <= r[1]);
                        // A glyph outside every range becomes '?'. Example: with the range
                        // <0003><0005><0041>, glyph 4 maps to 0x41 + 4 − 3, which is "B".
                        text.Append(range == null ? '?' : (char)(range[2] + glyph - range[0]));
                    }
                    text.Append(' ');
                }
            }
            return text.ToString();
        }

        private static string Latin1(byte[] data) => Encoding.GetEncoding(28591).GetString(data);

        private static string Inflate(byte[] data)
        {
            try
            {
                // Skips the first two bytes, the zlib header, because DeflateStream reads raw
                // deflate data.
                using (var input = new DeflateStream(new MemoryStream(data, 2, data.Length - 2), CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    input.CopyTo(output);
                    return Latin1(output.ToArray());
                }
            }
            catch (InvalidDataException)
            {
                // A stream that is not compressed comes back as its plain text.
                return Latin1(data);
            }
        }

        private static string ChooseLanguage(string saved, string systemCulture)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            // GetLanguages is null until the languages have been registered, and this call
            // registers them.
            if (LanguageManager.GetLanguages() == null)
                typeof(LanguageManager).GetMethod("RegisterLanguages", flags).Invoke(null, null);
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Settings.Default.ChosenAppLangIsoTwoLetter = saved;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(systemCulture);
            try
            {
                // The chosen entry's key is a two-letter language code.
                return ((ImageEntry)typeof(LanguageManager).GetMethod("ChooseInitialLanguage", flags).Invoke(null, null)).GetKey();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                // The setting is left empty, which is the state the last two cases in the test
                // below expect.
                Settings.Default.ChosenAppLangIsoTwoLetter = string.Empty;
            }
        }

        [Fact]
        public void LanguageIsTheSavedOneElseTheSystemsElseEnglish()
        {
            // A saved language wins over the system culture.
            Assert.Equal("de", ChooseLanguage("de", "fr-FR"));
            // With nothing saved, "fr-FR" gives its two-letter code.
            Assert.Equal("fr", ChooseLanguage(string.Empty, "fr-FR"));
            // A system culture with no registered language falls back to English.
            Assert.Equal("en", ChooseLanguage(string.Empty, "ja-JP"));
            // Every registered language has an image that loads.
            Assert.All(LanguageManager.GetLanguages(), language => Assert.NotNull(language.LoadImage()));
        }

        [Fact]
        public void ChosenLanguageGetsItsTexts()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
            try
            {
                // The generated resource class reads the current UI culture, so this returns the
                // Polish text.
                Assert.Equal("Program zostanie teraz zamknięty.", LanGen.Strings.StopProgramMSGL1);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
