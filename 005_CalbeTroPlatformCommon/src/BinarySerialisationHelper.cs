using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

using System.IO;
using CalbeTro.Platform.DotNet;

namespace CalbeTro.Platform.Common
{
    public class BinarySerialisationHelper
    {
        private static string _strMessage = null;

        public static void SerialiseObject(string strPath, object oObject)
        {
            FileStream outFile = null;

            try
            {
                outFile = File.Open(strPath, FileMode.OpenOrCreate);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.TypeFormat = FormatterTypeStyle.TypesWhenNeeded;
                formatter.AssemblyFormat = FormatterAssemblyStyle.Full;
                formatter.Serialize(outFile, oObject);
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.BinarySerialisationHelper.SerialiseObject: Exception: " + e.Message;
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

        public static object DeserialiseObject(string strPath)
        {
            object oReturn = null;
            FileStream inFile = null;

            try
            {
                if (File.Exists(strPath) == true)
                {
                    inFile = new FileStream(strPath, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                    oReturn = formatter.Deserialize(inFile);
                }
            }
            catch (SerializationException se)
            {
                _strMessage = "CalbeTro.Platform.Common.BinarySerialisationHelper.DeserialiseObject: Exception: " + se.Message;
                ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                Console.WriteLine(se.Message);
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
