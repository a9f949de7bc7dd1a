using System;
using System.Web.UI;

namespace ElriRel.WebControls
{
    /// <summary>
    /// 表示自訂Template的容器。
    /// </summary>
    public class FirstTemplateContainer : Control, INamingContainer
    {
        /// <summary>
        /// INamingContainer gives child controls of each template instance their own ID scope, so
        /// the same template content can appear more than once without ID clashes.
        /// </summary>
        private DisPage parent;

        /// <summary>
        /// 初始化 <see cref="FirstTemplateContainer"/> 類別的新執行個體。
        /// </summary>
        /// <param name="parent">擁有此容器的 <see cref="DisPage"/> 控制項。</param>
        public FirstTemplateContainer(DisPage parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// 取得父控制項的Text屬性值。
        /// </summary>
        public String Text
        {
            // Reads the owning control on every call, so bindings see its current Text; a null
            // parent throws here.
            get { return parent.Text; }
        }

        /// <summary>
        /// 將控制項的內容寫入到提供的 <see cref="HtmlTextWriter"/> 物件中。
        /// </summary>
        /// <param name="output">
        /// <see cref="T:System.Web.UI.HtmlTextWriter"/>，其代表輸出資料流程，要寫入的 HTML 內容。
        /// </param>
        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }
    }
}
