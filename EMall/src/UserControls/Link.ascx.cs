namespace EMall.UserControls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Link.
	/// </summary>
	public abstract class Link : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.DataList Datalist2;

		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Unlike the paged controls, this rebinds on every request, postbacks included.
			BindData();
		}

		private void BindData()
		{
			// Both lists use the same limit of "6"; only the second argument selects which
			// customers are listed.
			DataList1.DataSource = pub.spCustomersTop("6", "IsVendor");
			DataList1.DataBind();
			Datalist2.DataSource = pub.spCustomersTop("6", "IsFriend");
			Datalist2.DataBind();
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
