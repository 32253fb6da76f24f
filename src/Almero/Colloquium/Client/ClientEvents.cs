/*
 * Callback signatures: one receives a typed server response, the other a connection-state flag.
 */
using Almero.Colloquium.Messaging;

namespace Almero.Colloquium.Client
{
	public delegate void OnMessageHandler<T>(IServerResponse<T> response);
	public delegate void OnConnectionChangeHandler(bool isConnected);
}
