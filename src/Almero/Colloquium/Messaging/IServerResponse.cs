namespace Almero.Colloquium.Messaging
{
	/// <summary>
	/// IServerResponse defines methods that are used to prepare message for transport
	/// and messages that are used to be responses 
	/// </summary>
	public interface IServerResponse<T> : IServerMessage<T>
	{
		/// <summary>
		/// This field also carries STREAM_DATA and KEEP_ALIVE, so a nonzero value is not always an
		/// error.
		/// </summary>
		ErrorCode ErrorCode { get; set; }
		bool IsResponse { get; }
	}
}
