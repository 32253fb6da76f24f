/*
 * Carries one reading's parsed tacho data, card and authority details, photo and transit status,
 * plus ImageData, which keeps raw image bytes and decodes them on request. Most properties have
 * internal setters and are filled by TachoReadingBuilder.Build; only Manipulated is publicly
 * settable, and it decides whether ReadingCollection.RemoveObsolete keeps a reading past its time.
 * Code and Description both come from the text of the first RtmData entry and are empty when there
 * is no RtmData. Disposing a reading releases only its Image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace PresTacho.Controls
{
    [Serializable]
    internal class TachoReading : IDisposable
    {
        private bool disposed;

        private Almero.DSRC.NCore.Communication.Models.RideId rideIdentifier;

        private Almero.DSRC.Interface.RTM monitor;

        private Almero.DSRC.NCore.RTM.IRtmData rtmData;

        private Almero.Reader.Cards.Authority authority;

        private Image image;

        private Almero.Utils.Time.UnixTime time;

        private bool manipulated;

        public IList<ImageData> imageParts;

        private IList<Almero.DSRC.NCore.RTM.FilterLevels> filterLevels;

        private PresTacho.Models.TransitStatus status;

        private Almero.Reader.Cards.CardIdentification cardIdentification;

        public Almero.DSRC.NCore.Communication.Models.RideId RideIdentifier
        {
            get => this.rideIdentifier;
            internal set => this.rideIdentifier = value;
        }

        public Almero.DSRC.Interface.RTM Monitor
        {
            get => this.monitor;
            internal set => this.monitor = value;
        }

        public Almero.DSRC.NCore.RTM.IRtmData RtmData
        {
            get => this.rtmData;
            internal set => this.rtmData = value;
        }

        public Almero.Reader.Cards.Authority Authority
        {
            get => this.authority;
            internal set => this.authority = value;
        }

        public Image Image
        {
            get => this.image;
            internal set => this.image = value;
        }

        public Almero.Utils.Time.UnixTime Time
        {
            get => this.time;
            internal set => this.time = value;
        }

        public bool Manipulated
        {
            get
            {
                return this.manipulated;
            }
            set
            {
                this.manipulated = value;
            }
        }

        public IList<Almero.DSRC.NCore.RTM.FilterLevels> FilterLevels
        {
            get => this.filterLevels;
            internal set => this.filterLevels = value;
        }

        public PresTacho.Models.TransitStatus Status
        {
            get => this.status;
            internal set => this.status = value;
        }

        public Almero.Reader.Cards.CardIdentification CardIdentification
        {
            get => this.cardIdentification;
            internal set => this.cardIdentification = value;
        }

        public string Description
        {
            get
            {
                if (!this.HasRtmData)
                {
                    return String.Empty;
                }
                // Splits at the first space only and returns the rest, so entry text "ab cd ef"
                // gives "cd ef". The text must contain a space, or index 1 does not exist.
                return this.RtmData.GetEntry(0).ToString().Split(new Char[] { ' ' }, 2)[1];
            }
        }

        public string Code
        {
            get
            {
                if (!this.HasRtmData)
                {
                    return String.Empty;
                }
                // Takes the part before the first space, so "ab cd ef" gives "ab". Text without a
                // space is returned whole.
                return this.RtmData.GetEntry(0).ToString().Split(new Char[] { ' ' })[0];
            }
        }

        public bool HasPassed(Almero.Utils.Time.UnixTime now)
        {
            // True once now is at or after Time, so a reading stamped exactly now already counts
            // as passed.
            return now.Subtract(this.Time).TotalSeconds >= 0;
        }

        public void Dispose()
        {
            // Only the Image is disposed, and other referenced objects are left alone. The flag
            // makes repeat calls do nothing.
            if (!this.disposed)
            {
                Image current = this.Image;
                if (current != null)
                {
                    current.Dispose();
                }
                this.disposed = true;
            }
        }

        public bool HasRtmData
        {
            get
            {
                return this.RtmData != null;
            }
        }

        public TachoReading()
        {
            // Readings start unflagged, so RemoveObsolete drops them once their time has passed.
            this.manipulated = false;
        }
    }

    internal class ImageData
    {
        private readonly byte[] bytes;

        public byte[] CloneBytes
        {
            get
            {
                // Returns a copy so callers cannot alter the stored array. The constructor keeps
                // the caller's array by reference, without copying it.
                return (byte[])this.bytes.Clone();
            }
        }

        public ImageData(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public Image ToImage()
        {
            // Missing or empty bytes give null, as does data that fails to decode in the catch
            // below, so callers get null rather than an exception.
            if (this.bytes == null || this.bytes.Length == 0)
            {
                return null;
            }
            try
            {
                // The MemoryStream is not disposed here, because Image.FromStream needs its stream
                // to stay open for as long as the image is used.
                return Image.FromStream(new MemoryStream(this.bytes));
            }
            catch
            {
                return null;
            }
        }
    }
}
