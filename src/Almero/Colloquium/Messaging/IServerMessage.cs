using System;

namespace Almero.Colloquium.Messaging
{
	/// <summary>
	/// IServerMessage is an agreement that every IServerMessage implementer
	/// will provide serialization and identification features
	/// </summary>
	public interface IServerMessage<T>
	{
		/// <summary>
		/// Message Id used to identify response or stream
		/// </summary>
		Guid Id { get; set; }
		/// <summary>
		/// Message complete data 
		/// </summary>
		T Payload { get; set; }

		/// <summary>
		/// Does message contains stream data
		/// </summary>
		bool IsStream { get; }
	}
}
