/*
 * Maps a request object to its response object; both are reference types.
 */
namespace Almero.Colloquium.Server
{
	public interface IResponseProvider<T1, T2>
		where T1 : class
		where T2 : class
	{
		T2 GetResponse(T1 request);
	}
}
