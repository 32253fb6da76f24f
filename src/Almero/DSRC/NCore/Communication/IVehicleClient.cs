using System;
using Almero.DSRC.NCore.Communication;
using Almero.DSRC.NCore.Communication.Models;
using Almero.DSRC.NCore.Communication.Protocols;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication {

    public interface IVehicleClient
    {
        /// <summary>
        /// The interface does not extend IDisposable, so Dispose must be called directly, and a
        /// using statement on IVehicleClient does not compile.
        /// </summary>
        void Dispose();

        /// Sends an authentication request.
        /// @return The received response.
        /// @exception ReceiverNetException occurs when the request could not be sent
        /// @exception WrongResponseException occurs when the responded object was not of expected type
        /// @exception NotAuthorizedException occurs when there is currently no active authorization for this client
        /// @exception ReceiverExeption occurs when a remote execption occurred during execution
        bool Authenticate(string CardId, int Timeout);

        /// Sends a request to get data from the receiver.
        /// @return The received response.
        /// @exception ReceiverNetException occurs when the request could not be sent
        /// @exception WrongResponseException occurs when the responded object was not of expected type
        /// @exception NotAuthorizedException occurs when there is currently no active authorization for this client
        /// @exception ReceiverExeption occurs when a remote execption occurred during execution
        Vehicle[] GetRTMDatas(DateTime Start, int Timeout, bool Images);

        /// <summary>
        /// Sends a request to get data from the receiver
        /// </summary>
        /// <param name="Start">Request data from</param>
        /// <param name="Timeout">Abort after milliseconds</param>
        /// <returns>The received response.</returns>
        /// <exception cref="Almero.DSRC.NCore.ReceiverNetException"> occurs when the request could not be sent</exception>
        /// <exception cref="Almero.DSRC.NCore.WrongResponseException"> occurs when the responded object was not of expected type</exception>
        /// <exception cref="Almero.DSRC.NCore.NotAuthorizedException"> occurs when there is currently no active authorization for this client</exception>
        /// <exception cref="Almero.DSRC.NCore.ReceiverExeption"> occurs when a remote execption occurred during execution</exception>
        MessageData DownloadData(DateTime Start, int Timeout, bool Images);

        /// Sends a request to get images of a specific vehicle.
        /// 
        /// @return The received response.
        /// @exception ReceiverNetException occurs when the request could not be sent
        /// @exception WrongResponseException occurs when the responded object was not of expected type
        /// @exception NotAuthorizedException occurs when there is currently no active authorization for this client
        /// @exception ReceiverExeption occurs when a remote execption occurred during execution
        System.Collections.Generic.List<byte[]> GetImage(RideId Id, int Timeout);

        /// Sends a request to end an active authorization.
        /// 
        /// @return nothing.
        /// @exception ReceiverNetException occurs when the request could not be sent
        /// @exception WrongResponseException occurs when the responded object was not of expected type
        /// @exception NotAuthorizedException occurs when there is currently no active authorization for this client
        /// @exception ReceiverExeption occurs when a remote execption occurred during execution
        void Logout(int Timeout);

        string SessionId { get; set; }

        Action OnPermissionError { get; set; }

        uint Timestamp { get; }

        PresTacho.AppInfo.ApplicationInfo GetApplicationId(int timeout);

        Action<int> OnSessionLimitExceeded { get; set; }

        bool IsClientConnected { get; }
    }
}

namespace Almero.DSRC.NCore.Communication.Protocols {
    /// <summary>
    /// Numbers follow declaration order (AUTHENTICATE = 0 … APP_INFO = 5). Inserting a member
    /// shifts every later value.
    /// </summary>
    public enum Command
    {
        AUTHENTICATE
        ,GET_DATA
        ,GET_DATA_AND_IMAGES
        ,GET_IMAGES
        ,LOGOUT
        ,APP_INFO
    }

    /// <summary>
    /// Numbers follow declaration order, starting at 0.
    /// </summary>
    public enum Protocol
    {
        TALVELIA,
        INELO,
        CAT
    }
}
