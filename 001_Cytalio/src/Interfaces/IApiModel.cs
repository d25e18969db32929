/*
 * Contract for models that report their API action and server as strings.
 */
namespace Cytalio.Interfaces
{
	public interface IApiModel
	{
		string ApiAction();
		string ApiServer();
	}
}
