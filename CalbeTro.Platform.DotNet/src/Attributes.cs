namespace CalbeTro.Platform.DotNet
{
	using System;
	using System.Collections;

	using CalbeTroPlatformInterfaces;
    using System.Windows.Forms;

    /// <summary>
    /// A collection of untyped attributes
    /// </summary>
    public class Attributes : ISBDAttributes2
    {
		Hashtable	_oMap;
		string      _strMessage; 
		public Attributes() 
		{
			_oMap = new Hashtable();
		}
		/// <summary>
		/// This property is used to get an attribute
		/// </summary>
		public object this[string Name]
		{
			get
			{
				return _oMap[Name];
			}
		}
		/// <summary>
		/// Returns the number of attributes in the collection
		/// </summary>
		public int Count
		{
			get
			{
				return _oMap.Count;
			}
		}
		/// <summary>
		/// Removes an attribute from the colleciton
		/// </summary>
		/// <param name="Name">The name of the attribute to remove</param>
		public void Remove(string Name)
		{
			_oMap.Remove(Name);
		}

		/// <summary>
		/// Clears all attributes
		/// </summary>
		public void Clear()
		{
			_oMap.Clear();
		}
		/// <summary>
		/// Adds an attribute to the collection
		/// </summary>
		/// <param name="Name">The name of the attribute</param>
		/// <param name="Value">The value of the attribute</param>
		public void Add(string Name, ref object Value)
		{
			try
			{
				// Hashtable.Add throws on a duplicate or null name. The exception is swallowed, so
				// the first value is kept and the new one is dropped without notice.
				_oMap.Add(Name, Value);
			}
			catch( Exception )
			{
            }
		}

		/// <summary>
		/// Used to iterate through the collection
		/// </summary>
		/// <returns>An enumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return _oMap.GetEnumerator();
		}

        /// <summary>
        /// The keys come back in hashtable order, which is not the order they were added.
        /// </summary>
        public string[] Keys
        {
            get 
            {
                // The array is sized from the current count, so the map must not change while the
                // keys are being copied.
                string[] keys = new string[_oMap.Keys.Count];
                int i = 0;
                foreach (object key in _oMap.Keys)
                {
                    keys[i] = key.ToString();
                    i++;
                }
                return keys;
            }
        }
   }
}
