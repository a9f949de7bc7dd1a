/*
 * Lists the products that match a text search (sStr) or that belong to one category (CategoryID),
 * checking sStr first, and redirects to the error page when neither is present. Each branch builds
 * a SQL query that joins products to their category and vendor names. It runs the query with
 * pub.Fill into pub.DataSet1 and opens that data set in the paging control DisPage1. The result is
 * reported by adding to pub.sTitle and showing it in lbMsg.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		SearchProducts 的摘要说明。
	/// </summary>
	public class SearchProducts : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbMsg;
		protected Pub pub = new Pub() ;
		protected ElriRel.WebControls.DisPage DisPage1;
		protected System.Web.UI.WebControls.DataList DataList1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData() ;
		}

		// 读取并显示商品明细信息
		private void BindData()
		{
			String Search_Condition;
			int CategoryID;

			//前一页面中获取搜索参数
			if (Request.Params["sStr"]!= null)
			{
				
				Search_Condition = Request.Params["sStr"];
				if (Search_Condition.Length>0)
				{
					// Doubling each single quote keeps the term inside the quoted LIKE literals;
					// for example, O'Neil becomes O''Neil.
					String safeCondition = Search_Condition.Replace("'", "''");
                                        // The term is matched anywhere within the model number,
                                        // the model name or the description.
                                        String sqlQuery = "SELECT O.*, S.Name AS CategoryName, P.Name AS Vendor FROM dbo.Products O INNER JOIN\tdbo.Categories S ON O.CategoryID = S.ID INNER JOIN dbo.Customers P ON O.VendorID = P.ID\tWHERE O.ModelNumber LIKE '%"+safeCondition+"%' OR O.ModelName LIKE '%"+safeCondition+"%' OR\tO.Description LIKE '%"+safeCondition+"%' ORDER BY O.ModelName, O.ModelNumber";
					pub.Fill(sqlQuery);
					DisPage1.Open(pub.DataSet1);
				}
				else 
				{
					pub.sTitle = pub.sTitle + " -- 商品查询 -- 指定查询条件, 至少要输入1个字符" ;
					DisPage1.Visible=false;
				}
				lbMsg.Text = pub.sTitle;
			}
			else if (Request.Params["CategoryID"]!= null)
			{			

				Search_Condition = Request.Params["CategoryID"];
				// The value is parsed twice, and a non-numeric value throws before either branch
				// runs.
				if (int.Parse(Search_Condition)>=0)
				{
					CategoryID = int.Parse(Search_Condition) ;
					String sqlQuery = "SELECT O.*, S.Name AS CategoryName, P.Name AS Vendor FROM dbo.Products O INNER JOIN\tdbo.Categories S ON O.CategoryID = S.ID INNER JOIN dbo.Customers P ON O.VendorID = P.ID WHERE O.CategoryID = "+CategoryID+" ORDER BY O.ModelName, O.ModelNumber";
					pub.Fill(sqlQuery);
					DisPage1.Open(pub.DataSet1);
					// CategoryName is read only in this branch and must be present; it is
					// HTML-encoded before it goes into the label text.
					pub.sTitle = pub.sTitle + " -- 商品浏览 -- 所有 " +HttpUtility.HtmlEncode(Request.Params["CategoryName"].ToString())+ " 的商品";
				}
				else
				{
					pub.sTitle = pub.sTitle + " -- 商品浏览 -- 指定查询条件无效" ;
					DisPage1.Visible=false;
				}
				lbMsg.Text = pub.sTitle;
			}
			else
			{
				Response.Redirect("Error.aspx?sStr=非法页面访问",true);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
