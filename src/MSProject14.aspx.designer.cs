namespace RALRENO
{
    public partial class MSProject14
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ImageButton cmdBack;
        protected global::System.Web.UI.WebControls.ImageButton cmdZoomIn;
        protected global::System.Web.UI.WebControls.ImageButton cmdZoomOut;
        protected global::System.Web.UI.WebControls.DropDownList cboFile;
        protected global::System.Web.UI.WebControls.ImageButton cmdOpen;
        protected global::System.Web.UI.WebControls.ImageButton cmdMarkup;
        protected global::System.Web.UI.WebControls.ImageButton cmdCodeBehind;
        protected global::AGCSA.ActiveGanttCSACtl ActiveGanttCSACtl1;
        protected global::System.Web.UI.WebControls.Label lblFileName;
    }
}
