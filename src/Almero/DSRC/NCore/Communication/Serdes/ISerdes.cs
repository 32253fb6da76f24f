/*
 * Declares a generic contract that converts a T to a string and back.
 */
namespace Almero.DSRC.NCore.Communication.Serdes {
    public interface ISerdes<T> {
        string Serialize(T @object);

        T Deserialize(string @object);
    }
}
