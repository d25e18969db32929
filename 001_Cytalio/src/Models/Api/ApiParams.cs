/*
 * Collects query, form and header key-value pairs and an HTTP method, which defaults to GET, for
 * one API request. The getters return the live dictionaries rather than copies.
 */
using System.Collections.Generic;

namespace Cytalio.Models.Api
{
	public class ApiParams
	{
		Dictionary<string, string> _post;
		Dictionary<string, string> _get;
		Dictionary<string, string> _headers;
		string _method = "GET";
		public ApiParams()
		{
			_post = new Dictionary<string, string>();
			_get = new Dictionary<string, string>();
			_headers = new Dictionary<string, string>();
		}

		public void AddHeaderParam(string key, string value)
		{
			// Dictionary.Add throws on a repeated key, so each header, form or query name can be
			// set only once per instance.
			_headers.Add(key, value);
		}

		public void AddPostParam(string key, string value)
		{
			_post.Add(key, value);
		}
		public void AddGetParam(string key, string value)
		{
			_get.Add(key, value);
		}

		public Dictionary<string, string> GetData()
		{
			return _get;
		}

		public Dictionary<string, string> PostData()
		{
			return _post;
		}

		public Dictionary<string, string> HeadersData()
		{
			return _headers;
		}

		public void SetMethod(string method)
		{
			_method = method;
		}

		public string GetMethod()
		{
			return _method;
		}
	}
}
