/*
 * End-to-end tests of the home page's user controls. Links cuts the HTML from the element with the
 * given id to the first closing table tag and returns the texts of the links in it, in order. The
 * first test compares these with the expected menus, lists and rankings, and the second posts the
 * recommended list's page-2 button.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EMall.Tests
{
	public class HomePageTests
	{
		// The link texts of the DataList with that client ID, in order.
		public static string[] Links(string html, string listId)
		{
			// listId is a regular expression, so callers can match generated ids with ctl\d+; only
			// the first match and the first </table> after it count.
			var table = Regex.Match(html, "id=\"" + listId + "\".*?</table>", RegexOptions.Singleline).Value;
			return Regex.Matches(table, "<a [^>]*>([^<]*)</a>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void ShowsMenuCategoriesNewsProductsRankingsLinksAndSiteName()
		{
			var html = new Browser().Get("");

			Assert.Equal(new[] { "首页", "购物车", "结帐", "登录", "点击排行", "销售排行", "新品上架" }, Links(html, "Header1_Datalist1"));
			Assert.Equal(new[] { "电脑", "手机", "数码相机", "图书", "家电" }, Links(html, "Header1_Datalist3"));
			Assert.Contains("SearchProducts.aspx?CategoryID=3&amp;CategoryName=%e6%89%8b%e6%9c%ba&amp;SelectedID=1'", html);
			Assert.Contains("年末大促预告 <small>2026年12月10日 18:30</small>", html);
			Assert.Equal(new[] { "海尔冰箱 BCD-470", "放入购物车", "PowerShot G7 X", "放入购物车", "小米 14 手机", "放入购物车" },
				Links(html, "Commend1_DisPage1_ctl\\d+_DataList1"));
			// Take(3) checks only the top of each ranking.
			Assert.Equal(new[] { "Mate 60 手机", "小米 14 手机", "nova 12 手机" }, Links(html, "ProductsClicksSaleTop1_DataList1").Take(3));
			Assert.Equal(new[] { "C# 程序设计", "SQL Server 数据库", "小米 14 手机" }, Links(html, "ProductsClicksSaleTop1_Datalist2").Take(3));
			Assert.Equal(new[] { "小米平板 6", "小米电视 65 英寸", "海尔洗衣机 XQG100" }, Links(html, "ProductsTopDateTimed1_DataList1").Take(3));
			Assert.Equal(new[] { "联想", "华为", "佳能", "人民出版社", "海尔", "小米" }, Links(html, "Link1_DataList1"));
			Assert.Equal(new[] { "新浪", "搜狐", "网易", "天涯社区", "豆瓣", "知乎" }, Links(html, "Link1_Datalist2"));
			Assert.Contains("<span id=\"Footer1_Label1\">EMall 网上商城</span>", html);
		}

		[Fact]
		public void PageNumberButtonTurnsTheRecommendedProductsToTheirSecondPage()
		{
			var browser = new Browser();
			var html = browser.Get("");
			var button = Regex.Match(html, "name=\"(Commend1\\$DisPage1\\$ctl\\d+)\" value=\"2\"").Groups[1].Value;

			html = browser.Post(button, "2");

			Assert.Equal(new[] { "Mate 60 手机", "放入购物车", "小米笔记本 Pro", "放入购物车", "ThinkPad X1 笔记本", "放入购物车" },
				Links(html, "Commend1_DisPage1_ctl\\d+_DataList1"));
			Assert.Contains("第2页/共有2页", html);
		}
	}
}
