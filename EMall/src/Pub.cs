/*
 * Holds the shared database access and formatting helpers for the shop pages. Each page or control
 * creates its own instance. Its methods open a connection from the "Conn" app setting, then either
 * leave results in the public fields (DataSet1, DataTable1, DataRow1) or return a reader. Every
 * Fill-style call replaces DataSet1 and SqlConnection1, so FillAdd, GetTable and the Bind methods
 * read whatever the latest Fill left behind. Reader-returning methods use
 * CommandBehavior.CloseConnection, so the caller closing the reader is what closes its connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace EMall
{
	// 所有函数均为 public 
	// 与具体事件无关的, 静态的一般函数(方法)都放在这里. 
	public class Pub
	{
		/// <summary>
		/// Working state shared by all methods on this instance; each call that opens a connection
		/// or loads data overwrites these, so a value read here belongs to the most recent call.
		/// </summary>
		public SqlConnection  SqlConnection1;
		public SqlCommand     SqlCommand1;
		public SqlDataAdapter SqlDataAdapter1;
		public SqlDataAdapter SqlDataAdapter2;
		public SqlDataReader  SqlDataReader1;
		public SqlCommandBuilder SqlCommandBuilder1;
		public DataSet  DataSet1;
		public DataTable DataTable1;
		public DataRow   DataRow1;

		/// <summary>
		/// Only SiteName, sTitle, SiteNav and PageSize are assigned in this class; the other values
		/// are left for callers to set.
		/// </summary>
		public string   SiteName;
		public string   sTitle;
		public string	LoginName;
		public string   SiteNav;
		public int      PageSize;
		public int	    RecordCount;
		public int 		PageCount;
		public int      CurrentPage;

		public Pub()
		{
			// Both start from the same setting; NavInfo later extends sTitle, while SiteName stays
			// the bare name used for links and the footer.
			SiteName = ConfigurationSettings.AppSettings["SiteName"];
			sTitle   = ConfigurationSettings.AppSettings["SiteName"];
			PageSize = 5;
		}
		/// <summary>
		/// Appends to the title rather than replacing it, e.g. a SiteName of "Mall" and sMsg "Cart"
		/// give "Mall -- Cart", and a second call appends again.
		/// </summary>
		public void NavInfo(string sMsg, string sMsgURL, string sMsgTarget)
		{
			sTitle = sTitle + " -- " + sMsg;
			SiteNav = "<a href=./>" + SiteName + "</a>";
		}
		/// <summary>
		/// Builds a new connection on every call and keeps it in SqlConnection1 so the calling
		/// method, and FillAdd after a Fill, can use it.
		/// </summary>
		public void ConnOpen()
		{
			SqlConnection1 = new SqlConnection(ConfigurationSettings.AppSettings["Conn"]);
			SqlConnection1.Open();
		}
		public void ConnClose()
		{
			// Clearing DataSet1 removes the rows of every table in it, including the one
			// DataTable1 points to; both null checks let this run even if nothing was loaded.
			if (DataSet1 != null) DataSet1.Clear();
			if (SqlConnection1 != null) SqlConnection1.Close();
		}
		/// <summary>
		/// Loads the query into a fresh DataSet as Tables[0] and leaves the connection open in
		/// SqlConnection1, which FillAdd depends on.
		/// </summary>
		public void Fill(string sSQL)
		{
			ConnOpen();
			SqlDataAdapter1 = new SqlDataAdapter(sSQL, SqlConnection1);
			DataSet1 = new DataSet();
			SqlDataAdapter1.Fill(DataSet1);
		}
		/// <summary>
		/// Same steps as Fill(string); the adapter's command type stays Text, so the name is sent
		/// as command text rather than marked as a stored procedure.
		/// </summary>
		public void FillDataSet (string sp)
		{
			ConnOpen();
			SqlDataAdapter1 = new SqlDataAdapter(sp, SqlConnection1); 
			DataSet1 = new DataSet();
			SqlDataAdapter1.Fill(DataSet1);
		}
		/// <summary>
		/// Like Fill, but names the result table, so it can be read as DataSet1.Tables[TableName].
		/// </summary>
		public void Fill(string TableName, string sql)
		{
			ConnOpen();
			SqlDataAdapter1 = new SqlDataAdapter(sql, SqlConnection1);
			DataSet1 = new DataSet();
			SqlDataAdapter1.Fill(DataSet1, TableName);
		}

		/// <summary>
		/// Needs an earlier Fill on this instance for both the open connection and DataSet1.
		/// Without a table name the rows go into the adapter's default table, the same one
		/// Fill(string) created, so they are appended to Tables[0] rather than forming a new table.
		/// </summary>
		public void FillAdd(string sSQL)
		{
			SqlDataAdapter1 = new SqlDataAdapter(sSQL, SqlConnection1);
			SqlDataAdapter1.Fill(DataSet1);
		}
		/// <summary>
		/// With a name, the rows go into that table, which is created if DataSet1 has none by that
		/// name.
		/// </summary>
		public void FillAdd(string TableName, string sSQL)
		{
			SqlDataAdapter1 = new SqlDataAdapter(sSQL, SqlConnection1);
			SqlDataAdapter1.Fill(DataSet1, TableName);
		}
		/// <summary>
		/// Returns one more than the largest fID in TableName, or "1" when the table has no rows; a
		/// highest value of 41 gives "42". The query runs twice, once to count rows and once to
		/// read the top row.
		/// </summary>
		public string GetMaxId(string fID, string TableName)
		{
			string sNewId;
			string sSQL = "SELECT TOP 1 " + fID + " FROM " + TableName + " ORDER BY " + fID + " DESC";
	
			if (GetRowCount(sSQL) == 0)
				sNewId = "1";
			else
			{
				GetRowRecord(sSQL);
				// The column value must parse as an int; a NULL converts to an empty string and
				// makes the parse throw.
				sNewId = (int.Parse(DataRow1[fID].ToString()) + 1).ToString();
			}
			return sNewId;
		}
		/// <summary>
		/// Points DataTable1 at the first result table; the connection opened by Fill stays open.
		/// </summary>
		public void GetTable(string sSQL)
		{
			Fill(sSQL);
			DataTable1 = DataSet1.Tables[0];
		}
		/// <summary>
		/// Counts by loading every row. A failure while reading the table returns 0, and both paths
		/// call ConnClose, which also empties DataSet1. An error inside Fill itself is outside the
		/// try and still propagates.
		/// </summary>
		public int GetRowCount(string sSQL)
		{
			Fill(sSQL);
			try
			{
				int iRecordCount = DataSet1.Tables[0].Rows.Count;
				ConnClose();
				return iRecordCount;
			}
			catch
			{
				ConnClose();
				return 0;
			}
		}
		/// <summary>
		/// Keeps the first row in DataRow1 and closes only the connection; ConnClose would clear
		/// DataSet1 and take the row out of its table. An empty result throws at Rows[0].
		/// </summary>
		public void GetRowRecord(string sSQL)
		{				
			Fill(sSQL);
			DataRow1 = DataSet1.Tables[0].Rows[0];
			SqlConnection1.Close();
			return;
		}
		/// <summary>
		/// Runs a statement that returns no rows; the command is disposed, while the connection
		/// remains in SqlConnection1.
		/// </summary>
		public void ExeSql(string sSQL)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand(sSQL, SqlConnection1);
			SqlCommand1.ExecuteNonQuery();
			SqlCommand1.Dispose();
		}
		/// <summary>
		/// The three Bind methods share one pattern: Fill the query, then bind the control to the
		/// default view of the first table, leaving the connection open.
		/// </summary>
		public void BindDataGrid(string sSQL, DataGrid DataGrid1)
		{
			Fill(sSQL);
			DataGrid1.DataSource = DataSet1.Tables[0].DefaultView;
			DataGrid1.DataBind();
		}
		/// <summary>
		/// Header binds its site menu and category lists through this method.
		/// </summary>
		public void BindDataList(string sSQL, DataList DataList1)
		{
			Fill(sSQL);
			DataList1.DataSource = DataSet1.Tables[0].DefaultView;
			DataList1.DataBind();
		}
		public void BindRepeater(string sSQL, Repeater Repeater1)
		{
			Fill(sSQL);
			Repeater1.DataSource = DataSet1.Tables[0].DefaultView;
			Repeater1.DataBind();
		}
		/// <summary>
		/// Chooses the cart key in this order: the signed-in user name, then an existing
		/// "ShoppingCartID" cookie, then a new GUID. The GUID is also written to the response
		/// cookie so later requests find it. No expiry is set, so the cookie lasts only for the
		/// browser session.
		/// </summary>
		public string GetShoppingCartID()
		{
			HttpContext context = HttpContext.Current;
			string ShoppingCartID;
			if (context.User.Identity.Name != "")  // 已登录 
				ShoppingCartID = context.User.Identity.Name;
			else
			{
				if (context.Request.Cookies["ShoppingCartID"] != null)
					ShoppingCartID = context.Request.Cookies["ShoppingCartID"].Value;
				else
				{
					Guid tempShoppingCartID = Guid.NewGuid();
					context.Response.Cookies["ShoppingCartID"].Value = tempShoppingCartID.ToString();
					ShoppingCartID = tempShoppingCartID.ToString();
				}
			}
			return ShoppingCartID;
		}
		//--------------------------------------------------------
		//新闻列表
		public SqlDataReader spNewsList()
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spNewsList", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		//--------------------------------------------------------
		//Customer登录
		public string spCustomersLogin(string sEmail, string sPassword)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spCustomersLogin", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			SqlParameter ParamPassword = new SqlParameter("@Password", SqlDbType.NVarChar, 50);
			SqlParameter ParamCustomerID = new SqlParameter("@ID", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamEmail);
			SqlCommand1.Parameters.Add(ParamPassword);
			SqlCommand1.Parameters.Add(ParamCustomerID);
			ParamEmail.Value = sEmail;
			ParamPassword.Value = sPassword;
			ParamCustomerID.Direction = ParameterDirection.Output;
			
			SqlCommand1.ExecuteNonQuery();
			int CustomerID = (int) ParamCustomerID.Value;
			if (CustomerID == 0)
				return null;
			else
				return CustomerID.ToString();
		}
		//--------------------------------------------------------
		//Customer修改密码
		public string spCustomersUpdatePassword(string sEmail, string sPassword, string sPasswordNew)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spCustomersUpdatePassword", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamEmail = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
			SqlParameter ParamPasswordOld = new SqlParameter("@PasswordOld", SqlDbType.NVarChar, 50);
			SqlParameter ParamPasswordNew = new SqlParameter("@PasswordNew", SqlDbType.NVarChar, 50);
			SqlParameter ParamResult = new SqlParameter("@Result", SqlDbType.NVarChar, 100);
			SqlCommand1.Parameters.Add(ParamEmail);
			SqlCommand1.Parameters.Add(ParamPasswordOld);
			SqlCommand1.Parameters.Add(ParamPasswordNew);
			SqlCommand1.Parameters.Add(ParamResult);
			ParamEmail.Value = sEmail;
			ParamPasswordOld.Value = sPassword;
			ParamPasswordNew.Value = sPasswordNew;
			ParamResult.Direction = ParameterDirection.Output;
			
			SqlCommand1.ExecuteNonQuery();
			return ParamResult.Value.ToString();
		}
		//--------------------------------------------------------
		//Product搜索
		public SqlDataReader spProductsSearch(string sStr, Boolean T)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spProductsSearch", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamSearch = new SqlParameter("@Search", SqlDbType.NVarChar, 255);
			SqlParameter ParamSearchType = new SqlParameter("@SearchType", SqlDbType.Bit, 1);
			SqlCommand1.Parameters.Add(ParamSearch);
			SqlCommand1.Parameters.Add(ParamSearchType);
			ParamSearch.Value = sStr;
			ParamSearchType.Value = T;
			
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		/// <summary>
		/// Top and OrderBy are passed through as text. CategoryID is parsed and turned back into
		/// text, so "007" is sent as "7", and a non-numeric value throws before any query runs. The
		/// product-list controls pass "-1" when the request has no category.
		/// </summary>
		public SqlDataReader spProductsTop(string Top, string OrderBy, string CategoryID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spProductsTop", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamTop = new SqlParameter("@Top", SqlDbType.NVarChar, 25);
			SqlParameter ParamOrderBy = new SqlParameter("@OrderBy", SqlDbType.NVarChar, 50);
			SqlParameter ParamCategoryID = new SqlParameter("@CategoryID", SqlDbType.NVarChar, 25);
			SqlCommand1.Parameters.Add(ParamTop);
			SqlCommand1.Parameters.Add(ParamOrderBy);
			SqlCommand1.Parameters.Add(ParamCategoryID);
			ParamTop.Value = Top;
			ParamOrderBy.Value = OrderBy;
			ParamCategoryID.Value = int.Parse(CategoryID).ToString();
			
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		public void spProductsAllOrderBy(string OrderBy)
		{
			ConnOpen();
			SqlDataAdapter1 = new SqlDataAdapter("spProductsTop", SqlConnection1);
			SqlDataAdapter1.SelectCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamTop = new SqlParameter("@Top", SqlDbType.NVarChar, 25);
			SqlParameter ParamOrderBy = new SqlParameter("@OrderBy", SqlDbType.NVarChar, 50);
			SqlParameter ParamCategoryID = new SqlParameter("@CategoryID", SqlDbType.NVarChar, 25);
			SqlDataAdapter1.SelectCommand.Parameters.Add(ParamTop);
			SqlDataAdapter1.SelectCommand.Parameters.Add(ParamOrderBy);
			SqlDataAdapter1.SelectCommand.Parameters.Add(ParamCategoryID);
			ParamTop.Value = "100 PERCENT";
			ParamOrderBy.Value = OrderBy;
			ParamCategoryID.Value = "-100";
			
			DataSet1 = new DataSet();
			SqlDataAdapter1.Fill(DataSet1);
		}
		//--------------------------------------------------------
		//客商列表
		public SqlDataReader spCustomersTop(string sTop, string sORDERBY)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spCustomersTop", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamTop = new SqlParameter("@Top", SqlDbType.NVarChar, 25);
			SqlParameter ParamORDERBY = new SqlParameter("@ORDERBY", SqlDbType.NVarChar, 50);
			SqlCommand1.Parameters.Add(ParamTop);
			SqlCommand1.Parameters.Add(ParamORDERBY);
			ParamTop.Value = sTop;
			ParamORDERBY.Value = sORDERBY;
			
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		//--------------------------------------------------------
		//获取一个产品的详细信息
		public SqlDataReader spProductDetail(int ProductID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spProductDetail", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamProductID = new SqlParameter("@ProductID", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamProductID);
			ParamProductID.Value = ProductID;
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		//--------------------------------------------------------
		//依据(促销, 热销)操作记录对某些字段的排序
		public SqlDataReader GetProductsOrderBy(string sFieldName)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("GetProductsOrderBy", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter FieldName = new SqlParameter("@FieldName", SqlDbType.NVarChar, 255);
			SqlCommand1.Parameters.Add(FieldName);
			FieldName.Value = sFieldName;
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		//--------------------------------------------------------
		//购物车列表
		public SqlDataReader spShoppingCartList(string sCartID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartList", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlCommand1.Parameters.Add(ParamCartID);
			ParamCartID.Value = sCartID;
			SqlDataReader dr = SqlCommand1.ExecuteReader(CommandBehavior.CloseConnection);
			return dr;
		}
		public decimal spShoppingCartTotal(string sCartID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartTotal", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlParameter ParamTotalCost = new SqlParameter("@TotalCost", SqlDbType.Money, 8);
			SqlCommand1.Parameters.Add(ParamCartID);
			SqlCommand1.Parameters.Add(ParamTotalCost);
			ParamCartID.Value = sCartID;
			ParamTotalCost.Direction = ParameterDirection.Output;
			
			SqlCommand1.ExecuteNonQuery();
			if(ParamTotalCost.Value.ToString() != "")
				return (decimal)ParamTotalCost.Value;
			else
				return 0;
		}
		/// <summary>
		/// Stored-procedure parameters are matched by name, so adding them in a different order
		/// than spShoppingCartUpdateQty has no effect. AddToCart calls this with a quantity of 1.
		/// </summary>
		public void spShoppingCartAddItem(string sCartID, int iProductID, int iQuantity )
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartAddItem", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamProductID = new SqlParameter("@ProductID", SqlDbType.Int, 4);
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlParameter ParamQuantity = new SqlParameter("@Quantity", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamProductID);
			SqlCommand1.Parameters.Add(ParamCartID);
			SqlCommand1.Parameters.Add(ParamQuantity);
			ParamProductID.Value = iProductID;
			ParamCartID.Value = sCartID;
			ParamQuantity.Value = iQuantity;
			
			SqlCommand1.ExecuteNonQuery();
		}
		public void spShoppingCartUpdateQty(string sCartID, int iProductID, int iQuantity )
		{
			// Negative quantities are rejected before a connection is opened; zero passes through
			// to the procedure.
			if (iQuantity < 0)
				throw new Exception("系统提示: 数量不能小于 0, 请检查各项输入是否一些正确");
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartUpdateQty", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlParameter ParamProductID = new SqlParameter("@ProductID", SqlDbType.Int, 4);
			SqlParameter ParamQuantity = new SqlParameter("@Quantity", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamCartID);
			SqlCommand1.Parameters.Add(ParamProductID);
			SqlCommand1.Parameters.Add(ParamQuantity);
			ParamProductID.Value = iProductID;
			ParamCartID.Value = sCartID;
			ParamQuantity.Value = iQuantity;
			
			SqlCommand1.ExecuteNonQuery();
		}
		public void spShoppingCartRemoveItem(string sCartID, int iProductID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartRemoveItem", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlParameter ParamProductID = new SqlParameter("@ProductID", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamCartID);
			SqlCommand1.Parameters.Add(ParamProductID);
			ParamCartID.Value = sCartID;
			ParamProductID.Value = iProductID;
			
			SqlCommand1.ExecuteNonQuery();
		}
		public int spOrdersInsert(int iCustomerID, string sCartID, string sMemo)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spOrdersInsert", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlParameter ParamCustomerID = new SqlParameter("@CustomerID", SqlDbType.Int, 4);
			SqlParameter ParamMemo = new SqlParameter("@Memo", SqlDbType.NVarChar, 2000);
			SqlParameter ParamOrderID = new SqlParameter("@OrderID", SqlDbType.Int, 4);
			SqlCommand1.Parameters.Add(ParamCartID);
			SqlCommand1.Parameters.Add(ParamCustomerID);
			SqlCommand1.Parameters.Add(ParamMemo);
			SqlCommand1.Parameters.Add(ParamOrderID);
			ParamCartID.Value = sCartID;
			ParamCustomerID.Value = iCustomerID;
			ParamMemo.Value = sMemo;
			ParamOrderID.Direction = ParameterDirection.Output;
			
			SqlCommand1.ExecuteNonQuery();
			return (int) ParamOrderID.Value;
		}
		/// <summary>
		/// Takes two cart IDs, such as the GUID and user-name forms GetShoppingCartID can return;
		/// what happens to the rows is decided by the procedure.
		/// </summary>
		public void spShoppingCartMigrate(string sOldCartId, string sNewCartId)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("spShoppingCartMigrate", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamOldCartId = new SqlParameter("@OldCartId", SqlDbType.NVarChar, 50);
			SqlParameter ParamNewCartId = new SqlParameter("@NewCartId", SqlDbType.NVarChar, 50);
			SqlCommand1.Parameters.Add(ParamOldCartId);
			SqlCommand1.Parameters.Add(ParamNewCartId);
			ParamOldCartId.Value = sOldCartId;
			ParamNewCartId.Value = sNewCartId;
			
			SqlCommand1.ExecuteNonQuery();
		}
		/// <summary>
		/// The procedure name here is ShoppingCartEmpty, without the "sp" prefix the other cart
		/// calls use.
		/// </summary>
		public void EmptyCart(string sCartID)
		{
			ConnOpen();
			SqlCommand1 = new SqlCommand("ShoppingCartEmpty", SqlConnection1);
			SqlCommand1.CommandType = CommandType.StoredProcedure;
			SqlParameter ParamCartID = new SqlParameter("@CartID", SqlDbType.NVarChar, 50);
			SqlCommand1.Parameters.Add(ParamCartID);
			ParamCartID.Value = sCartID;

			SqlCommand1.ExecuteNonQuery();
		}
		//--------------------------------------------------------
		//日期格式统一
		public string CheckDate(System.DateTime dt)
		{
			string str;
			System.DateTime dtToday = System.DateTime.Today;
			// Each test shifts dt forward and compares calendar dates, so any time of day on the
			// same date matches.
			if (dt.Date == dtToday)
				str = "今天";
			else if (dt.AddDays(1).Date == dtToday)
				str = "昨天";
			else if (dt.AddDays(2).Date == dtToday)
				str = "前天";
			else
				str = dt.Year.ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
			
			str = str + " " + dt.Hour.ToString() + ":" + dt.Minute.ToString();
			return str;
		}
		// 裁减, 
		public string GetSubString(string sStr, int Len)
		{
			if (sStr.Length > Len)
				return sStr.Substring(0, Len) + "...";
			else
				return sStr;
		}
	}
}
