/*
 * Writes an object graph to a file with BinaryFormatter and reads it back. A read returns null
 * when the file is absent or fails with a SerializationException. Reads go through
 * KnownTypesBinder, which resolves each type name in the file and refuses any type outside a fixed
 * set, so a file naming another type also yields null after logging. Failures are logged to both
 * loggers and to the console, and the static message field is shared by both methods.
 */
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
                // FileMode.Create replaces an existing file, so the new graph overwrites the old
                // content.
                outFile = File.Open(strPath, FileMode.Create);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.TypeFormat = FormatterTypeStyle.TypesWhenNeeded;
                formatter.AssemblyFormat = FormatterAssemblyStyle.Full;
                formatter.Serialize(outFile, oObject);
            }
            catch (Exception e)
            {
                // Any exception is swallowed after logging, so the caller cannot tell a failed
                // write from a successful one.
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
                // A missing file is not treated as an error: the method returns null without
                // logging.
                if (File.Exists(strPath) == true)
                {
                    inFile = new FileStream(strPath, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                    formatter.Binder = new KnownTypesBinder();
                    oReturn = formatter.Deserialize(inFile);
                }
            }
            catch (SerializationException se)
            {
                // Only SerializationException is caught here, which includes refusals from the
                // binder. An IOException from opening the file, for example, propagates to the
                // caller.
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

        /// <summary>
        /// Lets the formatter make only the types these files hold: the program's own types and
        /// plain framework values and collections. Any other type in a file stops the read with a
        /// SerializationException, so a file written by someone else cannot create it.
        /// </summary>
        private sealed class KnownTypesBinder : SerializationBinder
        {
            private static readonly Type[] _oFrameworkTypes = { typeof(string), typeof(object), typeof(DateTime), typeof(TimeSpan), typeof(decimal),
                typeof(Guid), typeof(Version), typeof(System.Collections.Generic.Dictionary<,>), typeof(System.Collections.Generic.List<>),
                typeof(System.Collections.Generic.KeyValuePair<,>) };

            public override Type BindToType(string strAssemblyName, string strTypeName)
            {
                // Passing false for throwOnError makes an unresolvable name come back as null,
                // which is then refused like a disallowed type.
                Type oType = Type.GetType(strTypeName + ", " + strAssemblyName, false);
                if (oType == null || !IsKnown(oType))
                {
                    throw new SerializationException("Type not allowed in this file: " + strTypeName);
                }
                return oType;
            }

            private static bool IsKnown(Type oType)
            {
                // Example: for Dictionary<string, Attributes> each type argument is checked first.
                // string is in the list, and Attributes passes if its assembly's simple name
                // starts with "CalbeTro.". Then the open Dictionary<,> definition is looked up in
                // the list. An array such as int[] is judged by its element type.
                if (oType.IsArray)
                {
                    return IsKnown(oType.GetElementType());
                }
                if (oType.IsGenericType)
                {
                    foreach (Type oArgument in oType.GetGenericArguments())
                    {
                        if (!IsKnown(oArgument))
                        {
                            return false;
                        }
                    }
                    oType = oType.GetGenericTypeDefinition();
                }
                // Primitives and enums from any assembly pass, as does every type from an assembly
                // whose simple name begins with "CalbeTro.".
                return oType.IsPrimitive || oType.IsEnum || oType.Assembly.GetName().Name.StartsWith("CalbeTro.")
                    || Array.IndexOf(_oFrameworkTypes, oType) >= 0 || IsEqualityComparer(oType);
            }

            /// <summary>
            /// The framework's default equality comparers, which a dictionary stores with itself.
            /// </summary>
            private static bool IsEqualityComparer(Type oType)
            {
                // Matching is by name suffix within the core library's System.Collections.Generic
                // namespace, so any one-parameter type there whose name ends that way is admitted.
                return oType.Assembly == typeof(object).Assembly && oType.Namespace == "System.Collections.Generic"
                    && oType.Name.EndsWith("EqualityComparer`1");
            }
        }
    }
}
