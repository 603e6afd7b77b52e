/*
 * Asks the operating system whether any network interface is available, sending no traffic.
 */
using System.Net.NetworkInformation;

namespace LorriNex.Core.Functions.Native
{
    public static class NetworkUtils
    {
        public static bool CheckForInternetConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
