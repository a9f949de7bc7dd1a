/*
 * End-to-end tests of the shopping cart through the running site, each starting a fresh Browser
 * and so a fresh set of cookies. Products enter the cart by getting AddToCart.aspx, which ends on
 * ShoppingCart.aspx. Boxes finds the names DataGrid1 gives each line's controls, and Update posts
 * the cart form with those values as a click on ImageButton1, an image button posted as its .x and
 * .y coordinates. The checkout test reads product 7's sales through Pub before and after ordering.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EMall.Tests
{
	public class CartTests
	{
		// The names of the cart's boxes of one kind (txtQuantity, cbRemove), line by line.
		static string[] Boxes(string html, string id)
		{
			return Regex.Matches(html, "name=\"(DataGrid1\\$ctl\\d+\\$" + id + ")\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		static string Update(Browser browser, params string[] fields)
		{
			return browser.Post(fields.Concat(new[] { "ImageButton1.x", "3", "ImageButton1.y", "3" }).ToArray());
		}

		[Fact]
		public void AddedProductsAreListedWithQuantitiesAndTotal()
		{
			var browser = new Browser();
			browser.Get("AddToCart.aspx?ProductID=9");
			browser.Get("AddToCart.aspx?ProductID=10");
			var html = browser.Get("AddToCart.aspx?ProductID=9");

			Assert.EndsWith("/ShoppingCart.aspx", browser.Url.AbsolutePath);
			Assert.Contains("共有 2 个记录", html);
			// Product 9 was added twice, so its line holds 2 and product 10's line holds 1.
			Assert.Equal(new[] { "2", "1" }, Regex.Matches(html, "value=\"(\\d+)\"[^>]*txtQuantity").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("<span id=\"lbTotal\">￥187.00</span>", html);
		}

		[Fact]
		public void UpdateChangesQuantitiesRemovesLinesAndReportsBadInput()
		{
			var browser = new Browser();
			browser.Get("AddToCart.aspx?ProductID=9");
			browser.Get("AddToCart.aspx?ProductID=10");
			browser.Get("AddToCart.aspx?ProductID=11");
			var html = browser.Get("AddToCart.aspx?ProductID=12");
			var quantity = Boxes(html, "txtQuantity");

			html = Update(browser, quantity[0], "3");
			Assert.Contains("<span id=\"lbTotal\">￥5,744.00</span>", html);

			// Quantity 0 on the second line and a ticked remove box on the third each drop a line,
			// so two of the four lines remain.
			html = Update(browser, quantity[1], "0", Boxes(html, "cbRemove")[2], "on");
			Assert.Contains("共有 2 个记录", html);
			Assert.Contains("<span id=\"lbTotal\">￥2,376.00</span>", html);

			html = Update(browser, Boxes(html, "txtQuantity")[0], "three");
			Assert.Contains("系统提示: 您刚才至少有一处有输入错误.", html);
			Assert.Equal(2, Boxes(html, "txtQuantity").Length);

			html = browser.Post("Button1", "全部选中");
			Assert.Equal(2, Regex.Matches(html, "checked=\"checked\"").Count);
			html = Update(browser);
			Assert.Contains("购物清单 -- 暂时为空", html);

			html = browser.Post("ImageButton2.x", "3", "ImageButton2.y", "3");
			Assert.Contains("您当前的购物清单是空的", html);
		}

		[Fact]
		public void CheckoutAsksForLoginThenPlacesTheOrder()
		{
			var pub = new Pub();
			pub.GetRowRecord("SELECT Sales FROM Products WHERE ID = 7");
			int sales = (int)pub.DataRow1["Sales"];
			var browser = new Browser();
			browser.Get("AddToCart.aspx?ProductID=7");
			browser.Get("AddToCart.aspx?ProductID=7");

			browser.Get("Checkout.aspx");
			Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);
			Assert.Contains("Email 或密码不对", browser.Post("txtEmail", "zhangsan@emall.example", "txtPassword", "wrong", "Button1", "登录"));

			var html = browser.Post("txtEmail", "zhangsan@emall.example", "txtPassword", "emall123", "Button1", "登录");
			// The login redirect returns to Checkout.aspx, and the two cameras added before
			// signing in are listed there because the cart moved to the customer at login.
			Assert.EndsWith("/Checkout.aspx", browser.Url.AbsolutePath);
			Assert.Contains("<td>EOS R6 相机</td><td>￥14,999.00</td><td>2</td>", html);

			html = browser.Post("TextBox1", "请尽快发货", "ImageButton1.x", "3", "ImageButton1.y", "3");
			Assert.Contains("您的订单已经成功发送", html);
			Assert.Matches("请记下您的订单号: </b>\\d+", html);
			Assert.Contains("购物清单 -- 暂时为空", browser.Get("ShoppingCart.aspx"));
			pub.GetRowRecord("SELECT Sales FROM Products WHERE ID = 7");
			Assert.Equal(sales + 2, (int)pub.DataRow1["Sales"]);
		}
	}
}
