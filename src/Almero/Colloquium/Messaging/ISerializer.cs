namespace Almero.Colloquium.Messaging
{
	/// <summary>
	/// Serialize T or anything that implements IServerMessage.
	/// </summary>
	public interface ISerializer<T1> where T1:class
	{
		byte[] Serialize(IServerMessage<T1> @object);
		/// <summary>
		/// The return type is object, so callers cast the result to T2.
		/// </summary>
		object Deserialize<T2>(byte[] data, int offset, int length)
			where T2:IServerMessage<T1>;
	}
}
