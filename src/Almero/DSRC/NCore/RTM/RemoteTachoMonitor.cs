using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;

using Almero.DSRC.NCore.RTM.Elements; //vehicle registration plate, driving time


namespace Almero.DSRC.NCore.RTM
{
    [Serializable()]
    public enum FilterLevels
    {
        SKIPPED,               ///if the element was older than the given timestamp
        WARNING,               ///if the element was not existent in vehicle data but globally caught
        ALERT,                 ///if the requested element were existent and caught
    }

    /// <summary>
    /// Member values are positions. The builder creates entries in this order, RtmData.GetEntry(id)
    /// indexes by them, and RtmData.Count is the number of members. Reordering or inserting members
    /// breaks Sizes and the factory list in RemoteTachoMonitorBuilder.
    /// </summary>
    public enum RemoteTachoMonitor
    {

        VEHICLE_REGISTRATION_PLATE = 0,
        SPEEDING_EVENT = 1,
        DRIVING_WITHOUT_VALID_CARD = 2,
        VALID_DRIVER_CARD = 3,
        CARD_INSERTION_WHILE_DRIVING = 4,
        MOTION_DATA_ERROR = 5,
        VEHICLE_MOTION_CONFLICT = 6,
        SECOND_DRIVER_CARD = 7,
        CURRENT_ACTIVITY = 8,
        LAST_SESSION_CLOSED = 9,
        POWER_SUPPLY_INTERRUPTION = 10,
        SENSOR_FAULT = 11,
        TIME_ADJUSTMENT = 12,
        SECURITY_BREACH_ATTEMPT = 13,
        LAST_CALIBRATION = 14,
        PREVIOUS_CALIBRATION = 15,
        DATE_TACHOGRAPH_CONNECTED = 16,
        CURRENT_SPEED = 17,
        TIMESTAMP = 18,
        LAST_GNSS_AUTH_TIMESTAMP = 19,

        CONTINOUS_DRIVING= 20,
        LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT = 21, 
        LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK = 22, 
        WEEKLY_DRIVING_TIME = 23, 
        FORTNIGHTLY_DRIVING_TIME = 24
    };

    /// Versions of the serialization
    public enum Version
    {
        /// <summary>
        /// RemoteTachoMonitorBuilder picks Extended when the input covers every entry width, and
        /// Basic when it covers only the basic entries.
        /// </summary>
        Basic = 0,      //Is the first version which contains the needed information
        Extended = 1,   //Is the second version containing the full vehdat.bin
    }

    /// Builder for the different kind of data
    public interface IBuilder
    {
        /// <summary>
        /// The returned data holds its entries in RemoteTachoMonitor order.
        /// </summary>
        IRtmData Build();
    }

    /// Base interface for several datas (BASIC or EXTENDED)
    public interface IRtmData: IEnumerable<IElement>
    {
        /// <summary>
        /// RtmData derives this from its entry count rather than storing it.
        /// </summary>
        Version Version { get;  }

        /// Returns the entry according to the ID
        /// @param id Monitor id
        IElement GetEntry (int id);

        /// Returns the entry according to the class
        /// @param T Monitor class
        T GetEntry<T>() where T : IElement;
      
        /// @param id Monitor id
        bool ManipulationOccured(int id);

        /// Returns access to all elements
        List<IElement> Entries
        { get; }

        /// Returns the underlying binary
        byte[] Bytes
        { get; }
    }
}
