/*
 * Deep-copies a value, as an extension on any type, by binary-serializing it into a memory stream
 * and deserializing it back.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class GarlicObjectCopier
{
    public static T Clone<T>(this T source)
    {
        // The check uses the static type T, so even a null source throws when T is not
        // serializable.
        if (!typeof(T).IsSerializable)
            throw new System.ArgumentException("The type must be serializable.", "source");

        if (System.Object.ReferenceEquals(source, null))
            return default(T);

        System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        using (stream)
        {
            formatter.Serialize(stream, source);
            // Rewinds so deserialization reads from what was just written.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
}
