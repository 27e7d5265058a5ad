/*
 * The contract for a string-keyed, string-valued attribute collection. Its members mirror
 * Dictionary<string, string>, so Attributes meets most of them through inheritance and meets
 * Equals through object.
 */
using System.Collections.Generic;

namespace CalbeTro.Platform.Common
{
    public interface IAttributes
    {
        void Add(string Key, string Value);

        void AddRange(IAttributes Attributes);

        void Clear();

        bool ContainsKey(string Key);

        bool ContainsValue(string Value);

        int Count
        {
            get;
        }

        bool Equals(object Obj);

        Dictionary<string, string>.Enumerator GetEnumerator();

        bool Remove(string Key);

        string this[string strKey]
        {
            get;
        }
    }
}
