/*
 * Shows the cart whose ID comes from Pub and lets the user change quantities, remove items and
 * move on to checkout. BindData loads the rows into DataGrid1, and DispInfo writes the item count
 * and the total, hiding Panel1 when the cart is empty. Both image buttons first write edits back
 * through ShoppingCartUpdate and then rebind so the grid matches the stored cart; the second also
 * redirects to Checkout.aspx when rows remain. Button1 and Button2 tick or clear every Remove box
 * without writing to the database.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EMall
{
	/// <summary>
	///		ShoppingCart 的摘要说明。
	/// </summary>
	public class ShoppingCart : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Label lbTotal;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label lbMsg;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected Pub pub = new Pub();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		//绑定购物车列表并显示商品数量价格总金额
		private void BindData()
		{
			//根据Cookies获取购物车ID
			string cartID = pub.GetShoppingCartID();

			DataGrid1.DataSource = pub.spShoppingCartList(cartID);
			DataGrid1.DataBind();
			DispInfo();

		}

		//显示商品数量
		private void DispInfo()
		{
			//根据Cookies获取购物车ID
			string cartID = pub.GetShoppingCartID();

			if (DataGrid1.Items.Count == 0)
			{
				lbMsg.Text = pub.SiteName+" -- 购物清单 -- 暂时为空 -- 请继续购物 " ;
				Panel1.Visible=false;
			}
			else
			{
				lbMsg.Text = pub.SiteName+" -- 购物清单 -- 共有 "+DataGrid1.Items.Count.ToString()+" 个记录 -- 请继续购物 " ;
				Panel1.Visible=true;
				lbTotal.Text = string.Format("{0:c}",pub.spShoppingCartTotal(cartID)) ;
			}
		}




		//修改购物车数量或删除
		private void ShoppingCartUpdate()
		{
			// 获取当前用户的ID
			string cartID = pub.GetShoppingCartID();

			// 更新产品数量
			for (int i=0; i<DataGrid1.Items.Count; i++)
			{
				TextBox newQtyEle = (TextBox)DataGrid1.Items[i].FindControl("txtQuantity");
				CheckBox rmvEle = (CheckBox) DataGrid1.Items[i].FindControl("cbRemove");
				try
				{
					int newQty = int.Parse(newQtyEle.Text);
					// A row is written back only when the typed quantity differs from the row's
					// data key (cast to int) or Remove is checked, so unchanged rows make no call.
					if ( newQty != (int)DataGrid1.DataKeys[i] || rmvEle.Checked)
					{
						Label lbProductID = (Label)DataGrid1.Items[i].FindControl("lbProductID");
						
						// A quantity of 0 counts as removal: typing 0 on a row deletes the item
						// rather than storing a zero quantity.
						if (newQty==0 || rmvEle.Checked)
						{
							pub.spShoppingCartRemoveItem(cartID, int.Parse(lbProductID.Text)) ;
						}
						else
						{
							pub.spShoppingCartUpdateQty(cartID, int.Parse(lbProductID.Text), newQty) ; 
						}
					}
				}
				catch
				{
					// A parse or call failure on one row sets this message and the loop moves on,
					// so the other rows are still updated.
					lbMsg.Text = "系统提示: 您刚才至少有一处有输入错误.";
				}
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMsg.Text = "";
			ShoppingCartUpdate();
			// 输入错误的提示不被购物清单的信息盖掉
			string sError = lbMsg.Text;
			BindData();
			if (sError != "") lbMsg.Text = sError;
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMsg.Text = "";
			ShoppingCartUpdate();
			// 输入有错时留在购物车; 删除后重新绑定, 按剩下的商品决定是否结帐
			string sError = lbMsg.Text;
			BindData();
			if (sError != "") lbMsg.Text = sError;
			else if (DataGrid1.Items.Count>0) Response.Redirect("Checkout.aspx");
			else lbMsg.Text = "系统提示: 您当前的购物清单是空的, 所以, 您还无需进行结帐付款.";
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			for (int i=0; i<DataGrid1.Items.Count; i++)
			{
				((CheckBox)DataGrid1.Items[i].Cells[0].FindControl("cbRemove")).Checked = true;
			}
			// DispInfo only refreshes the count and total labels; the ticked boxes take effect
			// when an image button runs ShoppingCartUpdate.
			DispInfo();
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			for (int i=0; i<DataGrid1.Items.Count; i++)
			{
				((CheckBox)DataGrid1.Items[i].Cells[0].FindControl("cbRemove")).Checked = false;
			}
			DispInfo();
		}


	}
}
