/*
 * Starts and stops a stream, each call returning the server's response, and raises an event for
 * each streamed message.
 */
using Almero.Colloquium.Messaging;

namespace Almero.Colloquium.Client
{
	public interface IStreamableClient<T>
	{
		IServerResponse<T> StartStreaming();
		IServerResponse<T> StopStreaming();

		event OnMessageHandler<T> OnStreamMessage;
	}
}
