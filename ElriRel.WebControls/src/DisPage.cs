/*
 * Renders a templated data display inside a three-row layout table, with matching paging bars in
 * the top and bottom rows, and binds the current page of a DataSet to the template's data list.
 * Open loads data in one of two ways. It either takes a supplied DataSet and caches it in session
 * for this control, or it runs SqlString against ConnectionString. In both cases it stores the
 * rounded-up page count in ViewState and binds. Paging buttons change PageIndex and PageGroupIndex
 * in ViewState and call RefData, which rebinds from the session copy or runs the query again. Bind
 * clears and rebuilds all child controls first, so the bar's label and enabled buttons match the
 * new page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace ElriRel.WebControls
{
	/// <summary>
	/// 带分页栏的模板数据显示控件。
	/// </summary>
	public class DisPage : System.Web.UI.WebControls.WebControl, INamingContainer
	{
		//定义模板实例
		#region 定义模板实例
		ITemplate firstTemplate;
		/// <summary>
		/// Holds the instantiated template, and Bind reaches the data list through it. It stays
		/// null when no DataTemplate is set, and Bind then skips binding.
		/// </summary>
		Control myTemplateContainer;
		#endregion

		#region 定义表格呈现空间
		/// <summary>
		/// Outer layout table: row 0 holds the top paging bar, row 1 the template body and row 2
		/// the bottom bar. TitleState hides the cell of row 0 or row 2.
		/// </summary>
		Table myTable;
		/// <summary>
		/// Each bar has a left cell for the page label, filled by PageState, and a right cell for
		/// the buttons and jump box, filled by AddSubControl. Fields let those methods and
		/// SetControlStyle reach the same cells.
		/// </summary>
		TableCell myCellTop_1;
		TableCell myCellTop_2;
		TableCell myCellClient;
		TableCell myCellBottom_1;
		TableCell myCellBottom_2;
		#endregion

		#region 定义分页栏控件
		Color pageTitleColor;
		BorderStyle pageTitleBorder;
		Color titleBorderColor;
		Unit titleBorderWidth;
		 string text = null;
		string connectionString = null;
		#endregion

		#region 创建另外的文本框控件
		/// <summary>
		/// Kept as fields so GoPageIndex_Click can read what was typed into the top or bottom jump
		/// box.
		/// </summary>
		TextBox myTextbox_1;
		TextBox myTextbox_2;
		#endregion

		#region 定义控件呈现的方式,1-两边分别呈现,2-顶部呈现,3-底部呈现
		TitleUnit titleState;
		#endregion

		#region 定义子控件
		Table TableTop;
		Table TableClient;
		Table TableBottom;
		#endregion

		#region 定义分页栏样式
		string pageTitleStyle;
		#endregion

		/// <summary>
		/// 初始化乙个新的实例 <see cref="DisPage"/> 类.
		/// </summary>
		public DisPage()
		{
		}

		/// <summary>
		/// 当此服务器控件绑定到数据源上时发生。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDataBinding(EventArgs e)
		{
			// Builds the layout and template container before base binding runs, so the template's
			// controls exist when their binding expressions are evaluated.
			EnsureChildControls();
			base.OnDataBinding (e);
		}

		/// <summary>
		/// 呈现
		/// </summary>
		/// <param name="output"></param>
		protected  override void Render(HtmlTextWriter output)
		{
			// CreateChildControls returns at once when children already exist, so this builds the
			// tree only when nothing has created it earlier in the request.
			CreateChildControls();
			base.Render (output);
		}

		/// <summary>
		/// 设置控件模板
		/// </summary>
		[TemplateContainer(typeof(FirstTemplateContainer))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate DataTemplate
		{
			get{ return this.firstTemplate; }
			set{ this.firstTemplate = value; }
		}

		/// <summary>
		/// 得到外部模板容器
		/// </summary>
		public Control MyTemplateContainer
		{
			get{return this.myTemplateContainer;}
		}

		/// <summary>
		/// 创建子控件
		/// </summary>
		protected override void CreateChildControls()
		{
			// Guard against building twice. Bind depends on it by clearing Controls before it
			// calls this to force a rebuild.
			if(Controls.Count>0)
				return;
			CreateControls();
			// Without a DataTemplate the layout and paging bars are still built, but the body cell
			// stays empty.
			if(DataTemplate!=null)
			{
				//模板的设定
				myTemplateContainer = new FirstTemplateContainer(this);
				DataTemplate.InstantiateIn(myTemplateContainer);
				//将模板容器添加到正文单元格
				myCellClient.Controls.Add(myTemplateContainer);
			}
			SaveViewState();
		}

		/// <summary>
		/// 分页栏的背景颜色
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(Color),"")]
		[Description("设置分页栏的背景颜色")]
		public Color PageTitleColor
		{
			get 
			{ 
				// An unset color reads as Transparent, so the bars get a transparent background
				// rather than an empty color.
				if(pageTitleColor.IsEmpty)
					return Color.Transparent;
				return pageTitleColor; }
			set{pageTitleColor = value;}
		}

		/// <summary>
		/// 显示方式
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(TitleUnit),"All")]
		[Description("设置分页栏的显示方式")]
		[BindableAttribute(true)]
		public TitleUnit TitleState
		{
			get{return titleState;}
			set{titleState = value;}
		}

		/// <summary>
		/// 标题边框的宽度
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Unit),"0")]
		[Description("设置分页栏的边框试样宽度")]
		[BindableAttribute(true)]
		public Unit TitleBorderWidth
		{
			get
			{ 
				if(titleBorderWidth.IsEmpty)
					return Unit.Pixel(0);
				return titleBorderWidth;}
			set{titleBorderWidth = value;}
		}

		/// <summary>
		/// 标题边框的颜色
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(Color),"Transparent")]
		[Description("设置分页栏的边框颜色")]
		public Color TitleBorderColor
		{
			get
			{ 
				if(titleBorderColor.IsEmpty)
					return Color.Transparent;
				return titleBorderColor;}
			set{titleBorderColor = value;}
		}

		///<summary>
		///标题边框的样式
		///</summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(BorderStyle),"NotSet")]
		[Description("设置分页栏的边框式样")]
		public BorderStyle PageTitleBorder
		{
			get
			{ 
				if(pageTitleBorder == BorderStyle.NotSet)
					return BorderStyle.NotSet;
				return pageTitleBorder;}
			set{pageTitleBorder = value;}
		}

		/// <summary>
		///标题的样式
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(string),"")]
		[Description("设置分页栏的式样")]
		public string PageTitleStyle
		{
			get
			{ 
				// Appending an empty string turns a null field into "".
				return pageTitleStyle + "";}
			set{pageTitleStyle = value;}
		}

		/// <summary>
		/// 创建控件结构
		/// </summary>
		private void CreateControls()
		{
			//设置标准样式控件
			myTable = new Table();
			myTable.CellPadding = 0;
			myTable.CellSpacing = 0;
			myCellTop_1 = new TableCell();
			myCellTop_2 = new TableCell();
			myCellBottom_1 = new TableCell();
			myCellBottom_2 = new TableCell();
			myCellClient = new TableCell();
			// The three rows are filled in order below, and the closing switch addresses the bar
			// cells by positions 0 and 2.
			myTable.Rows.Add(new TableRow());
			myTable.Rows.Add(new TableRow());
			myTable.Rows.Add(new TableRow());
			
			//创建顶部控件
			TableTop = new Table();
			TableTop.Width = new Unit("100%");
			TableTop.Rows.Add(new TableRow());
			TableTop.Rows[0].Cells.Add(myCellTop_1);
			TableTop.Rows[0].Cells.Add(myCellTop_2);
			myTable.Rows[0].Cells.Add(new TableCell());
			myTable.Rows[0].Cells[0].Controls.Add(TableTop);
			
			//创建正文控件
			TableClient = new Table();
			TableClient.Width = new Unit("100%");
			TableClient.Rows.Add(new TableRow());
			TableClient.Rows[0].Cells.Add(myCellClient);
			myTable.Rows[1].Cells.Add(new TableCell());
			myTable.Rows[1].Cells[0].Controls.Add(TableClient);

			//创建底部控件
			TableBottom = new Table();
			TableBottom.Width = new Unit("100%");
			TableBottom.Rows.Add(new TableRow());
			TableBottom.Rows[0].Cells.Add(myCellBottom_1);
			TableBottom.Rows[0].Cells.Add(myCellBottom_2);
			myTable.Rows[2].Cells.Add(new TableCell());
			myTable.Rows[2].Cells[0].Controls.Add(TableBottom);

			//将结构表格添加到控件上
			this.Controls.Add(myTable);

			//创建子控件
			AddSubControl();

			//设置控件样式
			SetControlStyle();

			//添加控件页码信息
			PageState();

			//处理分页栏呈现方式
			switch(this.TitleState.ToString())
			{
					//两边呈现
				case "All":
					// Any TitleState name other than the three cases leaves both bar cells
					// visible, since new cells start visible.
					myTable.Rows[0].Cells[0].Visible = true;
					myTable.Rows[2].Cells[0].Visible = true;
					break;
					//底部呈现
				case "Bottom":
					myTable.Rows[0].Cells[0].Visible = false;
					myTable.Rows[2].Cells[0].Visible = true;
					break;
					//顶部呈现
				case "Top":
					myTable.Rows[0].Cells[0].Visible = true;
					myTable.Rows[2].Cells[0].Visible = false;
					break;
			}
		}

		/// <summary>
		/// 设置控件样式
		/// </summary>
		private void SetControlStyle()
		{
			//设置样式控件样式
			myTable.Width = new Unit(this.Width.ToString());
			// The control's own Width is copied through its string form. The body row takes full
			// height and top alignment, so content starts at its top.
			myTable.Height = new Unit("100%");

			//设置内部控件的样式
				myCellClient.Width = new Unit("100%");
				myTable.Rows[1].Cells[0].Height = new Unit("100%");
				myTable.Rows[1].Cells[0].VerticalAlign = VerticalAlign.Top;

			// Both bars split 30/70, with the label on the left and the right-aligned button cell
			// on the right.
			myCellBottom_2.Width = new Unit("70%");
			myCellBottom_1.Width = new Unit("30%");
			myCellTop_1.Width = new Unit("30%");
			myCellTop_2.Width = new Unit("70%");
			myCellClient.VerticalAlign = VerticalAlign.Top;
			myCellTop_2.HorizontalAlign = HorizontalAlign.Right;
			myCellBottom_2.HorizontalAlign = HorizontalAlign.Right;
			myCellBottom_2.VerticalAlign = VerticalAlign.Top;
			myCellTop_2.VerticalAlign = VerticalAlign.Top;

			//设置顶部样式
			TableTop.BackColor = PageTitleColor;
			TableTop.BorderStyle = this.PageTitleBorder;
			// Reads the field rather than TitleBorderColor, so an unset border color stays empty
			// instead of becoming Transparent.
			TableTop.BorderColor = titleBorderColor;
			TableTop.BorderWidth = TitleBorderWidth;
			myCellTop_1.Font.Name = this.Font.Name;
			myCellTop_1.Font.Size = this.Font.Size;
			myCellTop_1.ForeColor = ForeColor;
			myCellTop_2.Font.Name = this.Font.Name;
			myCellTop_2.Font.Size = this.Font.Size;
			myCellTop_2.ForeColor = ForeColor;

			//设置底部样式
			TableBottom.BackColor = PageTitleColor;
			TableBottom.BorderStyle = this.PageTitleBorder;
			TableBottom.BorderColor = titleBorderColor;
			TableBottom.BorderWidth = TitleBorderWidth;
			myCellBottom_1.Font.Name = this.Font.Name;
			myCellBottom_1.Font.Size = this.Font.Size;
			myCellBottom_1.ForeColor = ForeColor;
			myCellBottom_2.Font.Name = this.Font.Name;
			myCellBottom_2.Font.Size = this.Font.Size;
			myCellBottom_2.ForeColor = ForeColor;

			//设置标题栏样式
			TableTop.Attributes.Add("style", pageTitleStyle); //也可以自已根据需要定制自已的样式!
			// The same raw style string is written to both bars as an inline style attribute.
			TableBottom.Attributes.Add("style", pageTitleStyle);
		}

		/// <summary>
		/// 添加页码信息
		/// </summary>
		private void PageState()
		{
			//清除表格1跟2中所有子控件
			myCellTop_1.Controls.Clear();
			// Clearing first keeps a rebuild from stacking a second label next to an old one.
			myCellBottom_1.Controls.Clear();
			//创建子控件
			Label myTitle_1 =new Label();
			myTitle_1.BorderStyle = BorderStyle.None;
			myTitle_1.BackColor = Color.Transparent;
			myTitle_1.Font.Name = this.Font.Name;
			myTitle_1.Font.Size = FontUnit.XSmall;
			myTitle_1.ForeColor = ForeColor;
			myTitle_1.Height = 16;
			// Shows the current and total page numbers, or zeros when no data has been opened and
			// PageCount is still 0.
			if(PageCount>0)
				myTitle_1.Text = "第"+PageIndex.ToString()+"页/共有"+PageCount.ToString()+"页";
			else
				myTitle_1.Text = "第0页/共有0页";
				

			Label myTitle_2 =new Label();
			myTitle_2.BorderStyle = BorderStyle.None;
			myTitle_2.BackColor = Color.Transparent;
			myTitle_2.Font.Name = this.Font.Name;
			myTitle_2.Font.Size = FontUnit.XSmall;
			myTitle_2.ForeColor = ForeColor;
			myTitle_2.Height = 16;
			if(PageCount>0)
				myTitle_2.Text = "第"+PageIndex.ToString()+"页/共有"+PageCount.ToString()+"页";
			else
				myTitle_2.Text = "第0页/共有0页";
			//添加子控件
			myCellTop_1.Controls.Add(myTitle_1);
			myCellBottom_1.Controls.Add(myTitle_2);
		}

		/// <summary>
		/// 添加控件中的子空间
		/// </summary>
		private void AddSubControl()
		{
			//清除表格1跟2中所有子控件
			myCellTop_2.Controls.Clear();
			myCellBottom_2.Controls.Clear();
			//设置前面的按钮
			Button myButton_PrivTop = new Button();
			// Each bar gets its own button instance wired to the same handler, because an ASP.NET
			// control can sit in only one parent collection.
			myButton_PrivTop.Text = "7";
			myButton_PrivTop.BorderStyle = BorderStyle.None;
			myButton_PrivTop.BackColor = Color.Transparent;
			myButton_PrivTop.Font.Name = "Webdings";
			myButton_PrivTop.Font.Size = this.Font.Size;
			myButton_PrivTop.ForeColor = ForeColor;
			myButton_PrivTop.Height = 16;
			myButton_PrivTop.Click+=new EventHandler(PrivGroup_Click);

			Button myButton_PrivBottom = new Button();
			myButton_PrivBottom.Text = "7";
			myButton_PrivBottom.BorderStyle = BorderStyle.None;
			myButton_PrivBottom.BackColor = Color.Transparent;
			myButton_PrivBottom.Font.Name = "Webdings";
			myButton_PrivBottom.Font.Size = this.Font.Size;
			myButton_PrivBottom.ForeColor = ForeColor;
			myButton_PrivBottom.Height = 16;
			myButton_PrivBottom.Click+=new EventHandler(PrivGroup_Click);

			myCellTop_2.Controls.Add(myButton_PrivTop);
			myCellBottom_2.Controls.Add(myButton_PrivBottom);

			//设置中间组的情况
			int j = PageGroupIndex*PageGroup;
			// First page number of the current group. With PageGroup 5 and PageGroupIndex 2, j =
			// 10 - 5 + 1 = 6 and the loop runs up to 10.
			j = j - PageGroup + 1;
			for(int i = j;i<=PageGroup* PageGroupIndex;i++)
			{
				// Stops early on the last group: with PageCount 8, group 2 yields buttons 6, 7 and
				// 8 only.
				if(i>PageCount)
				{
					break;
				}
				Button myButton_5 = new Button();
				myButton_5.Text = i.ToString();
				myButton_5.BorderStyle = BorderStyle.None;
				myButton_5.BackColor = Color.Transparent;
				myButton_5.Font.Name = this.Font.Name;
				myButton_5.Font.Size = this.Font.Size;
				myButton_5.ForeColor = ForeColor;
				myButton_5.Height = 16;
				myButton_5.Width = 20;
				myButton_5.Click+=new EventHandler(SelectIndex_Click);

				Button myButton_2 = new Button();
				myButton_2.Text = i.ToString();
				myButton_2.BorderStyle = BorderStyle.None;
				myButton_2.BackColor = Color.Transparent;
				myButton_2.Font.Name = this.Font.Name;
				myButton_2.Font.Size = this.Font.Size;
				myButton_2.ForeColor = ForeColor;
				myButton_2.Height = 16;
				myButton_2.Width = 20;
				myButton_2.Click+=new EventHandler(SelectIndex_Click);

				myCellTop_2.Controls.Add(myButton_5);
				myCellBottom_2.Controls.Add(myButton_2);
				// The current page's buttons are disabled, which marks the page and prevents a
				// postback to the page already shown.
				if(PageIndex == i)//设置选中颜色
				{
					myButton_5.Enabled = false;
					myButton_2.Enabled = false;
				}
				else
				{
					myButton_5.Enabled = true;
					myButton_2.Enabled = true;
					myButton_5.Attributes.Add("style", "CURSOR: hand");
					myButton_2.Attributes.Add("style", "CURSOR: hand");
				}
			}

			//后面的按钮
			Button myButton_3 = new Button();
			// Forward-group buttons are built like the back-group pair and added after the page
			// numbers, so each bar reads back, numbers, forward.
			myButton_3.Text = "8";
			myButton_3.BorderStyle = BorderStyle.None;
			myButton_3.BackColor = Color.Transparent;
			myButton_3.Font.Name = "Webdings";
			myButton_3.Font.Size = this.Font.Size;
			myButton_3.ForeColor = ForeColor;
			myButton_3.Height = 16;
			myButton_3.Click+=new EventHandler(NextGroup_Click);

			Button myButton_4 = new Button();
			myButton_4.Text = "8";
			myButton_4.BorderStyle = BorderStyle.None;
			myButton_4.BackColor = Color.Transparent;
			myButton_4.Font.Name = "Webdings";
			myButton_4.Font.Size = this.Font.Size;
			myButton_4.ForeColor = ForeColor;
			myButton_4.Height = 16;
			myButton_4.Click+=new EventHandler(NextGroup_Click);

			myCellTop_2.Controls.Add(myButton_3);
			myCellBottom_2.Controls.Add(myButton_4);

			//设置退后前进的显示情况
			if(PageGroupCount==0||PageGroupCount==1)
			{
				// With zero or one group there is no other group to move to, so both directions
				// are disabled.
				myButton_3.Enabled = false;
				myButton_4.Enabled = false;
				myButton_PrivTop.Enabled = false;
				myButton_PrivBottom.Enabled = false;
			}
			else if(PageGroupIndex==1)
			{
				// First of several groups: only forward is enabled.
				myButton_3.Enabled = true;
				myButton_4.Enabled = true;
				myButton_3.Attributes.Add("style", "CURSOR: hand");
				myButton_4.Attributes.Add("style", "CURSOR: hand");
				myButton_PrivTop.Enabled = false;
				myButton_PrivBottom.Enabled = false;
			}
			else if(PageGroupIndex==PageGroupCount)
			{
				// Last group: only back is enabled.
				myButton_3.Enabled = false;
				myButton_4.Enabled = false;
				myButton_PrivTop.Enabled = true;
				myButton_PrivBottom.Enabled = true;
				myButton_PrivTop.Attributes.Add("style", "CURSOR: hand");
				myButton_PrivBottom.Attributes.Add("style", "CURSOR: hand");
			}
			else 
			{
				// A middle group enables both directions.
				myButton_3.Enabled = true;
				myButton_4.Enabled = true;
				myButton_PrivTop.Enabled = true;
				myButton_PrivBottom.Enabled = true;
				myButton_PrivBottom.Attributes.Add("style", "CURSOR: hand");
				myButton_PrivTop.Attributes.Add("style", "CURSOR: hand");
				myButton_3.Attributes.Add("style", "CURSOR: hand");
				myButton_4.Attributes.Add("style", "CURSOR: hand");
			}
			//设置输入文本和GO按钮
			myTextbox_1 = new TextBox();
			// Jump boxes take their border color from PageTitleColor, so they match the bar
			// background.
			myTextbox_1.BorderStyle = BorderStyle.Inset;
			myTextbox_1.BorderWidth = 1;
			myTextbox_1.BorderColor = PageTitleColor ;
			myTextbox_1.Width = 32;
			myTextbox_1.Height = 18;

			myTextbox_2 = new TextBox();
			myTextbox_2.BorderStyle = BorderStyle.Inset;
			myTextbox_2.BorderWidth = 1;
			myTextbox_2.BorderColor = PageTitleColor;
			myTextbox_2.Width = 32;
			myTextbox_2.Height = 18;

			myCellTop_2.Controls.Add(myTextbox_1);
			myCellBottom_2.Controls.Add(myTextbox_2);
			
			Button myButton_6 = new Button();
			myButton_6.Text = "GO";
			myButton_6.BorderStyle = BorderStyle.None;
			myButton_6.BackColor = Color.Transparent;
			myButton_6.Font.Name = this.Font.Name;
			myButton_6.Font.Bold = true;
			myButton_6.Font.Size = this.Font.Size;
			myButton_6.ForeColor = ForeColor;
			myButton_6.Height = 16;
			myButton_6.Click+=new EventHandler(GoPageIndex_Click);

			Button myButton_7 = new Button();
			myButton_7.Text = "GO";
			myButton_7.Font.Bold = true;
			myButton_7.BorderStyle = BorderStyle.None;
			myButton_7.BackColor = Color.Transparent;
			myButton_7.Font.Name = this.Font.Name;
			myButton_7.Font.Size = this.Font.Size;
			myButton_7.ForeColor = ForeColor;
			myButton_7.Height = 16;
			myButton_7.Click+=new EventHandler(GoPageIndex_Click);

			myCellTop_2.Controls.Add(myButton_6);
			myCellBottom_2.Controls.Add(myButton_7);
			// PageGroupCount is 0 only when PageCount is 0, so GO is disabled exactly when there
			// are no pages to jump to.
			if(PageGroupCount==0)
			{
			   myButton_6.Enabled = false;
			   myButton_7.Enabled = false;
			}

		}

		#region 定义页面属性


		/// <summary>
		/// 连接字符串
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(string),"")]
		[Description("数据库连接字符(SQLServer)")]
		public  string ConnectionString
		{
			get
			{
				// Kept in a field, not in ViewState, so the credentials never reach the browser; the
				// page sets it on each request, as its markup does.
				if(this.connectionString == null)
					return "";
				return this.connectionString;
			}
			set{this.connectionString=value;}
		}	
		
		/// <summary>
		/// 设置或获取多少页为一组
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(int),"5")]
		[Description("设置多少页为一组")]
		public int PageGroup
		{
			get
			{
				// Unset means groups of 5 page buttons.
				if(this.ViewState["PageGroup"] == null)
					return 5;
				return (int)this.ViewState["PageGroup"];
			}
			set{this.ViewState["PageGroup"]=value;}
		}	

		/// <summary>
		/// 组数量
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(int),"")]
		[Description("分组的总数")]
		public int PageGroupCount
		{
			get
			{
				// Rounds up: PageCount 12 with PageGroup 5 gives 12/5 + 1 = 3, and PageCount 10
				// gives exactly 2. PageGroup is a divisor here, so it must be nonzero.
				if(PageCount%PageGroup>0)
					return PageCount/PageGroup+1;
				else
					return PageCount/PageGroup;
			}
		}
		
		/// <summary>
		/// 当前组
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(int),"1")]
		[Description("当前组")]
		int PageGroupIndex
		{
			get
			{
				// One-based index of the page-button group shown, kept in ViewState across
				// postbacks.
				if(this.ViewState["PageGroupIndex"] == null)
					return 1;
				return (int)this.ViewState["PageGroupIndex"];
			}
			set{this.ViewState["PageGroupIndex"]=value;}
		}	

		/// <summary>
		/// 设置或获取一页有几条记录
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(int),"10")]
		[Description("设置分页的记录数")]
		public int PageSize
		{
			get
			{
				// Unset means 10 rows per page. Open and Bind both divide rows by this value.
				if(this.ViewState["PageSize"] == null)
					return 10;
				return (int)this.ViewState["PageSize"];
			}
			set{this.ViewState["PageSize"]=value;}
		}	

		/// <summary>
		/// 设置或获取当前页的位置
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(int),"1")]
		[Description("设置当前页位置")]
		public int PageIndex
		{
			get
			{
				// One-based current page. Unset means page 1.
				if(this.ViewState["PageIndex"] == null)
					return 1;
				return (int)this.ViewState["PageIndex"];
			}
			set{this.ViewState["PageIndex"]=value;}
		}

		/// <summary>
		/// 创建SQL语句
		/// </summary>
		[Category("Appearance")]
		[BindableAttribute(true)]
		[DefaultValue(typeof(string),"")]
		[Description("设置查询的SQL语句")]
		public string SqlString
		{
			get
			{
				// Stored in ViewState so RefData can run the query again on later postbacks when
				// no session copy exists.
				if(this.ViewState["SqlString"] == null)
					return "";
				return (string)this.ViewState["SqlString"];
			}
			set{this.ViewState["SqlString"]=value;}
		}

		/// <summary>
		/// 总页数
		/// </summary>
		public int PageCount
		{
			get
			{
				// Read-only: only the Open overloads write this key, so it reads 0 until data has
				// been opened.
				if(this.ViewState["PageCount"] == null)
					return 0;
				return (int)this.ViewState["PageCount"];
			}
		}
		
		
		public string Text
		{
			get {return this.text;}
			set {text = value;}
		}

		#endregion




		#region 定义处理按钮事件

		#region 前进或退后一组
		private void PrivGroup_Click(Object sender, EventArgs e)
		{
			// Steps back one group and lands on its first page. From group 3 with PageGroup 5,
			// this gives group 2 and page 2*5 - 5 + 1 = 6.
			this.PageGroupIndex = this.PageGroupIndex -1;
			this.PageIndex = this.PageGroupIndex*this.PageGroup - this.PageGroup + 1 ;
			RefData();
		}

		private void NextGroup_Click(Object sender, EventArgs e)
		{
			// Steps forward one group to its first page. From group 1 with PageGroup 5, this gives
			// group 2 and page 6.
			this.PageGroupIndex = this.PageGroupIndex + 1;
			this.PageIndex = this.PageGroupIndex*this.PageGroup -this.PageGroup + 1;
			RefData();
		}
		#endregion
		#region 前进或退后一页
		private void SelectIndex_Click(Object sender, EventArgs e)
		{
			// The sender's text is the page number that AddSubControl wrote into it.
			Button myButton = (Button)sender;
			this.PageIndex = int.Parse(myButton.Text);
			RefData();
		}
		#endregion
		#region 跳过某一页
		private void GoPageIndex_Click(Object sender, EventArgs e)
		{
			int myPageIndex = 0;
			try
			{
				// Both boxes are checked, and the bottom one wins when both hold text.
				if(myTextbox_1.Text.Trim()!="")
					myPageIndex = int.Parse(myTextbox_1.Text);
				if(myTextbox_2.Text.Trim()!="")
					myPageIndex = int.Parse(myTextbox_2.Text);
				// Derives the group from the page number: page 12 with PageGroup 5 gives group 3,
				// and page 10 gives group 2.
				if(myPageIndex%this.PageGroup>0)
					this.PageGroupIndex = myPageIndex/this.PageGroup+1;
				else
					this.PageGroupIndex = myPageIndex/this.PageGroup;
				// A page past the last one is moved to the last page of the last group.
				if(myPageIndex>this.PageCount)
				{
					myPageIndex = this.PageCount;
					this.PageGroupIndex = this.PageGroupCount;
				}
				// Zero or negative input becomes page 1 of group 1. This also applies after
				// clamping when PageCount is 0.
				if(myPageIndex<=0)
				{
					myPageIndex = 1;
					this.PageGroupIndex = 1;
				}
				this.PageIndex = myPageIndex;
				RefData();
			}
			catch(FormatException){}
			catch(OverflowException){}
			// Reached after success and after a swallowed parse error, so both boxes are emptied
			// either way. Input that is not a number, or is too large for an int, leaves the page
			// unchanged.
			myTextbox_1.Text = "";
			myTextbox_2.Text = "";
			return;
		}
		#endregion

		#endregion

		/// <summary>
		/// 打开数据（打开时,重新刷新组）
		/// </summary>
		/// <param name="myDataSet"></param>
		public  void Open(DataSet myDataSet)
		{
			// A DataSet with no tables is ignored, leaving page state and the session cache
			// untouched.
			if(myDataSet.Tables.Count>0)
			{
				// Page count rounds up: 25 rows at PageSize 10 gives 2 + 1 = 3 pages.
				if(myDataSet.Tables[0].Rows.Count%PageSize>0)
					this.ViewState["PageCount"] =myDataSet.Tables[0].Rows.Count/PageSize+1;
				else
					this.ViewState["PageCount"] =myDataSet.Tables[0].Rows.Count/PageSize;
				// Fresh data always starts at page 1 of group 1.
				PageIndex = 1;
				PageGroupIndex = 1;
				//创建服务器缓存
				HttpContext.Current.Session["myDataSet"+this.ClientID] = myDataSet;
				//绑定数据
				Bind(myDataSet);
			}
		}

		/// <summary>
		/// 根据对象自身属性
		/// </summary>
		public  void Open()
		{
			// Unlike the other overload, this stores nothing in session, so each later paging
			// click reaches RefData and runs the query again.
			DataSet myDataSet = this.FindData(ConnectionString,SqlString);
			if(myDataSet.Tables.Count>0)
			{
				if(myDataSet.Tables[0].Rows.Count%PageSize>0)
					this.ViewState["PageCount"] =myDataSet.Tables[0].Rows.Count/PageSize+1;
				else
					this.ViewState["PageCount"] =myDataSet.Tables[0].Rows.Count/PageSize;
				PageIndex = 1;
				PageGroupIndex = 1;
				Bind(myDataSet);
			}
		}

		/// <summary>
		/// 刷新数据
		/// </summary>
		private  void RefData()
		{
			// The key includes ClientID, so several of these controls on one page keep separate
			// cached data.
			if(HttpContext.Current.Session["myDataSet"+this.ClientID]!=null)
			{
				Bind((DataSet)HttpContext.Current.Session["myDataSet"+this.ClientID]);
			}
			else
			{
				DataSet ds = this.FindData(ConnectionString,SqlString);
				Bind(ds);
			}
		}

		/// <summary>
		/// 数据绑定
		/// </summary>
		private  void Bind(DataSet myDS)
		{
			// Clearing first lets CreateChildControls pass its guard and rebuild the bars and
			// template for the new PageIndex.
			Controls.Clear();
			CreateChildControls ();
			//对数据进行处理筛选
			DataTable myTable = myDS.Tables[0].Clone();
			//填充数据
			int j = PageIndex*PageSize -PageSize;
			int k = j+PageSize;
			for(int i = j;i<k;i++)
			{
				if(i>=myDS.Tables[0].Rows.Count)
				{
					break;
				}
				// Clone copied the schema but no rows, so each row is copied value by value in
				// column order.
				DataRow dr = myTable.NewRow();
				for(int m = 0;m<myTable.Columns.Count;m++)
					dr[m] = myDS.Tables[0].Rows[i][m];
				myTable.Rows.Add(dr);
			}
			//绑定数据
			if(MyTemplateContainer!=null)
			{
				BaseDataList dl;
					// Expects the template's second child control to derive from BaseDataList. It
					// receives only the current page's rows.
					dl = (BaseDataList)MyTemplateContainer.Controls[1];
					dl.DataSource=myTable;
				dl.DataBind();
			}
		}

		/// <summary>
		///  返回结果集
		/// </summary>
		/// <param name="connectionString">连接字符串</param>
		/// <param name="SqlString">SQL查询语句</param>
		/// <returns></returns>
		private  DataSet FindData(string connectionString,string SqlString)
		{
			DataSet myFindData = new DataSet();
			try
			{
				SqlConnection myConnection  = new SqlConnection(connectionString);
				SqlCommand myCommand = new SqlCommand(SqlString,myConnection);
				SqlDataAdapter myDataAdapter = new SqlDataAdapter(myCommand);
				// SqlDataAdapter.Fill opens and closes the connection itself. Results land in a
				// table named FindTable, which callers read as Tables[0].
				myDataAdapter.Fill(myFindData,"FindTable");
			}
			catch(Exception ex)
			{
				// Any failure is rethrown as a plain Exception carrying only the original message.
				throw new Exception(ex.Message); 
			}
			return myFindData;
		}
			
	}
}
