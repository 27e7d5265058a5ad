/*
 * Static helpers that turn strings into ASCII bytes, encode bytes to Base64 text and decode it
 * back, and compare byte arrays. SignedZip uses them to decode the principal signature, build the
 * DN bytes it must match, and compare the .SF bytes with the signature block's content.
 */
using System;
using System.Text;

namespace Sage.Ssdp.Security.Client
{
    class EncodingHelper
    {
        public static byte[] StrToByteArray(string str)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        public static string ConvertToString(byte[] bytes_in)
        {
            // Null input gives an empty string instead of reaching Convert.ToBase64String.
            if (bytes_in == null)
                return "";
        
            return Encode(bytes_in);
        }
        
        public static string Encode(byte[] encbuff)
        {
            return Convert.ToBase64String(encbuff);
        }

        public static string Encode(string str)
        {
           // Uses ASCII, unlike base64Encode which uses UTF-8. For "é" this gives byte 0x3F and
           // "Pw==", while base64Encode gives C3 A9 and "w6k=".
           byte[] decbuff = System.Text.Encoding.ASCII.GetBytes(str);
           return Convert.ToBase64String(decbuff);
        }

        public static byte[] Decode(string str){
            return Convert.FromBase64String(str);
        }

        public static string base64Encode(string data)
        {
            byte[] encDataByte = System.Text.Encoding.UTF8.GetBytes(data);
            string encodedData = Convert.ToBase64String(encDataByte);

            return encodedData;
        }
               
        /// <summary>
        /// Returns false on a length mismatch or at the first differing byte; null on either side
        /// throws instead of counting as unequal.
        /// </summary>
        public static bool ArraysEqual(byte[] ba1, byte[] ba2) 
        { 
            if (ba1 == null) { throw new ArgumentNullException("ba1"); }
            if (ba2 == null) { throw new ArgumentNullException("ba2"); }
           if (ba1.Length != ba2.Length) return false; 
           for (int i = 0; i < ba1.Length; i++) { 
               if (ba1[i] != ba2[i]) { 
                   return false; 
               } 
           } 
           return true; 
        }
    }
}
