using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Cytalio.Interfaces;

namespace Cytalio.Droid.Tools
{
    /// <summary>
    /// The device's IPv4 address on its first active network, sent as the x-user-ip header. A set
    /// value replaces the looked-up one.
    /// </summary>
    public class DroidIPAddressManager : IIPAddressManager
    {
        private string _address;

        public string GetIPAddress
        {
            get => _address ?? NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
            set => _address = value;
        }
    }
}
