namespace EMall
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for AddToCart.
	/// </summary>
	public class AddToCart : System.Web.UI.Page
	{
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a ProductID nothing is added, but the visitor is still sent to the cart
			// page.
			if ( Request.Params["ProductID"] != null )
			{
				string ShoppingCartID = pub.GetShoppingCartID();
				// Adds one unit of the product; a non-numeric ProductID makes Parse throw before
				// the redirect.
				pub.spShoppingCartAddItem(ShoppingCartID, System.Int32.Parse(Request.Params["ProductID"]), 1);
			}
			Response.Redirect("ShoppingCart.aspx");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
