using System;

namespace Almero.Colloquium.Messaging
{
	/// <summary>
	/// IMessageFactory defines methods with which we can create class compatible with IServerMessage
	/// </summary>
	public interface IMessageFactory<T1, T2>
		where T1 : class
		where T2 : class
	{
		/// <summary>
		/// Reads only data[offset] through data[offset + length - 1], decoded by the given
		/// serializer.
		/// </summary>
		IServerRequest<T1> CreateRequest(ISerializer<T1> serializer, byte[] data, int offset, int length);
		/// <summary>
		/// Builds a request from an id and a command alone, without serialized data.
		/// </summary>
		IServerRequest<T1> CreateRequest(Guid id, ServerCommand command);

		IServerResponse<T2> CreateResponse(ISerializer<T2> serializer, byte[] data, int offset, int length);
		IServerResponse<T2> CreateResponse(Guid id, ErrorCode errorCode);
	}
}
