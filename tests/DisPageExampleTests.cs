/*
 * End-to-end test of the example/ page, which lists products five to a page through a DisPage1
 * pager. Rows collects the leading code of each row's first cell. The test walks from page 1 to
 * page 2 by its number button, then asks GO for page 9 of 3 and expects the last page.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EMall.Tests
{
	public class DisPageExampleTests
	{
		static string[] Rows(string html)
		{
			return Regex.Matches(html, "<td>([A-Z0-9-]+) ").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void OpensItsOwnQueryQueriesAgainForTheSecondPageAndGoesNoFurtherThanTheLastPage()
		{
			var browser = new Browser();
			var html = browser.Get("example/");
			Assert.Equal(new[] { "TP-X1", "YG-7", "MI-PRO", "MATE-60", "NOVA-12" }, Rows(html));
			Assert.Contains("第1页/共有3页", html);

			html = browser.Post(Regex.Match(html, "name=\"(DisPage1\\$ctl\\d+)\" value=\"2\"").Groups[1].Value, "2");
			Assert.Equal(new[] { "MI-14", "EOS-R6", "G7X-3", "ISBN-001", "ISBN-002" }, Rows(html));
			Assert.Contains("第2页/共有3页", html);

			// GO with a page past the last one shows the last page.
			html = browser.Post(Regex.Match(html, "type=\"text\" name=\"([^\"]+)\"").Groups[1].Value, "9",
				Regex.Match(html, "name=\"([^\"]+)\" value=\"GO\"").Groups[1].Value, "GO");
			Assert.Equal(new[] { "HR-BCD", "HR-XQG", "MI-TV", "MI-PAD" }, Rows(html));
			Assert.Contains("第3页/共有3页", html);
		}
	}
}
