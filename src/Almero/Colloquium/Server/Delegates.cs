/*
 * Function shapes for turning an object into bytes and back from a slice.
 */
namespace Almero.Colloquium.Server
{
	public delegate byte[] Serializer<T>(T @object);
	public delegate T Deserializer<T>(byte[] data, int offset, int count);
}
