namespace EMall.UserControls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Header.
	/// </summary>
	public abstract class Header : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.DataList Datalist1;
		protected System.Web.UI.WebControls.DataList Datalist3;
		protected System.Web.UI.WebControls.Button Button1;

		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void BindData()
		{
			string sSQL = "SELECT * FROM SiteMenu WHERE ParentID = 2 ORDER BY OrderID";
			pub.BindDataList(sSQL, Datalist1);

			sSQL = "SELECT * FROM Categories WHERE ParentID IS NOT NULL";
			pub.BindDataList(sSQL, Datalist3);

			string sSelectedID = Request.Params["SelectedID"]; 
			int iSelectedID;
			if(sSelectedID != null && System.Int32.TryParse(sSelectedID, out iSelectedID) && iSelectedID >= -1)
				Datalist3.SelectedIndex = iSelectedID;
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string sStr;
			sStr = TextBox1.Text.Trim();
			if ((sStr != null) && (sStr.Length > 2))
				Response.Redirect("SearchProducts.aspx?sStr=" + Server.UrlEncode(sStr), true);
			else			
				TextBox1.Text = "至少三位货号或者货名, 甚至描述也可以";
		}
	}
}
