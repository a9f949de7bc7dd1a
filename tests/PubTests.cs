/*
 * Exercises Pub's data calls against the database: each test seeds or reads rows through Pub, then
 * checks result sets via the Column helper. Rows a test inserts stay in the database, so tests use
 * fresh Guid keys or counts taken before the insert. GetRowRecord and GetTable leave their results
 * in DataRow1 and DataTable1 on the same Pub, so those fields must be read after the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Xunit;

namespace EMall.Tests
{
	// The Pub calls that no page makes, run as the site runs them: through SqlClient and the stand-in.
	public class PubTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test gets its own Pub.
		/// </summary>
		readonly Pub pub = new Pub();

		/// <summary>
		/// Reads the named column of every row as text, in reader order, and disposes the reader so
		/// it cannot be reused.
		/// </summary>
		static List<string> Column(SqlDataReader reader, string name)
		{
			var values = new List<string>();
			using (reader)
				while (reader.Read()) values.Add(reader[name].ToString());
			return values;
		}

		[Fact]
		public void PasswordChangesOnlyWithTheRightOldPassword()
		{
			// A fresh address per run keeps the insert from clashing with rows left by earlier
			// runs.
			string email = Guid.NewGuid().ToString("N") + "@emall.example";
			pub.ExeSql("INSERT INTO Customers (Name, Email, Password) VALUES ('测试', '" + email + "', 'old')");
			string id = pub.spCustomersLogin(email, "old");
			Assert.NotNull(id);

			Assert.Contains("没有修改", pub.spCustomersUpdatePassword(email, "wrong", "new"));
			Assert.Equal(id, pub.spCustomersLogin(email, "old"));

			Assert.Contains("已经修改", pub.spCustomersUpdatePassword(email, "old", "new"));
			Assert.Equal(id, pub.spCustomersLogin(email, "new"));
			Assert.Null(pub.spCustomersLogin(email, "old"));
		}

		[Fact]
		public void ProductSearchFindsTextAnywhereOrModelEqual()
		{
			// Sorted because the search returns no fixed order; with true, "mi" matches anywhere
			// in the text.
			Assert.Equal(new[] { "MI-14", "MI-PAD", "MI-PRO", "MI-TV" },
				Column(pub.spProductsSearch("mi", true), "ModelNumber").OrderBy(s => s));
			Assert.Equal(new[] { "ISBN-002" }, Column(pub.spProductsSearch("存储过程", true), "ModelNumber"));
			// With false only an equal model matches, and "mi-14" finding MI-14 shows the
			// comparison ignores case; "mi" alone equals no model.
			Assert.Equal(new[] { "MI-14" }, Column(pub.spProductsSearch("mi-14", false), "ModelNumber"));
			Assert.Empty(Column(pub.spProductsSearch("mi", false), "ModelNumber"));
		}

		[Fact]
		public void ProductsByFieldAndNewsComeMostFirst()
		{
			var costs = Column(pub.GetProductsOrderBy("UnitCost"), "UnitCost").ConvertAll(decimal.Parse);
			Assert.Equal(14, costs.Count);
			Assert.Equal(14999m, costs[0]);
			for (int i = 1; i < costs.Count; i++) Assert.True(costs[i - 1] >= costs[i]);

			var news = Column(pub.spNewsList(), "DateTimed").ConvertAll(DateTime.Parse);
			Assert.True(news.Count >= 6);
			for (int i = 1; i < news.Count; i++) Assert.True(news[i - 1] >= news[i]);
		}

		[Fact]
		public void EmptyCartRemovesEveryLine()
		{
			string cart = Guid.NewGuid().ToString();
			pub.spShoppingCartAddItem(cart, 1, 2);
			pub.spShoppingCartAddItem(cart, 2, 1);
			// Product 1 twice and product 2 once: 2 × 9999 + 6499 = 26497.
			Assert.Equal(2 * 9999m + 6499m, pub.spShoppingCartTotal(cart));

			pub.EmptyCart(cart);
			// An emptied cart totals 0, not null.
			Assert.Equal(0m, pub.spShoppingCartTotal(cart));
			Assert.Empty(Column(pub.spShoppingCartList(cart), "ProductID"));
		}

		[Fact]
		public void SqlHelpersReadAndWriteTables()
		{
			int before = pub.GetRowCount("SELECT * FROM News");
			string next = pub.GetMaxId("ID", "News");
			pub.ExeSql("INSERT INTO News (ID, Title, DateTimed) VALUES (" + next + ", '测试新闻', '2000-01-01')");

			Assert.Equal(before + 1, pub.GetRowCount("SELECT * FROM News"));
			pub.GetRowRecord("SELECT * FROM News WHERE ID = " + next);
			Assert.Equal("测试新闻", pub.DataRow1["Title"]);
			// GetMaxId yields one above the highest ID, so after inserting next it gives next + 1.
			Assert.Equal((int.Parse(next) + 1).ToString(), pub.GetMaxId("ID", "News"));
			pub.GetTable("SELECT * FROM Categories WHERE ParentID IS NOT NULL");
			Assert.Equal(5, pub.DataTable1.Rows.Count);
		}

		[Fact]
		public void SqlThatTheDatabaseRejectsIsASqlException()
		{
			var e = Assert.Throws<SqlException>(() => pub.ExeSql("UPDATE NoSuchTable SET Name = 'x'"));
			// The check is case sensitive, so the message must carry the table name in lower case.
			Assert.Contains("nosuchtable", e.Message);
		}
	}
}
