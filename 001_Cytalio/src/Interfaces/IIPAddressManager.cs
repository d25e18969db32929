/*
 * Contract that exposes an IP address string property with a getter and a setter.
 */
namespace Cytalio.Interfaces
{
	public interface IIPAddressManager
	{
		string GetIPAddress
		{
			get;
			set;
		}
	}
}
