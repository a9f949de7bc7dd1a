/*
 * Lists all products through the paging control DisPage1, in the order named by the OrderBy
 * parameter. pub.spProductsAllOrderBy fills pub.DataSet1, and DisPage1.Open then reads it, so the
 * fill must come first. Binding runs only on the first request; postbacks skip it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		ProductsTop 的摘要说明。
	/// </summary>
	public class ProductsTop : System.Web.UI.Page
	{
		protected ElriRel.WebControls.DisPage DisPage1;
		protected System.Web.UI.WebControls.Label lbMsg;
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		// 读取并显示商品明细信息
		private void BindData()
		{

			//从前一页面中获取参数
			String OrderStr = Request.Params["OrderBy"];
			// OrderStr is null when the parameter is absent and is passed on unchanged.
			pub.spProductsAllOrderBy(OrderStr);
			DisPage1.Open(pub.DataSet1);
			DispInfo(); 
		
		}

		// 数据库接口
		private void DispInfo()
		{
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
