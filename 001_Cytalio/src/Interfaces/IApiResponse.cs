/*
 * Contract for responses that expose their whole payload as a Json.NET JObject.
 */
using Newtonsoft.Json.Linq;

namespace Cytalio.Interfaces
{
	public interface IApiResponse
	{
		JObject All();
	}
}
