/*
 * Contract that builds an HttpClient over a given handler and holds a user-agent string.
 */
using System.Net.Http;

namespace Cytalio.Interfaces
{
	public interface IHttpClient
	{
		string UserAgent { get; set; }
		HttpClient Client(HttpMessageHandler handler);

	}
}
