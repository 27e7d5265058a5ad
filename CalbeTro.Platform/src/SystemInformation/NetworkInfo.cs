/*
 * Reports network details: an IP address found by a DNS lookup of the local host name, and the MAC
 * address from management values, available only when IP is enabled on the adapter.
 */
using System.Net;

namespace CalbeTro.Platform.SystemInformation
{
    public class NetworkInfo : ManagementObjectInfo
    {
        public NetworkInfo() : base(InfoTypeEnum.NetworkAdapter) { }

        [System.ComponentModel.Category("Network")]
        public string IPAddress
        {
            get
            {
                string hostName = Dns.GetHostName();
                IPHostEntry iPHostEntry = Dns.GetHostEntry(hostName);
                IPAddress[] addressList = iPHostEntry.AddressList;
                // Takes the first address in whatever order DNS returns, which may be IPv6 or
                // IPv4; an empty list throws.
                return addressList[0].ToString();
            }
        }

        [System.ComponentModel.Category("Network")]
        public string MACAddress
        {
            get
            {
                string rt = "IP not enabled";
                // Requires the IPEnabled value to be exactly "True"; any other value yields the
                // fallback text.
                if (GetValue("IPEnabled") == "True") rt = GetValue("MACAddress");
                return rt;
            }
        }
    }
}
