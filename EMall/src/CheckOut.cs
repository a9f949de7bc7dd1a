/*
 * Shows the current shopping cart on every request and, when the image button is clicked, turns
 * that cart into an order. Page_Load binds the cart rows and the total, using the cart ID that Pub
 * supplies. The click handler reads the same cart ID and the signed-in user's name, and passes
 * both, with the trimmed text box contents, to pub.spOrdersInsert.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		CheckOut 的摘要说明。
	/// </summary>
	public class CheckOut : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbMsg;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label lbTotal;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			ShoppingCartList();
		}

		//购物车列表
		private void ShoppingCartList()
		{
			//根据Cookies获取购物车ID
			string cartID = pub.GetShoppingCartID();

			DataGrid1.DataSource = pub.spShoppingCartList(cartID);
			DataGrid1.DataBind();
			DispInfo(cartID);

		}

		//购物车金额公用接口
		private void DispInfo(string CartID)
		{
			// The {0:c} format writes the total as currency in the culture of the current thread.
			lbTotal.Text = string.Format("{0:c}",pub.spShoppingCartTotal(CartID)) ;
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string cartID = pub.GetShoppingCartID();
			string UserID = HttpContext.Current.User.Identity.Name;
			
			// Both IDs must be non-null and non-empty; otherwise the click does nothing and shows
			// no message.
			if (cartID!=null && UserID!=null && cartID!="" && UserID!="")
			{
				// The user name is parsed as an integer user ID, so a non-numeric name throws
				// here, and the value returned is shown as the order number.
				int Result = pub.spOrdersInsert(int.Parse(UserID),cartID,TextBox1.Text.Trim());
				lbMsg.Text = "系统提示: 祝贺您, 您的订单已经成功发送, 我们的工作人员正在处理您的订单,请稍候......!";
				lbMsg.Text += "<br><b>请记下您的订单号: </b>"+Result;
				// Hiding the button removes it from the page rendered after the order is placed.
				ImageButton1.Visible = false;
			}
		}
	}
}
