/*
 * Prints the IPv4 address of the first network adapter whose registry Connection key marks it as a
 * PCI device or as media subtype 2. Main calls getLocalIpaddress, which walks the adapters in
 * enumeration order, reads each one's registry entry, and asks getunicastipaddress for that
 * adapter's first IPv4 unicast address.
 */
using Microsoft.Win32;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace IPFinder
{
	internal static class Module1
	{
		[STAThread()]
		public static void Main()
		{
			Console.WriteLine(getLocalIpaddress());
		}

		public static string getLocalIpaddress()
		{
			string getLocalIpaddressRet = default;
			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				string strIpaddress = "";
				string registrykey = "SYSTEM\\CurrentControlSet\\Control\\Network\\{4D36E972-E325-11CE-BFC1-08002BE10318}\\" + adapter.Id + "\\Connection";
				// If an adapter has no such key, OpenSubKey returns null and the adapter is
				// skipped.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(registrykey, false);
				if (rk != null)
				{
					string componentId = rk.GetValue("PnpInstanceID", "").ToString();
					string connectoid = rk.GetValue("DefaultNameResourceId", "").ToString();
					// A missing MediaSubType defaults to 0, so such an adapter can only qualify
					// through the PCI prefix.
					int mediaSubType = Convert.ToInt32(rk.GetValue("MediaSubType", 0));
					if (componentId.Length > 3 && componentId.Substring(0, 3) == "PCI")
					{
						// Both branches call the same lookup, so connectoid does not change the
						// result.
						if (connectoid == "1803")
						{
							strIpaddress = getunicastipaddress(adapter); // 無線LAN接続
						}
						else
						{
							strIpaddress = getunicastipaddress(adapter); // 有線LAN接続
						}
					}
					else if (mediaSubType == 2)
					{
						strIpaddress = getunicastipaddress(adapter); // 無線LANアダプタ
					}
					rk.Close();
				}
				// An adapter with no IPv4 address yields null, so the loop moves on to the next
				// adapter; if no adapter qualifies, the method returns null.
				if (!string.IsNullOrEmpty(strIpaddress))
				{
					getLocalIpaddressRet = strIpaddress;
					break;
				}
			}

			return getLocalIpaddressRet;
		}

		private static string getunicastipaddress(NetworkInterface adapter)
		{
			string getunicastipaddressRet = default;
			UnicastIPAddressInformationCollection unicastIPAddressInformation = adapter.GetIPProperties().UnicastAddresses;
			foreach (UnicastIPAddressInformation uni in unicastIPAddressInformation)
			{
				// IPv6 entries are passed over, and the first IPv4 entry in collection order is
				// returned.
				if (uni.Address.AddressFamily == AddressFamily.InterNetwork)
				{
					getunicastipaddressRet = uni.Address.ToString();
					break;
				}
			}

			return getunicastipaddressRet;
		}
	}
}
