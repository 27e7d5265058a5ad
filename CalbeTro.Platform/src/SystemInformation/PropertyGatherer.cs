/*
 * Turns an info supplier into name/value text in four forms: a list, a semicolon-joined string, a
 * dictionary or XML. AsList and AsDictionary use an object's own entries when it is a
 * Dictionary<string,string>; otherwise they reflect over its public properties and keep those
 * whose Browsable attribute is true. AsString is built from AsList. AsXML uses obj.ToDictionary
 * instead of AsDictionary.
 */
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Xml;
using System.IO;

namespace CalbeTro.Platform.SystemInformation
{
    public class PropertyGatherer
    {
        /// <summary>
        /// Returns the object's properties as a string.
        /// </summary>
        public static string AsString(IInfoSupplier obj)
        {
            // For example, entries "A: 1" and "B: 2" give "A: 1;B: 2;"; no entries give an empty
            // string.
            List<string> props = AsList(obj);
            StringBuilder sb = new StringBuilder();
            foreach (string s in props)
            {
                sb.AppendFormat("{0};", s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the object's properties as a list.
        /// </summary>
        public static List<string> AsList(IInfoSupplier obj)
        {
            List<string> properties = new List<string>();
            // Applies to an object that is both an info supplier and a string dictionary; each
            // entry becomes "Key: Value".
            if (obj is System.Collections.Generic.Dictionary<string, string>)
            {
                Dictionary<string, string>  dict = obj as Dictionary<string, string>;
                foreach (KeyValuePair <string, string> ent in dict)
                {
                    properties.Add(string.Format("{0}: {1}", ent.Key, ent.Value));
                }
            }
            else
            {
                // Reflection returns public properties only.
                PropertyInfo[] pinfo = obj.GetType().GetProperties();
                foreach (PropertyInfo p in pinfo)
                {
                    // TypeDescriptor returns a default BrowsableAttribute, which is true, for
                    // properties that declare none, so only properties marked Browsable(false) are
                    // left out.
                    AttributeCollection attrs = TypeDescriptor.GetProperties(obj)[p.Name].Attributes;
                    BrowsableAttribute bAttr = (BrowsableAttribute)attrs[typeof(BrowsableAttribute)];
                    if (bAttr.Browsable)
                        properties.Add(string.Format("{0}: {1}", p.Name, p.GetValue(obj, null)));
                }
            }
            return properties;
        }

        /// <summary>
        /// Returns the object's properties as a dictionary.
        /// </summary>
        public static Dictionary<string, string> AsDictionary(IInfoSupplier obj)
        {
            Dictionary<string, string> dict = null;
            if (obj is System.Collections.Generic.Dictionary<string, string>)
            {
                // The object itself is returned, not a copy, so changes made by the caller change
                // the object.
                dict = obj as Dictionary<string, string>;
            }
            else
            {
                dict = new Dictionary<string, string>();
                PropertyInfo[] pinfo = obj.GetType().GetProperties();
                foreach (PropertyInfo p in pinfo)
                {
                    AttributeCollection attrs = TypeDescriptor.GetProperties(obj)[p.Name].Attributes;
                    BrowsableAttribute bAttr = (BrowsableAttribute)attrs[typeof(BrowsableAttribute)];
                    if (bAttr.Browsable)
                        dict.Add(p.Name, System.Convert.ToString(p.GetValue(obj, null)));
                }
            }
            return dict;
        }

        /// <summary>
        /// Returns a xml description about the object.
        /// </summary>
        /// <param name="obj">Info about this object.</param>
        public static string AsXML(IInfoSupplier obj)
        {
            // The XML has a root element named obj.Name, which must be a valid XML name,
            // containing one Item element per entry with Name and Value attributes, each on its
            // own line; for example, <Screen>, then <Item Name="MonitorCount" Value="2" />, then
            // </Screen>.
            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.WriteStartElement(obj.Name);
            writer.WriteRaw("\r\n");
            Dictionary<string, string> items = obj.ToDictionary();
            foreach(KeyValuePair <string, string> item in items)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Name", item.Key);
                writer.WriteAttributeString("Value", item.Value);
                writer.WriteEndElement();
                writer.WriteRaw("\r\n");
            }
            writer.WriteEndElement();
            // The text is taken from the StringWriter after the root element has been closed.
            string result = sw.ToString();
            writer.Close();
            sw.Close();
            return result;
        }
    }
}
