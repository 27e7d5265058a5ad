/*
 * Writes an object to a file with XmlSerializer for a given type and reads it back. Both methods
 * log failures to the two loggers and the console instead of throwing. Reads return null when the
 * file is missing or cannot be read as the given type.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Persistence;

namespace CalbeTro.Platform.Common
{
    public class XmlSerialisationHelper
    {
        private static string _strMessage = null;

        public static void SerialiseObject(string strPath, object oObject, System.Type oType)
        {
            FileStream outFile = null;

            try
            {
                try
                {
                    // CreateNew throws IOException when the file already exists, which sends
                    // control to the Truncate reopen below.
                    outFile = File.Open(strPath, FileMode.CreateNew);
                }
                catch (IOException ioe)
                {
                    // The existing-file case is logged as an error too, before the reopen.
                    _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.SerialiseObject: File.Open, Exception: " + ioe.Message;
                    ExceptionLogger.LogError(_strMessage);
                    CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                    //this should be able to be overwritten without needing to delete it first
                    //note that IOException will be thrown if it is open by something else
                    outFile = File.Open(strPath, FileMode.Truncate);
                }

                // Any failure from here, or from the Truncate reopen, is logged and swallowed, so
                // the caller is not told.
                XmlSerializer oSerializer = new XmlSerializer(oType);
                oSerializer.Serialize(outFile, oObject);
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.SerialiseObject: oSerializer.Serialize, Exception: " + e.Message;
                ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                Console.WriteLine(e.Message);
            }
            finally
            {
                if (outFile != null)
                    outFile.Close();
            }
        }

        public static object DeserialiseObject(string strPath, Type oType)
        {
            object oReturn = null;
            FileStream inFile = null;

            try
            {
                // A missing file returns null without logging.
                if (File.Exists(strPath) == true)
                {
                    inFile = new FileStream(strPath, FileMode.Open);
                    // oType must be the type the file was written with. A mismatch makes
                    // Deserialize throw, which is logged and yields null.
                    XmlSerializer oSerializer = new XmlSerializer(oType);
                    oReturn = oSerializer.Deserialize(inFile);
                }
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.XmlSerialisationHelper.DeserialiseObject: oXmlSerializer.Deserialize, Exception: " + e.Message;
                ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                Console.WriteLine(e.Message);
            }
            finally
            {
                if (inFile != null)
                    inFile.Close();
            }

            return oReturn;
        }
    }
}
