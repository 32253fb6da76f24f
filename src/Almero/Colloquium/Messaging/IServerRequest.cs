namespace Almero.Colloquium.Messaging
{
	/// <summary>
	/// IServerRequest defines messages that are sent to the server
	/// together with the command to execute
	/// </summary>
	public interface IServerRequest<T> : IServerMessage<T>
	{
		/// <summary>
		/// Tells the server what to do with the message, such as register or unregister a stream.
		/// </summary>
		ServerCommand Command { get; set; }
	}
}
