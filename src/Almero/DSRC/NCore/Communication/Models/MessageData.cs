using System.Collections.Generic;

namespace Almero.DSRC.NCore.Communication.Models
{
    /// <summary>
    /// The answer of a data download: the antenna status and the vehicles received.
    /// Without a vehicle list (no valid answer) it is empty.
    /// </summary>
    public class MessageData
    {
        public AntennaStatus AntennaStatus { get; }

        public IList<Vehicle> Vehicles { get; }

        public bool IsEmpty
        {
            // Only a null list counts as empty. An empty vehicle list is not IsEmpty.
            get { return Vehicles == null; }
        }

        /// <summary>
        /// Antenna status UNKNOWN and no vehicle list, so IsEmpty is true.
        /// </summary>
        public MessageData() : this(AntennaStatus.UNKNOWN, (IList<Vehicle>)null)
        {
        }

        /// <summary>
        /// The array is kept as given and not copied. Used as an IList it is fixed size, so Add and
        /// Remove throw NotSupportedException.
        /// </summary>
        public MessageData(AntennaStatus antennaStatus, Vehicle[] vehicles) : this(antennaStatus, (IList<Vehicle>)vehicles)
        {
        }

        public MessageData(AntennaStatus antennaStatus, List<Vehicle> vehicles) : this(antennaStatus, (IList<Vehicle>)vehicles)
        {
        }

        /// <summary>
        /// A private, typed target for the casts. A call such as new MessageData(status, null) on
        /// the public overloads does not compile because it is ambiguous.
        /// </summary>
        private MessageData(AntennaStatus antennaStatus, IList<Vehicle> vehicles)
        {
            AntennaStatus = antennaStatus;
            Vehicles = vehicles;
        }
    }
}
