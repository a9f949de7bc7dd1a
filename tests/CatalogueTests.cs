/*
 * End-to-end tests of search, category listing, the sales ranking's pager and the product detail
 * page. Listed reads the model names of a DisPage listing by dropping the add-to-cart link texts
 * that follow each name. Button finds the generated name of a pager button by its caption and
 * gives an empty string when no button has that caption; posting the name with its caption acts as
 * a click.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EMall.Tests
{
	public class CatalogueTests
	{
		// Model names listed by the page's DisPage (each product has its name link, then "放入购物车").
		static string[] Listed(string html)
		{
			return HomePageTests.Links(html, "DisPage1_ctl\\d+_DataList1").Where(s => s != "放入购物车").ToArray();
		}

		static string Button(string html, string value)
		{
			return Regex.Match(html, "name=\"(DisPage1\\$ctl\\d+)\" value=\"" + value + "\"").Groups[1].Value;
		}

		[Fact]
		public void KeywordSearchFindsNumberNameOrDescriptionWhateverTheCase()
		{
			var browser = new Browser();
			// mI in mixed case still finds the four matching products.
			Assert.Equal(new[] { "小米 14 手机", "小米平板 6", "小米电视 65 英寸", "小米笔记本 Pro" }, Listed(browser.Get("SearchProducts.aspx?sStr=mI")));
			Assert.Equal(new[] { "SQL Server 数据库" }, Listed(browser.Get("SearchProducts.aspx?sStr=" + System.Uri.EscapeDataString("存储过程"))));
			Assert.Empty(Listed(browser.Get("SearchProducts.aspx?sStr=nothing-holds-this")));
			// An empty sStr gives the one-character minimum notice rather than a listing.
			Assert.Contains("指定查询条件, 至少要输入1个字符", browser.Get("SearchProducts.aspx?sStr="));
		}

		[Fact]
		public void HeaderBoxNeedsThreeCharactersBeforeItSearches()
		{
			var browser = new Browser();
			browser.Get("");
			// With two characters, the browser stays on Default.aspx and the hint is put into the
			// box; with three, it arrives at a search with sStr set.
			browser.Post("Header1$TextBox1", "ma", "Header1$Button1", "搜索");
			Assert.EndsWith("/Default.aspx", browser.Url.AbsolutePath);
			Assert.Contains("value=\"至少三位货号或者货名, 甚至描述也可以\"", browser.Html);

			browser.Post("Header1$TextBox1", "mat", "Header1$Button1", "搜索");
			Assert.Equal("?sStr=mat", browser.Url.Query);
			Assert.Equal(new[] { "Mate 60 手机" }, Listed(browser.Html));
		}

		[Fact]
		public void CategoryListsOnlyItsProductsWithItsRankings()
		{
			var html = new Browser().Get("SearchProducts.aspx?CategoryID=3&CategoryName=%e6%89%8b%e6%9c%ba&SelectedID=1");
			Assert.Equal(new[] { "Mate 60 手机", "nova 12 手机", "小米 14 手机" }, Listed(html));
			Assert.Contains("所有 手机 的商品", html);
			Assert.Contains("手机商品点击排行", html);
			Assert.Contains("手机最新商品", html);
			// The side ranking is limited to the category too: the same three phones, in ranking
			// order.
			Assert.Equal(new[] { "小米 14 手机", "Mate 60 手机", "nova 12 手机" }, HomePageTests.Links(html, "ProductsClicksSaleTop1_Datalist2"));
		}

		[Fact]
		public void RankingBySalesPagesThroughNumbersGroupsAndGo()
		{
			var browser = new Browser();
			var html = browser.Get("ProductsTop.aspx?OrderBy=Sales");
			Assert.Equal(new[] { "C# 程序设计", "SQL Server 数据库" }, Listed(html));
			Assert.Contains("第1页/共有7页", html);

			html = browser.Post(Button(html, "3"), "3");
			Assert.Equal(new[] { "Mate 60 手机", "nova 12 手机" }, Listed(html));

			html = browser.Post(Button(html, "8"), "8");
			Assert.Contains("第6页/共有7页", html);
			Assert.Equal(new[] { "ThinkPad X1 笔记本", "PowerShot G7 X" }, Listed(html));
			// Button returns an empty string here because no button captioned 5 is on this page.
			Assert.Equal("", Button(html, "5"));

			html = browser.Post(Button(html, "7"), "7");
			Assert.Equal(new[] { "C# 程序设计", "SQL Server 数据库" }, Listed(html));

			var box = Regex.Match(html, "type=\"text\" name=\"(DisPage1\\$ctl\\d+)\"").Groups[1].Value;
			html = browser.Post(box, "4", Button(html, "GO"), "GO");
			Assert.Contains("第4页/共有7页", html);
			Assert.Equal(new[] { "小米电视 65 英寸", "海尔洗衣机 XQG100" }, Listed(html));

			// A non-number in the GO box keeps page 4, and the bad text is not sent back in the
			// box.
			html = browser.Post(box, "four", Button(html, "GO"), "GO");
			Assert.Contains("第4页/共有7页", html);
			Assert.Equal(new[] { "小米电视 65 英寸", "海尔洗衣机 XQG100" }, Listed(html));
			Assert.DoesNotContain("value=\"four\"", html);
		}

		[Fact]
		public void ProductDetailCountsTheViewAndReportsWhatIsMissing()
		{
			var browser = new Browser();
			var clicks = new Regex("<span class=\"clicks\">(\\d+)</span>");
			var html = browser.Get("Product.aspx?ProductID=5");
			Assert.Contains("<h3>nova 12 手机</h3>", html);
			Assert.Contains("NOVA-12", html);
			int first = int.Parse(clicks.Match(html).Groups[1].Value);
			// Each view adds one to the product's click count, so a second get shows first + 1.
			Assert.Equal(first + 1, int.Parse(clicks.Match(browser.Get("Product.aspx?ProductID=5")).Groups[1].Value));

			Assert.Contains("商品明细查看 -- 记录不存在", browser.Get("Product.aspx?ProductID=9999"));
			Assert.Contains("商品明细查看 -- 记录不存在", browser.Get("Product.aspx?ProductID=-1"));
			// Without a ProductID, the page redirects to Error.aspx with its message.
			Assert.Contains("非法页面访问", browser.Get("Product.aspx"));
			Assert.EndsWith("/Error.aspx", browser.Url.AbsolutePath);
		}
	}
}
