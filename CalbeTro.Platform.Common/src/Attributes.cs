/*
 * A string-to-string dictionary that meets IAttributes and adds AddRange. Its indexer is read-only
 * and returns an empty string for a missing key instead of throwing.
 */
using System;
using CalbeTro.Platform.Persistence;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalbeTro.Platform.Common
{
    [Serializable]
    public class Attributes : Dictionary<string, string>, IAttributes   
    {
        public Attributes() : base()
        {
        }

        /// <summary>
        /// Dictionary serializes its contents through ISerializable, so the binary formatter needs
        /// this constructor to rebuild a derived dictionary.
        /// </summary>
        public Attributes(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
           
        }

        // Add a collection of attributes to this collection of attributes
        public void AddRange(IAttributes oAttributes)
        {
            foreach (KeyValuePair<string, string> attrib in oAttributes)
            {
                // Add throws on a key already present, and the entries copied before it stay in
                // place.
                Add(attrib.Key, attrib.Value);
            }
        }

        public string this[string strKey]
        {
            get
            {
                string strValue = string.Empty;
                if (ContainsKey(strKey))
                {
                    strValue = base[strKey];
                }

                return strValue;
            }
        }

        bool IAttributes.ContainsValue(string strValue)
        {
            return ContainsValue(strValue);
        }

        Dictionary<string, string>.Enumerator IAttributes.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
