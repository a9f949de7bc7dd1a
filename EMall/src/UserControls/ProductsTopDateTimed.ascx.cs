namespace EMall.UserControls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for ProductsTopDateTimed.
	/// </summary>
	public abstract class ProductsTopDateTimed : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataList DataList1;

		protected Pub pub = new Pub();
		/// <summary>
		/// This is replaced in BindData on every load, before the list is bound.
		/// </summary>
		protected string sMsg = "当前";

		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void BindData()
		{
			string sCategoryID;
			sCategoryID = Request.Params["CategoryID"];
			// Without a CategoryID, "-1" is passed to cover all categories; a supplied CategoryID
			// goes through as text, unchecked.
			if(sCategoryID == null)
			{
				sCategoryID = "-1";
				sMsg = "所有";
			}
			else
			{
				string sCategoryName;
				sCategoryName = Request.Params["CategoryName"];
				// CategoryName only changes the message; the query uses CategoryID alone.
				if(sCategoryName != null)
					sMsg = sCategoryName;
				else
				    sMsg = "同类";
			}
			
			DataList1.DataSource = pub.spProductsTop("10", "DateTimed", sCategoryID);
			DataList1.DataBind();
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
