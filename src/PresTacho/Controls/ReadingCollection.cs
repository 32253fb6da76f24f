/*
 * Holds tacho readings as an observable list and drops those whose time has come, except readings
 * flagged as manipulated, which stay. Disposing the list disposes every reading in it.
 */
using Almero.DSRC.NCore.Communication.Models;
using Almero.Utils.Time;
using PresTacho.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PresTacho.Controls
{
    internal class ReadingCollection : ObservableCollection<TachoReading>, IVehicleList, IDisposable
    {
        private bool disposed;

        public ReadingCollection()
        {
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                foreach (TachoReading item in base.Items)
                {
                    item.Dispose();
                }
                GC.SuppressFinalize(this);
                this.disposed = true;
            }
        }

        public int RemoveObsolete(UnixTime now)
        {
            // The matches are copied into a list first, because removing items while the query
            // still enumerates the collection would throw.
            var obsolete = (from reading in this
                            where (!reading.Manipulated && reading.HasPassed(now))
                            select reading).ToList<TachoReading>();
            obsolete.ForEach(delegate (TachoReading reading)
            {
                this.Remove(reading);
            });
            return obsolete.Count<TachoReading>();
        }
    }
}
