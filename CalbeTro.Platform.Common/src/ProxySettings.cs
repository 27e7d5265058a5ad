/*
 * Reads the current user's Internet Settings registry key to tell whether a proxy is enabled, and
 * to return the proxy server string or its host and port parts. Each method opens the key itself.
 * When anything throws, the method logs and returns a fallback: false or an empty string.
 */
using System;
using Microsoft.Win32;
using CalbeTro.Platform.DotNet;

namespace CalbeTro.Platform.Common
{
    public class ProxySettings
    {
        /// <summary>
        /// Holds only the latest error message, and each failing call overwrites it.
        /// </summary>
        private string _strMessage = null;

        public bool IsProxyEnabled()
        {
            bool bEnabled = false;

            try
            {
                // OpenSubKey returns null when the key is missing; the dereference then throws and
                // the catch yields false.
                using (RegistryKey oReg =  Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    // A missing ProxyEnable value comes back as null, which Convert.ToInt32 turns
                    // into 0, so the proxy counts as disabled. Only exactly 1 means enabled.
                    int nEnabled = Convert.ToInt32(oReg.GetValue("ProxyEnable"));

                    if (nEnabled == 1)
                    {
                        bEnabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                bEnabled = false;
                _strMessage = "CalbeTro.Platform.Common.ProxySettings.IsProxyEnabled: Exception: " + e.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);
            }

            return bEnabled;
        }

        //Get the proxy address in format <ip address>:<port address>
        public string GetProxyServer()
        {
            string strProxyString = string.Empty;

            try
            {
                using (RegistryKey oReg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    // A missing ProxyServer value makes ToString throw on null, so the result is
                    // an empty string.
                    strProxyString = oReg.GetValue("ProxyServer").ToString();
                }
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.ProxySettings.GetProxyServer: Exception: " + e.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                strProxyString = string.Empty;
            }

            return strProxyString;
        }

        //Return just the proxy address component
        public string GetProxyAddress()
        {
            string proxyAddress = string.Empty;

            try
            {
                using (RegistryKey oReg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    string strProxy = oReg.GetValue("ProxyServer").ToString();
                    // Example: "proxy.local:8080" splits into "proxy.local" and "8080". A string
                    // without a colon is returned whole here.
                    proxyAddress = strProxy.Split(':')[0];
                }
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.ProxySettings.GetProxyAddress: Exception: " + e.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                proxyAddress = string.Empty;
            }

            return proxyAddress;
        }

        //Return just the proxy port component
        public string GetProxyPort()
        {
            string proxyPort = string.Empty;

            try
            {
                using (RegistryKey oReg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    string strProxy = oReg.GetValue("ProxyServer").ToString();
                    // Index 1 exists only when the string contains a colon; otherwise the
                    // IndexOutOfRangeException is caught and an empty string is returned. With
                    // "a:b:c" the port is "b".
                    proxyPort = strProxy.Split(':')[1];
                }
            }
            catch (Exception e)
            {
                _strMessage = "CalbeTro.Platform.Common.ProxySettings.GetProxyPort: Exception: " + e.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.sevError, _strMessage);

                proxyPort = string.Empty;
            }

            return proxyPort;
        }
    }
}
