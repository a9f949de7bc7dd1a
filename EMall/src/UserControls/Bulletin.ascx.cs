namespace EMall.UserControls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Bulletin.
	/// </summary>
	public abstract class Bulletin : System.Web.UI.UserControl
	{
		protected ElriRel.WebControls.DisPage DisPage1;
	
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data is loaded only on the first request; postbacks skip the query.
			if(!Page.IsPostBack) 
				BindData();
		}

		private void BindData()
		{
			// This must run before Open, which reads pub.DataSet1 once this call has filled it.
			pub.FillDataSet("spNewsList");
			DisPage1.Open(pub.DataSet1);
			DispInfo();
		}

		private void DispInfo()
		{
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
