/*
 * A serializable key/value pair of strings with read-write Key and Value properties.
 */
using System;

namespace CalbeTro.Platform.Common
{
    [Serializable]
    public class Attribute
    {
        /// <summary>
        /// Both fields start as empty strings, so a default-constructed Attribute never reports
        /// null. The two-argument constructor stores whatever it is given, null included.
        /// </summary>
        private string _strKey = string.Empty;
        private string _strValue = string.Empty;

        public Attribute ()
        {

        }

        public Attribute (string strKey, string strValue)
        {
            _strKey = strKey;
            _strValue = strValue;
        }
	
	    public string Key
	    {
		    get 
            { 
                return _strKey; 
            }
		    set 
            { 
                _strKey = value; 
            }
	    }
	
	    public string Value
	    {
		    get 
            { 
                return _strValue; 
            }
		    set 
            { 
                _strValue = value; 
            }
	    }
    }
}
