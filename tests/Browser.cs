using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace EMall.Tests
{
	// A browser for the tests: keeps its own cookies, and posts a page's form back with its
	// hidden fields, text boxes and ticked boxes, as a browser does.
	public class Browser
	{
		public static readonly Uri Site = new Uri("http://127.0.0.1:8080/");
		readonly HttpClient http;
		public string Html;
		public Uri Url;

		public Browser()
		{
			http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
			http.Timeout = TimeSpan.FromMinutes(3);
		}

		public string Get(string path)
		{
			return Read(http.GetAsync(new Uri(Site, path)).Result);
		}

		// fields: name, value pairs that are added or replace the form's own; a null value drops the field.
		public string Post(params string[] fields)
		{
			var form = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
			{
				string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
				if (name == null || type == "submit" || type == "image" || (type == "checkbox" && !input.Value.Contains("checked")))
					continue;
				form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			for (int i = 0; i < fields.Length; i += 2)
			{
				if (fields[i + 1] == null) form.Remove(fields[i]);
				else form[fields[i]] = fields[i + 1];
			}
			var action = Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action");
			return Read(http.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
		}

		string Read(HttpResponseMessage response)
		{
			while ((int)response.StatusCode / 100 == 3)
			{
				// The site sends a redirect's non-ASCII characters as UTF-8 bytes; read them as browsers do.
				var location = response.Headers.Location.OriginalString;
				location = Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(location));
				response = http.GetAsync(new Uri(response.RequestMessage.RequestUri, location)).Result;
			}
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			return Html;
		}

		static string Attribute(string tag, string name)
		{
			var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}
	}
}
