namespace ElriRel.WebControls
{
    /// <summary>
    /// In the examples, Bottom wraps all but the last character and Top all but the first.
    /// </summary>
    public enum TitleUnit
    {
        /// <summary>
        /// 舉例：<span class="title">Example Title</span>
        /// </summary>
        All,

        /// <summary>
        /// 舉例：<span class="titlebottom">Example Titl</span>e
        /// </summary>
        Bottom,

        /// <summary>
        /// 舉例：E<span class="titletop">xample Title</span>
        /// </summary>
        Top,
    }
}
