/*
 * Shows one product's details, chosen by the ProductID query or form parameter. BindData binds
 * pub.spProductDetail to the DataList. DispInfo then adds a suffix to pub.sTitle based on whether
 * any rows came back, and puts the title in lbMsg. A missing parameter redirects to the error
 * page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		Product 的摘要说明。
	/// </summary>
	public class Product : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbMsg;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData() ;
		}

		// 读取并显示商品明细信息
		private void BindData()
		{

			//从前一页面中获取id参数
			if (Request.Params["ProductID"]!= null)
			{
				// int.Parse throws on a non-numeric value, and nothing in this method catches it.
				int ProductID = int.Parse(Request.Params["ProductID"]);

				// A negative ID skips the query and goes straight to the not-found title.
				if (ProductID>=0)
				{
					DataList1.DataSource = pub.spProductDetail(ProductID);
					DataList1.DataBind();
					DispInfo(); 
				}
				else
				{
					pub.sTitle = pub.sTitle + " -- 商品明细查看 -- 记录不存在" ;
					DataList1.Visible=false;
					lbMsg.Text = pub.sTitle;
				}
			}
			else
			{
				Response.Redirect("Error.aspx?Information=非法页面访问",true);
			}

		}

		// 数据库接口
		private void DispInfo()
		{
			// An ID that matches no row binds zero items and gets the same not-found title as a
			// negative ID.
			if (DataList1.Items.Count==0)
			{
				pub.sTitle = pub.sTitle + " -- 商品明细查看 -- 记录不存在" ;
				DataList1.Visible=false;
			}
			else 
			{
				pub.sTitle = pub.sTitle + " -- 商品明细查看" ;
				DataList1.Visible=true;
			}
			
			lbMsg.Text = pub.sTitle;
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
