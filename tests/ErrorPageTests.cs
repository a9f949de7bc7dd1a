/*
 * Checks that Error.aspx shows the Information query value HTML-encoded, not as markup.
 */
using Xunit;

namespace EMall.Tests
{
	public class ErrorPageTests
	{
		[Fact]
		public void ShowsTheMessageItIsGivenEncoded()
		{
			var html = new Browser().Get("Error.aspx?Information=" + System.Uri.EscapeDataString("<b>非法页面访问</b>"));
			Assert.Contains("&lt;b&gt;非法页面访问&lt;/b&gt;", html);
		}
	}
}
