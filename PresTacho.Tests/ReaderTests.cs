/*
 * Runs TachoReader against a PC/SC reader that PRESTACHO_PCSC_READERS maps to a card image file.
 * xUnit builds a new instance per test, so each test gets its own temp folder with a copy of
 * control-card.txt and can rewrite or delete that copy freely. Dispose disposes the reader, clears
 * the variable and removes the folder. OpenCard must run after the constructor has set the
 * variable; it detects the one reader and initializes it with T1. Deleting the card file counts as
 * removing the card and writing it back as inserting it, and the tests wait up to five seconds for
 * the matching event.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Almero.Reader;
using Almero.Reader.Cards;
using Xunit;

namespace PresTacho.Tests
{
    /// <summary>005 on the PC/SC stand-in: the reader is named, and its card image given, by PRESTACHO_PCSC_READERS.</summary>
    [Collection("PC/SC stand-in")]
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// Must match the reader name put into the variable in the constructor.
        /// </summary>
        private const string ReaderName = "Test Reader 0";
        /// <summary>
        /// The GUID keeps the folders of different tests apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "prestacho-reader-" + Guid.NewGuid().ToString("N"));
        private readonly string cardFile;
        private TachoReader reader;

        public ReaderTests()
        {
            Directory.CreateDirectory(folder);
            cardFile = Path.Combine(folder, "card.txt");
            // control-card.txt has to be copied beside the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "control-card.txt"), cardFile);
            // The value is the reader name, "=", then the card file path.
            Environment.SetEnvironmentVariable("PRESTACHO_PCSC_READERS", ReaderName + "=" + cardFile);
        }

        public void Dispose()
        {
            // reader stays null when a test never opened the card.
            reader?.Dispose();
            Environment.SetEnvironmentVariable("PRESTACHO_PCSC_READERS", null);
            Directory.Delete(folder, true);
        }

        private TachoReader OpenCard()
        {
            IReaderDetector detector = DetectorFactory.Create(ReaderType.PCSC.ToString());
            // Single throws unless exactly one reader is listed; the reader is kept in the field
            // so Dispose can release it.
            reader = new TachoReader(detector.GetReader(detector.Devices.Single()));
            // After the card is removed this call throws NoSmartCardException, as the last test
            // shows.
            reader.Init(Protocol.T1);
            return reader;
        }

        [Fact]
        public void ReadsApplicationIdentificationAndIdentification()
        {
            TachoReader card = OpenCard();

            ApplicationIdentification appId = card.GetAppId();
            CardIdentification cardId = card.GetCardId();

            // The expected values are the ones held in the card image file.
            Assert.True(appId.TypeOfTachographCard.IsControlCard());
            Assert.Equal("PL00000012345001", cardId.CardNumber);
            Assert.Equal("PL", cardId.IssuingMemberState);
            Assert.Equal("Sample Road Transport Inspectorate", cardId.CardIssuingAuthorityName);
            Assert.Equal("KOWALSKI", cardId.HolderSurname);
            Assert.Equal("JAN", cardId.HolderFirstNames);
            Assert.Equal(new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc), cardId.CardValidityBegin.AsDateTime());
            Assert.Equal(new DateTime(2029, 1, 1, 0, 0, 0, DateTimeKind.Utc), cardId.CardExpiryDate.AsDateTime());
        }

        [Fact]
        public void ProcessDsrcReturnsThePlaintextOfTheRequest()
        {
            byte[] plaintext = Enumerable.Range(0, 150).Select(i => (byte)i).ToArray();
            // 0x87 is followed by 0x81, the long length form with one length byte; that byte is
            // 151, the 150 plaintext bytes plus the leading 0x01.
            byte[] encrypted = new byte[] { 0x87, 0x81, (byte)(plaintext.Length + 1), 0x01 }.Concat(plaintext).ToArray();
            // This is an 0x81 object of sixteen zero bytes followed by an 0x8E object of eight
            // zero bytes.
            byte[] security = new byte[] { 0x81, 0x10 }.Concat(new byte[16]).Concat(new byte[] { 0x8E, 0x08 }).Concat(new byte[8]).ToArray();

            byte[] response = OpenCard().ProcessDSRC(encrypted.Concat(security).ToArray());

            Assert.Equal(plaintext, response);
        }

        [Fact]
        public void CardTypeRuleRejectsADriverCard()
        {
            // Replaces each line starting "03 " with "01", after which the reader reports a driver
            // card.
            File.WriteAllLines(cardFile, File.ReadAllLines(cardFile).Select(line => line.StartsWith("03 ") ? "01" : line));

            ApplicationIdentification appId = OpenCard().GetAppId();

            Assert.Equal(TypeOfTachographCardId.DRIVER, appId.TypeOfTachographCard);
            Assert.False(appId.TypeOfTachographCard.IsControlCard());
        }

        [Fact]
        public void FirstGenerationCardIsRefused()
        {
            // Replaces each line starting "01 00 " with "00 00", after which GetAppId throws.
            File.WriteAllLines(cardFile, File.ReadAllLines(cardFile).Select(line => line.StartsWith("01 00 ") ? "00 00" : line));

            Assert.Throws<NoSecondGenerationCardException>(() => OpenCard().GetAppId());
        }

        [Fact]
        public void ErrorStatusWordBecomesSmartCardException()
        {
            TachoReader card = OpenCard();

            // The error status word returned for this short request reaches the caller as
            // CardStatus.
            var exception = Assert.Throws<SmartCardException>(() => card.ProcessDSRC(new byte[] { 0x81, 0x02, 0x00, 0x00 }));

            Assert.Equal(ApduResponse.INCORRECT_DATA, exception.CardStatus);
        }

        [Fact]
        public void RemovingTheCardRaisesSmartCardRemove()
        {
            TachoReader card = OpenCard();
            var removed = new ManualResetEventSlim();
            IReader removedFrom = null;
            // The handler records which reader raised the event before releasing the wait.
            card.Reader.SmartCardRemove += r => { removedFrom = r; removed.Set(); };

            File.Delete(cardFile);

            Assert.True(removed.Wait(TimeSpan.FromSeconds(5)));
            Assert.Same(card.Reader, removedFrom);
            // Removal also clears the reader's initialized state.
            Assert.False(card.IsInitialized);
        }

        [Fact]
        public void CardPresenceFollowsRemovalAndInsertion()
        {
            TachoReader card = OpenCard();
            var removed = new ManualResetEventSlim();
            var inserted = new ManualResetEventSlim();
            card.Reader.SmartCardRemove += r => removed.Set();
            card.Reader.SmartCardInsert += r => inserted.Set();
            // The card text is kept so the file can be written back as a card insertion.
            string image = File.ReadAllText(cardFile);

            File.Delete(cardFile);
            Assert.True(removed.Wait(TimeSpan.FromSeconds(5)));
            Assert.False(card.Reader.GetCardPresence());

            File.WriteAllText(cardFile, image);
            Assert.True(inserted.Wait(TimeSpan.FromSeconds(5)));
            Assert.True(card.Reader.GetCardPresence());
        }

        [Fact]
        public void InitAfterTheCardIsRemovedThrowsNoSmartCardException()
        {
            TachoReader card = OpenCard();
            var removed = new ManualResetEventSlim();
            card.Reader.SmartCardRemove += r => removed.Set();

            File.Delete(cardFile);
            Assert.True(removed.Wait(TimeSpan.FromSeconds(5)));

            Assert.Throws<NoSmartCardException>(() => card.Init(Protocol.T1));
        }
    }
}
