/*
 * Turns raw DSRC bytes and monitor bytes into a TachoReading. Callers fill the public fields and
 * then call Build. Build parses the DSRC data into an RTM, uses its manufacturer code to parse the
 * monitor data, copies the fields onto the reading and derives its TransitStatus. Parsing failures
 * never escape: bad DSRC data leaves Monitor and RtmData null, and any error while evaluating the
 * status yields UNKNOWN. ReadAbortedException carries only whether an aborted read may be retried.
 */
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.Interface;
using Almero.Reader.Cards;
using Almero.Utils.Time;
using PresTacho.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PresTacho.Controls
{
    internal class TachoReadingBuilder
    {
        private byte[] dsrcData;

        private byte[] monitorData;

        public Authority authority;

        public Image image;

        public List<FilterLevels> filterLevels;

        public RideId rideId;

        public ILimits limits;

        public UnixTime currentTime;

        public CardIdentification cardIdentification;

        public TachoReadingBuilder(byte[] dsrcData, byte[] monitorData)
        {
            this.dsrcData = dsrcData;
            this.monitorData = monitorData;
        }

        public TachoReading Build()
        {
            IRtmData rtmData = null;
            RTM rtm = null;
            try
            {
                // Any exception from the RTM constructor is swallowed, leaving rtm null.
                rtm = new RTM(this.dsrcData);
            }
            catch
            {
            }
            // Monitor data is parsed only when there is an RTM, because its parser needs the
            // manufacturer code from the VU serial number. Otherwise RtmData stays null.
            if (rtm != null && this.monitorData != null && this.monitorData.Length != 0)
            {
                rtmData = new RemoteTachoMonitorBuilder(this.monitorData, rtm.VUSerialNumber.ManufacturerCode.Value)
                {
                    Limits = this.limits,
                    CurrentTime = this.currentTime
                }.Build();
            }
            TachoReading reading = new TachoReading();
            reading.Monitor = rtm;
            reading.RtmData = rtmData;
            reading.Authority = this.authority;
            reading.RideIdentifier = this.rideId;
            reading.Image = this.image;
            reading.FilterLevels = this.filterLevels;
            List<IElement> entries = (rtmData != null ? rtmData.Entries : null);
            reading.Status = this.EvaluateStatus(this.filterLevels, entries);
            // The builder's current time becomes the reading's Time, which HasPassed later
            // compares with the clock that RemoveObsolete passes in.
            reading.Time = this.currentTime;
            reading.CardIdentification = this.cardIdentification;
            return reading;
        }

        /// <summary>
        /// Zip pairs entries and levels by position and stops at the shorter list. Only pairs whose
        /// entry reports a manipulation count, and the highest level among them, by FilterLevels'
        /// own ordering, picks the status. Example: entries [manipulated, clean] with levels
        /// [WARNING, ALERT] keep only the first pair, so the maximum is WARNING and the result is
        /// ALERT. Null levels give UNKNOWN, and null entries make Zip throw, which the catch also
        /// turns into UNKNOWN.
        /// </summary>
        private TransitStatus EvaluateStatus(List<FilterLevels> levels, IList<IElement> elements)
        {
            TransitStatus transitStatus;
            if (levels == null)
            {
                return TransitStatus.UNKNOWN;
            }
            try
            {
                // The query is lazy and runs twice, once for Any and once for Max, and both runs
                // are inside the try.
                IEnumerable<ElementLevelPair> manipulated =
                    from pair in elements.Zip(levels, (element, level) => new ElementLevelPair(element, level))
                    where pair.GetElement().ManipulationOccured
                    select pair;
                if (!manipulated.Any<ElementLevelPair>())
                {
                    return TransitStatus.PASS;
                }
                // Levels map one step down: ALERT becomes STOP, WARNING becomes ALERT, and SKIPPED
                // or any other level counts as PASS.
                switch (manipulated.Max<ElementLevelPair, FilterLevels>(pair => pair.GetLevel()))
                {
                    case FilterLevels.ALERT:
                    {
                        transitStatus = TransitStatus.STOP;
                        break;
                    }
                    case FilterLevels.WARNING:
                    {
                        transitStatus = TransitStatus.ALERT;
                        break;
                    }
                    case FilterLevels.SKIPPED:
                    default:
                    {
                        transitStatus = TransitStatus.PASS;
                        break;
                    }
                }
            }
            catch
            {
                transitStatus = TransitStatus.UNKNOWN;
            }
            return transitStatus;
        }

        private class ElementLevelPair
        {
            private readonly IElement element;

            private readonly FilterLevels level;

            public IElement GetElement()
            {
                return this.element;
            }

            public FilterLevels GetLevel()
            {
                return this.level;
            }

            public ElementLevelPair(IElement element, FilterLevels level)
            {
                this.element = element;
                this.level = level;
            }
        }
    }

    internal class ReadAbortedException : Exception
    {
        private bool retryable;

        public bool Retryable
        {
            get
            {
                return this.retryable;
            }
            private set
            {
                this.retryable = value;
            }
        }

        /// <summary>
        /// Retryable is fixed here and cannot change later. No message is passed to the base
        /// Exception.
        /// </summary>
        public ReadAbortedException(bool retryable)
        {
            this.Retryable = retryable;
        }
    }
}
