/*
 * Turns an object graph into bytes with BinaryFormatter and back again. Every type in the graph
 * must be serializable, and ByteArrayToObject returns a plain object that the caller casts to the
 * stored type.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalbeTro.Platform.Persistence
{
    public class ObjectByteArrayConverter
    {
        public static byte[] ObjectToByteArray(object oObject)
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(oStream, oObject);
                return oStream.ToArray();
            }
        }

        public static object ByteArrayToObject(byte[] oBytes)
        {
            using (MemoryStream oStream = new MemoryStream(oBytes))
            {
                return new BinaryFormatter().Deserialize(oStream);
            }
        }
    }
}
