/*
 * Builds the IWebProxy for outgoing web requests from one of two sources. When the shared data's
 * advanced-proxy flag is off, it defers to the Windows proxy setting in the registry. When the
 * flag is on, it builds a WebProxy from the address and optional credentials held in
 * SharedDataHelper. A null result means no proxy object is supplied.
 */
using System;
using Microsoft.Win32;
using System.Net;

namespace CalbeTro.Platform.Common
{
    public class ProxySettingsHelper
    {
        public IWebProxy GetWebProxy()
        {
            IWebProxy oWebProxy = null;
            WebProxy oAdvancedProxy = null;

            // A new helper loads the shared data file on its first GetValue, so each call of this
            // method reads the file afresh.
            SharedDataHelper oSharedData = new SharedDataHelper();
            if (oSharedData != null)
            {
                bool UseAdvancedProxy = false;
                // GetValue returns decrypted values. Convert.ToBoolean accepts a stored bool or a
                // "True"/"False" string; any other value throws out of this method uncaught.
                object value = oSharedData.GetValue(SharedDataHelper.USE_PROXY_KEY);
                if (value != null)
                {
                    UseAdvancedProxy = Convert.ToBoolean(value);
                }

                if (UseAdvancedProxy == false)
                {
                    ProxySettings oProxy = new ProxySettings();

                    if (oProxy.IsProxyEnabled() == true)
                    {
                        // The system proxy follows the user's Windows settings, and default
                        // network credentials send the logged-on user's identity to it.
                        oWebProxy = WebRequest.GetSystemWebProxy();
                        oWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                    }
                    else
                    {
                        oWebProxy = null;
                    }
                }
                else
                {
                    //Create proxy settings using WebProxy class
                    string strWebProxy = string.Empty;
                    value = oSharedData.GetValue(SharedDataHelper.PROXY_ADDRESS_KEY);
                    // With the advanced flag on but no stored address, no proxy is built and null
                    // is returned.
                    if (value != null)
                    {
                        strWebProxy = Convert.ToString(value);
                        // The false argument turns BypassOnLocal off, so requests to local
                        // addresses also go through this proxy.
                        oAdvancedProxy = new WebProxy(strWebProxy, false);

                        bool useProxyCredentials = false;
                        value = oSharedData.GetValue(SharedDataHelper.USE_PROXY_CREDENTIALS_KEY);
                        if (value != null)
                        {
                            useProxyCredentials = Convert.ToBoolean(value);
                        }

                        if (useProxyCredentials == false)
                        {
                            // Without stored credentials the proxy authenticates as the current
                            // Windows user.
                            oAdvancedProxy.Credentials = null;
                            oAdvancedProxy.UseDefaultCredentials = true;
                        }
                        else
                        {
                            oAdvancedProxy.UseDefaultCredentials = false;
                            

                            //Values are stored encrypted
                            NetworkCredential credential = new NetworkCredential();

                            // Domain, user name and password are each set only when stored; an
                            // absent one keeps NetworkCredential's default.
                            string proxyDomain = string.Empty;
                            value = oSharedData.GetValue(SharedDataHelper.PROXY_DOMAIN_KEY);
                            if (value != null)
                            {
                                proxyDomain = Convert.ToString(value);
                                credential.Domain = proxyDomain;
                            }

                            string proxyUsername = string.Empty;
                            value = oSharedData.GetValue(SharedDataHelper.PROXY_USERNAME_KEY);
                            if (value != null)
                            {
                                proxyUsername = Convert.ToString(value);
                                credential.UserName = proxyUsername;
                            }

                            string proxyPassword = string.Empty;
                            value = oSharedData.GetValue(SharedDataHelper.PROXY_PASSWORD_KEY);
                            if (value != null)
                            {
                                proxyPassword = Convert.ToString(value);
                                credential.Password = proxyPassword;
                            }

                            //Set username and password of the Proxy
                            oAdvancedProxy.Credentials = credential;
                        }

                        //Assign the proxy parameters to webrequest through IWebProxy interface
                        //This interface has inbuilt proxy
                        oWebProxy = oAdvancedProxy;
                    }
                }
            }

            return oWebProxy;
        }
    }
}
