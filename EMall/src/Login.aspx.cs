/*
 * Signs a customer in: the button handler passes the trimmed email and the password as typed to
 * pub.spCustomersLogin, and a null customer ID counts as a failed login, reported in lbMsg. On
 * success, the cart found by pub.GetShoppingCartID moves to that customer before the
 * forms-authentication ticket is issued.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lbMsg;
		protected Pub pub = new Pub();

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
		}
		#endregion

		//登录成功后, 把匿名购物车转给该客户
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string CustomerID = pub.spCustomersLogin(txtEmail.Text.Trim(), txtPassword.Text);
			if (CustomerID != null)
			{
				pub.spShoppingCartMigrate(pub.GetShoppingCartID(), CustomerID);
				// The customer ID becomes the authenticated user name, and false keeps the ticket
				// cookie for the browser session only.
				FormsAuthentication.RedirectFromLoginPage(CustomerID, false);
			}
			else
				lbMsg.Text = "系统提示: Email 或密码不对, 请重新输入.";
		}
	}
}
