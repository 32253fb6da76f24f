/*
 * Status codes carried in responses and commands carried in requests.
 */
namespace Almero.Colloquium
{
	public enum ErrorCode
	{
		OK = 0,
		STREAM_DATA,
		KEEP_ALIVE
	}

	public enum ServerCommand
	{
		REQUEST = 0,
		REGISTER_STREAM,
		UNREGISTER_STREAM,
		ACK
	}
}
