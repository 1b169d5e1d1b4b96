/*
 * Builds a page that shows a work breakdown structure as a Gantt chart. On every request it
 * defines named styles, grid columns and three hour-based zoom views on the Gantt control, then
 * fills rows, tasks, percentage bars and predecessor links from two SQL Server CE tables.
 * LoadTasks also records the earliest task start, which Page_Load then uses to place the start of
 * each view's timeline. Toolbar handlers change the current view or toggle percentage bars by
 * style name. The view number and the three visibility flags survive postbacks through the page's
 * own view state array, and because Page_Load resets the view to "2" each time, the zoom handlers
 * first restore the saved view through RefreshViewState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlServerCe;
using AGCSA;

namespace RALRENO
{
	/// <summary>
	/// Code-behind for the page. All chart content is rebuilt from the database on each request, so
	/// only the values packed in SaveViewState carry over between postbacks.
	/// </summary>
	public class WBSProject : GlobalPageClass
	{
		/// <summary>
		/// Font family shared by the tier label style and the regular and bold node styles.
		/// </summary>
		private const System.String mp_sFontName = "Tahoma";

		/// <summary>
		/// Earliest task start found by LoadTasks. Page_Load resets it first so that the zero-tick
		/// check in LoadTasks sees it as unset, and every view's timeline starts one month before
		/// it.
		/// </summary>
		private AGCSA.DateTime mp_dtStartDate;
		/// <summary>
		/// Latest task end found by LoadTasks, tracked the same way as the start date but keeping
		/// the maximum.
		/// </summary>
		private AGCSA.DateTime mp_dtEndDate;

		/// <summary>
		/// View number read back by LoadViewState from the previous request's saved array;
		/// RefreshViewState pushes it into the control.
		/// </summary>
		private long mp_lCurrentView;
		/// <summary>
		/// Set once RefreshViewState has applied the saved view. A second call in the same request,
		/// from a zoom handler or from the control's refresh event, then cannot overwrite a view
		/// that zooming has already changed.
		/// </summary>
		private bool mp_bViewStateRefreshed;

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		/// <summary>
		/// Toolbar image buttons. Page_Load sets their images and help, markup and code pop-ups,
		/// and the back, zoom and percentage buttons have click handlers below.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton cmdBack;
		protected System.Web.UI.WebControls.ImageButton cmdZoomIn;
		protected System.Web.UI.WebControls.ImageButton cmdZoomOut;
		protected System.Web.UI.WebControls.ImageButton cmdBluePercentages;
		protected System.Web.UI.WebControls.ImageButton cmdGreenPercentages;
		protected System.Web.UI.WebControls.ImageButton cmdRedPercentages;
		protected System.Web.UI.WebControls.ImageButton cmdHelp;
		protected System.Web.UI.WebControls.ImageButton cmdMarkup;
		protected System.Web.UI.WebControls.ImageButton cmdCodeBehind;
        //--> ActiveGanttCSA Control
        protected AGCSA.ActiveGanttCSACtl ActiveGanttCSACtl1;
        //<-- End of ActiveGanttCSA Control

		private bool mp_bBluePercentagesVisible = true;
		/// <summary>
		/// Visibility flag for percentages styled GreenPercentages. Like the blue and red flags, it
		/// starts true, is restored by LoadViewState before Page_Load runs on a postback, and is
		/// stored again by SaveViewState.
		/// </summary>
		private bool mp_bGreenPercentagesVisible = true;
		private bool mp_bRedPercentagesVisible = true;

		/// <summary>
		/// Writes the fixed title text straight into the response output at the point where it is
		/// called; it returns nothing.
		/// </summary>
		public void GetTitle()
		{
			string sTitle = "";

			//Application title
			sTitle = sTitle + "WBS Project Management Example - ";

			//data source
			sTitle = sTitle + "SQL Server CE 4.0 data source"; 

			Response.Write(sTitle);
		}

		/// <summary>
		/// Runs on every request, postbacks included, and rebuilds the whole chart, so the order of
		/// steps matters. Styles come first because everything else refers to them by name.
		/// LoadTasks must run before the views are added because it computes mp_dtStartDate. The
		/// visibility methods run last because they need the percentages that LoadTasks creates,
		/// and on a postback they apply the flags that LoadViewState has already restored.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//initialize variables
			mp_dtStartDate = new AGCSA.DateTime();
			// Both bounds start unset on each request. LoadTasks relies on a freshly constructed
			// AGCSA.DateTime having a DateTimePart with zero ticks to know that no date has been
			// seen yet.
			mp_dtEndDate = new AGCSA.DateTime();

			//images
			cmdBack.ImageUrl = Globals.sLW() +"images/toolbars/tree_view.gif";
			// Each image path is prefixed with Globals.sLW(), the same prefix used for the markup
			// and code pop-up pages below.
			cmdZoomIn.ImageUrl = Globals.sLW() +"images/toolbars/zoomin.gif";
			cmdZoomOut.ImageUrl = Globals.sLW() +"images/toolbars/zoomout.gif";
			cmdBluePercentages.ImageUrl = Globals.sLW() +"images/toolbars/percentage.gif";
			cmdGreenPercentages.ImageUrl = Globals.sLW() +"images/toolbars/percentagegreen.gif";
			cmdRedPercentages.ImageUrl = Globals.sLW() +"images/toolbars/percentagered.gif";
			cmdHelp.ImageUrl = Globals.sLW() +"images/toolbars/helpicon.gif";
			cmdMarkup.ImageUrl = Globals.sLW() +"images/toolbars/markup.gif";
			cmdCodeBehind.ImageUrl = Globals.sLW() +"images/toolbars/codebehind.gif";

			//event handlers
			Globals.g_AddPopUp(cmdHelp, "http://www.docs.example/Article.aspx?ID=17");
			// The markup and code pop-ups pass this page's own file names in the FILE query value.
			Globals.g_AddPopUp(cmdMarkup, Globals.sLW() + "Markup.aspx?FILE=WBSProject.aspx");
			Globals.g_AddPopUp(cmdCodeBehind, Globals.sLW() + "Code.aspx?FILE=WBSProject.aspx.cs");

			//Create the Home View components
			AGCSA.DateTime dtTimeLineStart = new AGCSA.DateTime();
			// oStyle and oView are reused for every style and view created below. Each Add returns
			// the new item so its properties can be set before the next Add replaces the
			// reference.
			AGCSA.clsStyle oStyle = null;
			AGCSA.clsView oView = null;

			//create styles
			oStyle = ActiveGanttCSACtl1.Styles.Add("ControlStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
			oStyle.BackColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ScrollBar");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 150, 150, 150);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ArrowButtons");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 150, 150, 150);

			// Thumb styles come in pairs. The H and V names serve normal and disabled thumbs, and
			// the P variants serve pressed ones, with the gradient start and end colors swapped.
			oStyle = ActiveGanttCSACtl1.Styles.Add("ThumbButtonH");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 165, 186, 207);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 138, 145, 153);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ThumbButtonV");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMVertical;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 165, 186, 207);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 138, 145, 153);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ThumbButtonHP");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 165, 186, 207);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 138, 145, 153);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ThumbButtonVP");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMVertical;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 165, 186, 207);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 240, 240, 240);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 138, 145, 153);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ColumnStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 179, 206, 235);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 161, 193, 232);
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
			//
			//clear the left, top borders
			oStyle.CustomBorderStyle.Left = false;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Right = true;
			oStyle.CustomBorderStyle.Bottom = true;
			//
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);

			oStyle = ActiveGanttCSACtl1.Styles.Add("ScrollBarSeparatorStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 150, 150, 150);

			// Used by ActiveGanttCSACtl1_CustomTierDraw for both the upper and the lower tier
			// labels.
			oStyle = ActiveGanttCSACtl1.Styles.Add("TimeLineTiers");
			oStyle.Font = new System.Drawing.Font(mp_sFontName, 7, System.Drawing.FontStyle.Regular);
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMSolidFill;
			//apply custom border style
			oStyle.CustomBorderStyle.Left = true;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Right = false;
			oStyle.CustomBorderStyle.Bottom = true;
			//
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);

			oStyle = ActiveGanttCSACtl1.Styles.Add("TimeLine");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 179, 206, 235);
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 161, 193, 232);
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSNone;

			// NodeRegular and NodeBold differ only in font weight. LoadTasks gives the bold one to
			// depth-0 folders and the regular one to deeper folders and to tasks.
			oStyle = ActiveGanttCSACtl1.Styles.Add("NodeRegular");
			oStyle.Font = new System.Drawing.Font(mp_sFontName, 8, System.Drawing.FontStyle.Regular);
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;

			oStyle = ActiveGanttCSACtl1.Styles.Add("NodeBold");
			oStyle.Font = new System.Drawing.Font(mp_sFontName, 8, System.Drawing.FontStyle.Bold);
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;

			// Style for ordinary, movable tasks; it is also the normal style of every predecessor
			// link. NormalTaskWarning below is identical except that its border and predecessor
			// line color are red instead of blue, and LoadTasks sets it as the warning style of
			// both tasks and predecessors.
			oStyle = ActiveGanttCSACtl1.Styles.Add("NormalTask");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
			oStyle.BorderColor = System.Drawing.Color.Blue;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.White;
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
            oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
            oStyle.PredecessorStyle.LineColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
            oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTStar01;
			
			oStyle = ActiveGanttCSACtl1.Styles.Add("NormalTaskWarning");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
			oStyle.BorderColor = System.Drawing.Color.Red;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.White;
			oStyle.EndGradientColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
            oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
            oStyle.PredecessorStyle.LineColor = System.Drawing.Color.Red;
            oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTStar01;
			
			// Only the predecessor line color is set here; LoadTasks assigns this style to
			// predecessors as their selected style.
			oStyle = ActiveGanttCSACtl1.Styles.Add("SelectedPredecessor");
            oStyle.PredecessorStyle.LineColor = System.Drawing.Color.Green;

			// Bar style for depth-1 summary tasks; RedSummary below is the same design in red for
			// depth-0 summaries. The start and end shapes are right triangles in the bar color,
			// and the selection rectangle is hidden.
			oStyle = ActiveGanttCSACtl1.Styles.Add("GreenSummary");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.Green;
			oStyle.BorderColor = System.Drawing.Color.Green;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.White;
			oStyle.EndGradientColor = System.Drawing.Color.Green;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
            oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTStar01;
			//
			oStyle.SelectionRectangleStyle.Visible = false;
			oStyle.TaskStyle.EndFillColor = System.Drawing.Color.Green;
			oStyle.TaskStyle.EndBorderColor = System.Drawing.Color.Green;
			oStyle.TaskStyle.StartFillColor = System.Drawing.Color.Green;
			oStyle.TaskStyle.StartBorderColor = System.Drawing.Color.Green;
			oStyle.TaskStyle.StartShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTRightTriangle;
			oStyle.TaskStyle.EndShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTRightTriangle;
			oStyle.FillMode = AGCSA.GRE_FILLMODE.grcFillSecondShape;

			oStyle = ActiveGanttCSACtl1.Styles.Add("RedSummary");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.Red;
			oStyle.BorderColor = System.Drawing.Color.Red;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMGradientFill;
			oStyle.StartGradientColor = System.Drawing.Color.White;
			oStyle.EndGradientColor = System.Drawing.Color.Red;
			oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.grcGFMHorizontal;
            oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTStar01;
			//
			oStyle.SelectionRectangleStyle.Visible = false;
			oStyle.TaskStyle.EndFillColor = System.Drawing.Color.Red;
			oStyle.TaskStyle.EndBorderColor = System.Drawing.Color.Red;
			oStyle.TaskStyle.StartFillColor = System.Drawing.Color.Red;
			oStyle.TaskStyle.StartBorderColor = System.Drawing.Color.Red;
			oStyle.TaskStyle.StartShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTRightTriangle;
			oStyle.TaskStyle.EndShapeIndex = AGCSA.GRE_FIGURETYPE.grcFTRightTriangle;
			oStyle.FillMode = AGCSA.GRE_FILLMODE.grcFillSecondShape;
			
			// Percentage styles. LoadTasks picks one according to the row's depth and kind, and
			// the toolbar toggles match percentages by these exact names. None of them draws text
			// or a background. BluePercentages sits at top offset 8 where the others use 5, and it
			// is the only one with a visible selection rectangle.
			oStyle = ActiveGanttCSACtl1.Styles.Add("BluePercentages");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.Blue;
			oStyle.BorderColor = System.Drawing.Color.Blue;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.OffsetTop = 8;
            oStyle.OffsetBottom = 10;
			oStyle.SelectionRectangleStyle.Visible = true;
            oStyle.TextVisible = false;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;

			oStyle = ActiveGanttCSACtl1.Styles.Add("GreenPercentages");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.Green;
			oStyle.BorderColor = System.Drawing.Color.Green;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
			oStyle.OffsetTop = 5;
			oStyle.OffsetBottom = 5;
			oStyle.SelectionRectangleStyle.Visible = false;
            oStyle.TextVisible = false;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;

			oStyle = ActiveGanttCSACtl1.Styles.Add("RedPercentages");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.Red;
			oStyle.BorderColor = System.Drawing.Color.Red;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
			oStyle.OffsetTop = 5;
			oStyle.OffsetBottom = 5;
			oStyle.SelectionRectangleStyle.Visible = false;
            oStyle.TextVisible = false;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			
			// Given to ordinary tasks whose rows have no tasks (bHasTasks false). It uses the same
			// white as the background of ClientAreaStyle, and no toolbar button toggles it.
			oStyle = ActiveGanttCSACtl1.Styles.Add("InvisiblePercentages");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.Placement = AGCSA.E_PLACEMENT.common_Below;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderColor = System.Drawing.Color.White;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSFlat;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
			oStyle.OffsetTop = 5;
			oStyle.OffsetBottom = 5;
			oStyle.SelectionRectangleStyle.Visible = false;
            oStyle.TextVisible = false;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.grcBMNone;
			
			oStyle = ActiveGanttCSACtl1.Styles.Add("ClientAreaStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;
			oStyle.CustomBorderStyle.Right = false;
			
			oStyle = ActiveGanttCSACtl1.Styles.Add("CellStyleKeyColumn");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;
			oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.grcHACenter;
			oStyle.TextXMargin = 4;

			oStyle = ActiveGanttCSACtl1.Styles.Add("CellStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.SkinStyle;
			oStyle.BackColor = System.Drawing.Color.White;
			oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.grcBSShadow;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;

			//begin project building
			ActiveGanttCSACtl1.ControlTag = "WBSProject";

			ActiveGanttCSACtl1.StyleIndex = "ControlStyle";
			ActiveGanttCSACtl1.ScrollBarSeparator.StyleIndex = "ScrollBarSeparatorStyle";

			//Build grid columns
			AGCSA.clsColumn oColumn = null;
			// Columns are addressed later by 1-based position strings: "1" holds the task ID, "2"
			// the tree, and "3" and "4" the formatted start and end dates. Adding or reordering
			// columns shifts the keys used in LoadTasks and SetTaskGridColumns.
			oColumn = ActiveGanttCSACtl1.Columns.Add("ID", "", 30, "");
			oColumn.StyleIndex = "ColumnStyle";

			oColumn = ActiveGanttCSACtl1.Columns.Add("Task Name", "", 300, "");
			oColumn.StyleIndex = "ColumnStyle";

			oColumn = ActiveGanttCSACtl1.Columns.Add("StartDate", "", 125, "");
			oColumn.StyleIndex = "ColumnStyle";
			
			oColumn = ActiveGanttCSACtl1.Columns.Add("EndDate", "", 125, "");
			oColumn.StyleIndex = "ColumnStyle";

			// Puts the tree view in the second column added, Task Name.
			ActiveGanttCSACtl1.TreeviewColumnIndex  = 2;

			// Enables node images, which LoadTasks loads row by row from the WBS folder under the
			// application location.
			ActiveGanttCSACtl1.Treeview.Images  = true;
			// Check boxes are enabled for the tree here, and LoadTasks sets CheckBoxVisible only
			// on rows of type A.
			ActiveGanttCSACtl1.Treeview.CheckBoxes  = true;
			ActiveGanttCSACtl1.Treeview.FullColumnSelect  = true;
			ActiveGanttCSACtl1.Treeview.PlusMinusBorderColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
			ActiveGanttCSACtl1.Treeview.PlusMinusSignColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);
			ActiveGanttCSACtl1.Treeview.CheckBoxBorderColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);	
			ActiveGanttCSACtl1.Treeview.TreeLineColor = System.Drawing.Color.FromArgb(255, 100, 145, 204);	
			
			ActiveGanttCSACtl1.Splitter.Type  = AGCSA.E_SPLITTERTYPE.grcSPTSingleSplitter;
			ActiveGanttCSACtl1.Splitter.Width = 1;
			ActiveGanttCSACtl1.Splitter.SetColor(1,System.Drawing.Color.FromArgb(255, 100, 145, 204));
			ActiveGanttCSACtl1.Splitter.Position=255;

			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.TimerInterval = 50;

			//Vertical Scroll Bar Styles
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.StyleIndex = "ScrollBar";
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButtonV"; 
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButtonVP";
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButtonV"; 


			//Horizontal Scroll Bar Styles
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.StyleIndex = "ScrollBar";
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButtonH"; 
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButtonHP";
			ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButtonH"; 


			// Must run after the styles and columns exist, because every row, task and percentage
			// it adds refers to them by name or position. It must also run before the views, which
			// read the mp_dtStartDate it sets.
			this.LoadTasks();

			//perform last minute calculations
			ActiveGanttCSACtl1.Rows.UpdateTree();

			//start the timeline one month before the earliest start date
			dtTimeLineStart = ActiveGanttCSACtl1.MathLib.DateTimeAdd(AGCSA.E_INTERVAL.grcMonth, -1, mp_dtStartDate);

			//Add Views        
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.grcHour, 24, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, "");
			// Three views are added, with hour interval factors 24, 12 and 6. The zoom handlers
			// treat CurrentView values 1 to 3 as these views in the order added, so 1 is the
			// factor-24 view. All three share a quarter upper tier and a month lower tier, hide
			// the middle tier and the tick marks, and start their scroll bar at dtTimeLineStart.
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.grcQuarter;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.grcMonth;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			// Example: if the earliest dated task starts in the fourth month of a year,
			// dtTimeLineStart falls in the third month, so each view opens one month ahead of the
			// first bar.
			oView.TimeLine.TimeLineScrollBar.StartDate = dtTimeLineStart;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			// The widest view has no visible timeline scroll bar, so it shows only what fits
			// starting from dtTimeLineStart.
			oView.TimeLine.TimeLineScrollBar.Visible = false;
			oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButtonHP";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.StyleIndex = "TimeLine";
			oView.ClientArea.DetectConflicts = false;
		    
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.grcHour, 12, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, "");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.grcQuarter;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.grcMonth;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = dtTimeLineStart;
			// From this view on, the timeline scroll bar is visible. Each view's SmallChange
			// equals its factor (12 here, 6 in the next view), while LargeChange and Max here are
			// half of the next view's (240 against 480, 2000 against 4000).
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.grcHour;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 12;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 240;
			oView.TimeLine.TimeLineScrollBar.Max = 2000;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButtonHP";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.StyleIndex = "TimeLine";
			oView.ClientArea.DetectConflicts = false;

			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.grcHour, 6, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, E_TIERTYPE.common_AutomaticTier, "");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.grcQuarter;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.grcMonth;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = dtTimeLineStart;
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.grcHour;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 6;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 480;
			oView.TimeLine.TimeLineScrollBar.Max = 4000;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButtonHP";
			oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButtonH"; 
			oView.TimeLine.StyleIndex = "TimeLine";
			oView.ClientArea.DetectConflicts = false;

			// The middle view is the starting view. On a postback this line also resets whatever
			// view the user chose, until RefreshViewState puts the saved number back.
			ActiveGanttCSACtl1.CurrentView = "2";

			// Runs after LoadTasks so that the percentages exist. On a postback the flags hold the
			// values restored by LoadViewState, so the bars keep the visibility chosen on earlier
			// requests.
			this.mp_BluePercentagesVisibility();
			this.mp_GreenPercentagesVisibility();
			this.mp_RedPercentagesVisibility();
		}

		/// <summary>
		/// Supplies the label and style for each tier cell from e.StartDate. The lower tier gets
		/// the month formatted as MMM. The upper tier gets the year, a space, Q and the value of
		/// Quarter(), giving text of the form year Q quarter. Any other tier position, such as the
		/// hidden middle tier, is left with whatever text and style e already holds.
		/// </summary>
		protected void ActiveGanttCSACtl1_CustomTierDraw(object sender, AGCSA.CustomTierDrawEventArgs e)
		{
			/*
			When this event occurs, StartDate and EndDate are set.
			Specify the Text string to be displayed in the current tier.  Use the StyleIndex
			to specify a valid style from the Styles collection.
			*/

			switch(e.TierPosition)
			{
				case AGCSA.E_TIERPOSITION.common_LowerTier:
					e.StyleIndex = "TimeLineTiers";
					e.Text = e.StartDate.ToString("MMM");
					break;
				case AGCSA.E_TIERPOSITION.common_UpperTier:
					e.StyleIndex = "TimeLineTiers";
					e.Text = e.StartDate.Year().ToString() + " Q" + e.StartDate.Quarter().ToString();
					break;
			}
		}

		/// <summary>
		/// Leaves the page for Default.aspx; Response.Redirect ends the current response.
		/// </summary>
		protected void cmdBack_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Default.aspx");
		}

		/// <summary>
		/// Zooms in by moving to the next view number, capped at 3. The saved view is restored
		/// first because Page_Load has just reset CurrentView to "2". Without that step, a user on
		/// view 1 would jump to 3, because 2 + 1 = 3. Example: saved 2 is restored as 2 and becomes
		/// 3; saved 3 is restored as 3 and stays 3.
		/// </summary>
		protected void cmdZoomIn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//fixup any pending view state issues
			this.RefreshViewState();

			// CurrentView is a string and is parsed on each click, so view keys must stay numeric
			// strings or Convert.ToInt32 throws.
			if(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) < 3)
			{
				ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) + 1);
			}
		}

		/// <summary>
		/// Mirror of zoom in, stepping down toward view 1. Example: saved view 3 is restored and
		/// becomes 2; at saved view 1 the test fails and the view stays 1.
		/// </summary>
		protected void cmdZoomOut_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//fixup any pending view state issues
			this.RefreshViewState();

			if(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) > 1)
			{
				ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) - 1);
			}
		}

		/// <summary>
		/// Click handlers run after Page_Load has applied the restored flag. Flipping the flag and
		/// reapplying it therefore gives the new state, which SaveViewState then stores for the
		/// next request.
		/// </summary>
		protected void cmdBluePercentages_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			mp_bBluePercentagesVisible = !mp_bBluePercentagesVisible;
			mp_BluePercentagesVisibility();
		}

		/// <summary>
		/// Scans every percentage by 1-based string key, from "1" up to Count, and sets Visible
		/// only on those whose StyleIndex is exactly BluePercentages; all others are untouched.
		/// With no percentages the loop body never runs.
		/// </summary>
		private void mp_BluePercentagesVisibility()
		{
			int lForCounter = 0;

			for(lForCounter = 1; lForCounter <= ActiveGanttCSACtl1.Percentages.Count; lForCounter++)
			{
				clsPercentage oPercentage = ActiveGanttCSACtl1.Percentages.Item(lForCounter.ToString());

				if(oPercentage.StyleIndex == "BluePercentages")
				{
					oPercentage.Visible = mp_bBluePercentagesVisible;
				}
			};
		}

		protected void cmdGreenPercentages_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			mp_bGreenPercentagesVisible = !mp_bGreenPercentagesVisible;
			mp_GreenPercentagesVisibility();
		}

		/// <summary>
		/// Same scan as the blue method, but it matches GreenPercentages and applies the green
		/// flag.
		/// </summary>
		private void mp_GreenPercentagesVisibility()
		{
			int lForCounter = 0;

			for(lForCounter = 1; lForCounter <= ActiveGanttCSACtl1.Percentages.Count; lForCounter++)
			{
				clsPercentage oPercentage = ActiveGanttCSACtl1.Percentages.Item(lForCounter.ToString());

				if(oPercentage.StyleIndex == "GreenPercentages")
				{
					oPercentage.Visible = mp_bGreenPercentagesVisible;
				}
			};
		}	

		protected void cmdRedPercentages_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			mp_bRedPercentagesVisible = !mp_bRedPercentagesVisible;
			mp_RedPercentagesVisibility();
		}

		/// <summary>
		/// Same scan as the blue method, but it matches RedPercentages and applies the red flag.
		/// </summary>
		private void mp_RedPercentagesVisibility()
		{
			int lForCounter = 0;

			for(lForCounter = 1; lForCounter <= ActiveGanttCSACtl1.Percentages.Count; lForCounter++)
			{
				clsPercentage oPercentage = ActiveGanttCSACtl1.Percentages.Item(lForCounter.ToString());

				if(oPercentage.StyleIndex == "RedPercentages")
				{
					oPercentage.Visible = mp_bRedPercentagesVisible;
				}
			};
		}

		/// <summary>
		/// Reads all task rows and then all predecessor rows over one connection, which the using
		/// block disposes. Each task row becomes a grid row keyed K plus lTaskID. Only rows with
		/// both dates also get a task keyed T plus lTaskID and a percentage bar, and only they
		/// count toward the date bounds. Predecessors come last because they refer to those T keys.
		/// </summary>
		public void LoadTasks()
		{
			clsRow oRow = null;
			clsTask oTask = null;
			clsPredecessor oPredecessor = null;
			string sConnectionString = modData.g_GetConnectionString();

			//Load the database  
			using(SqlCeConnection oDBConnection = new SqlCeConnection(sConnectionString))
			{
				//Database Access
				SqlCeCommand oCommand = null;
				SqlCeDataReader oDataReader = null;

				// Opened once and shared by both commands. The first reader is closed before the
				// second command runs on the same connection.
				oDBConnection.Open();

				//Task Type F=Folder.  A=Task.
				//Populate the components
				oCommand = new SqlCeCommand("SELECT * FROM tb_DorleRen", oDBConnection);
				oDataReader = oCommand.ExecuteReader();

				// Rows arrive in whatever order SELECT * returns them, with no ORDER BY. Each
				// node's depth comes from lDepth rather than from a parent key.
				while(oDataReader.Read())
				{
					//Add the current row to the Rows Collection
					oRow = ActiveGanttCSACtl1.Rows.Add("K" + Convert.ToString(oDataReader["lTaskID"]), (System.String)oDataReader["sDescription"]);
					
					//Change the task number in the key column to the task id
					oRow.Cells.Item("1").Text = Convert.ToString(oDataReader["lTaskID"]);
                    
					//apply style x to cells in columns n
					oRow.Cells.Item("1").StyleIndex = "CellStyle";
					// The node style set here is replaced in the type branches below for F and A
					// rows. Rows of any other type keep CellStyle and get no image.
					oRow.Node.StyleIndex = "CellStyle";
					oRow.Cells.Item("3").StyleIndex = "CellStyle";
					oRow.Cells.Item("4").StyleIndex = "CellStyle";
					//
					oRow.Height = 20;
					oRow.ClientAreaStyleIndex = "ClientAreaStyle";

					// The casts here and below unbox column values, so sTaskType must be a
					// non-null string and lDepth a non-null 32-bit integer, or the cast throws.
					if((System.String)oDataReader["sTaskType"] == "F")
					{
						// Depth-0 folders get closed and open folder images and the bold style;
						// deeper folders get one image and the regular style. Image.FromFile
						// throws if a file is missing under the WBS folder.
						if((System.Int32)oDataReader["lDepth"] == 0)
						{
							oRow.Node.Image = System.Drawing.Image.FromFile(Globals.g_GetAppLocation() + "/WBS/folderclosed.gif");
							oRow.Node.ExpandedImage = System.Drawing.Image.FromFile(Globals.g_GetAppLocation() + "/WBS/folderopen.gif");
							oRow.Node.StyleIndex = "NodeBold";
						}
						else
						{
							oRow.Node.Image = System.Drawing.Image.FromFile(Globals.g_GetAppLocation() + "/WBS/modules.gif");
							oRow.Node.StyleIndex = "NodeRegular";
						}
					}
						
					else if((System.String)oDataReader["sTaskType"] == "A")
					{
						// Type A rows are the only ones given a visible check box.
						oRow.Node.StyleIndex = "NodeRegular";
						oRow.Node.Image = System.Drawing.Image.FromFile(Globals.g_GetAppLocation() + "/WBS/task.gif");
						oRow.Node.CheckBoxVisible = true;
					}

					//set other nodal properties
					oRow.Node.Depth = (System.Int32)oDataReader["lDepth"];
					// Node.Depth, assigned just above, is read again in the summary branch to
					// choose the red or green style, so it must be set before that branch.
					oRow.Node.ImageVisible = true;
					

					//Add to the tasks collection only if we have a valid start, end date!
					if(!System.DBNull.Value.Equals(oDataReader["dtStartDate"]) & 
						!System.DBNull.Value.Equals(oDataReader["dtEndDate"]))
					{
						// Running minimum of start dates: the first dated row sets it, and later
						// rows replace it only when their start is earlier. Example: dated rows
						// starting in months 5, 3 and then 4 leave it at month 3.
						if(mp_dtStartDate.DateTimePart.Ticks == 0)
						{
							mp_dtStartDate = Globals.FromDate((System.DateTime)oDataReader["dtStartDate"]);
						}
						else if(Globals.FromDate((System.DateTime)oDataReader["dtStartDate"]) < mp_dtStartDate)
						{
							mp_dtStartDate = Globals.FromDate((System.DateTime)oDataReader["dtStartDate"]);
						}

						// Running maximum of end dates, kept the same way. Example: rows ending in
						// months 6, 9 and then 7 leave it at month 9.
						if(mp_dtEndDate.DateTimePart.Ticks == 0)
						{
							mp_dtEndDate = Globals.FromDate((System.DateTime)oDataReader["dtEndDate"]);
						}
						else if(Globals.FromDate((System.DateTime)oDataReader["dtEndDate"]) > mp_dtEndDate)
						{
							mp_dtEndDate = Globals.FromDate((System.DateTime)oDataReader["dtEndDate"]);
						}
						
						//Add the task with the "T" prefix, because row keys cannot start with a number
						oTask = ActiveGanttCSACtl1.Tasks.Add("", "K" + Convert.ToString(oDataReader["lTaskID"]),
                            Globals.FromDate((System.DateTime)oDataReader["dtStartDate"]), 
							Globals.FromDate((System.DateTime)oDataReader["dtEndDate"]),
							"T" + Convert.ToString(oDataReader["lTaskID"]), "","");

						//add values for task start,end dates etc
						this.SetTaskGridColumns(oTask);
						//

						//set up the task attributes
						if((System.Boolean)oDataReader["bSummary"] == true)
						{
							// Summary tasks are locked: they cannot be moved or stretched at
							// either end, and Container is cleared on their row.
							oTask.AllowedMovement = AGCSA.E_MOVEMENTTYPE.grcEMNone;
							oTask.AllowStretchLeft = false;
							oTask.AllowStretchRight = false;
							oRow.Container = false;

							// Depth-0 summaries get red bars and red percentages, and depth-1
							// summaries green ones. Summaries at depth 2 or more keep the
							// control's default task style and get no percentage. The float cast
							// requires fPercentCompleted to be a non-null single-precision column.
							if(oRow.Node.Depth == 0)
							{
								oTask.StyleIndex = "RedSummary";
								ActiveGanttCSACtl1.Percentages.Add("T" + Convert.ToString(oDataReader["lTaskID"]), "RedPercentages", 
									(float)oDataReader["fPercentCompleted"], "");
							}
							else if(oRow.Node.Depth == 1)
							{
								oTask.StyleIndex = "GreenSummary";
								ActiveGanttCSACtl1.Percentages.Add("T" + Convert.ToString(oDataReader["lTaskID"]), "GreenPercentages", 
									(float)oDataReader["fPercentCompleted"], "");
							}

							// Count is used as the key of the most recently added percentage,
							// because keys are 1-based and follow the order of addition. Only
							// depths 0 and 1 added one above.
							if(oRow.Node.Depth <= 1)
							{
								// Turns off sizing of the percentage just added.
								ActiveGanttCSACtl1.Percentages.Item(ActiveGanttCSACtl1.Percentages.Count.ToString()).AllowSize = false;
							}
						}
						else
						{
							// Ordinary tasks can be moved in any way, use NormalTask, and have
							// NormalTaskWarning as their warning style.
							oTask.AllowedMovement = AGCSA.E_MOVEMENTTYPE.grcEMAll;
							oTask.StyleIndex = "NormalTask";
							oTask.WarningStyleIndex = "NormalTaskWarning";
							
							if((System.Boolean)oDataReader["bHasTasks"] == false)
							{
								// For rows without tasks, the task still exists under its T key
								// but is hidden, and it gets a white percentage whose sizing is
								// turned off.
								oTask.Visible = false;
								oRow.Container = false;

								ActiveGanttCSACtl1.Percentages.Add("T" + Convert.ToString(oDataReader["lTaskID"]), "InvisiblePercentages",
									(float)oDataReader["fPercentCompleted"], "");

								ActiveGanttCSACtl1.Percentages.Item(ActiveGanttCSACtl1.Percentages.Count.ToString()).AllowSize = false;
							}
							else
							{
								// Ordinary tasks that have tasks get blue percentages, which the
								// blue toolbar button toggles. This is the only kind of percentage
								// whose AllowSize is not turned off here.
								ActiveGanttCSACtl1.Percentages.Add("T" + Convert.ToString(oDataReader["lTaskID"]), "BluePercentages",
									(float)oDataReader["fPercentCompleted"], "");
							}
						}
					}
				}
				
				//close the data reader, reopen
				oDataReader.Close();	
			
				// Second pass, after all tasks exist: each row passes T plus lSuccessorTaskID and
				// then T plus lPredecessorTaskID to Add, together with lType as the constraint
				// type.
				oCommand = new SqlCeCommand("SELECT * FROM tb_DorleRen_Predecessors", oDBConnection);
				oDataReader = oCommand.ExecuteReader();

				while(oDataReader.Read())
				{
					//Predecessors can only reference a task key
					oPredecessor = ActiveGanttCSACtl1.Predecessors.Add("T" + oDataReader["lSuccessorTaskID"].ToString(),
						"T" + oDataReader["lPredecessorTaskID"].ToString(),
						(AGCSA.E_CONSTRAINTTYPE)oDataReader["lType"], "", "NormalTask");

					//Lag, if present
					oPredecessor.LagFactor = (System.Int32)oDataReader["lLagFactor"];
					// lLagFactor must be a non-null 32-bit integer, and lType and lLagInterval
					// must hold values of the enums' underlying type. Otherwise the unboxing casts
					// throw.
					oPredecessor.LagInterval = (AGCSA.E_INTERVAL)oDataReader["lLagInterval"];		
					
					//offending conflicts style properties
					oPredecessor.WarningStyleIndex = "NormalTaskWarning";
					// Predecessors share the warning style of tasks and switch to
					// SelectedPredecessor when selected; that style changes only the line color,
					// to green.
					oPredecessor.SelectedStyleIndex = "SelectedPredecessor";
				}

				oDBConnection.Close();
			}
		}

		/// <summary>
		/// Writes the task's own start and end dates into grid columns 3 and 4 as two-digit month,
		/// two-digit day and four-digit year. The grid therefore shows the dates as held by the
		/// task after Tasks.Add.
		/// </summary>
		private void SetTaskGridColumns(AGCSA.clsTask oTask)
		{
			//Set the grid column values
			oTask.Row.Cells.Item("3").Text = oTask.StartDate.ToString("MM/dd/yyyy");
			oTask.Row.Cells.Item("4").Text = oTask.EndDate.ToString("MM/dd/yyyy");
		}

		/// <summary>
		/// Receives the array that SaveViewState returned on the previous request; on a postback it
		/// runs before Page_Load. Slot 0 holds CurrentView as a string and is parsed to a number,
		/// and slots 1 to 3 hold the blue, green and red flags. When savedState is null, the fields
		/// keep their defaults: view 0 and all flags true.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				// Load State from the array of objects that was saved
				//   at ViewState.
				object[] oState = (object[]) savedState;
				
				mp_lCurrentView = Convert.ToInt32(oState[0]);

				mp_bBluePercentagesVisible = (System.Boolean)oState[1];
				mp_bGreenPercentagesVisible = (System.Boolean)oState[2];
				mp_bRedPercentagesVisible = (System.Boolean)oState[3];
			}
		}

		/// <summary>
		/// Packs the state that must survive a postback, and the slot indexes must match those read
		/// in LoadViewState. It runs after the click handlers, so it stores the view and the flags
		/// they left behind.
		/// </summary>
		protected override object SaveViewState()
		{
			//Create an object array to hold all objects for which the control
			//   state is to be saved.
			object[] oState = new object[5];

			//Save State for Control Properties.
			oState[0] = ActiveGanttCSACtl1.CurrentView;

			oState[1] = mp_bBluePercentagesVisible;
			oState[2] = mp_bGreenPercentagesVisible;
			oState[3] = mp_bRedPercentagesVisible;

			// Return Array with saved states to ViewState.
			return oState;
		}
		
		/// <summary>
		/// Applies the saved view number at most once per request; each request gets a new page
		/// object, so the flag starts false. Example: with saved view 3 and Page_Load having set
		/// "2", the first call sets "3" and later calls leave the view alone.
		/// </summary>
		private void RefreshViewState()
		{
			if(!mp_bViewStateRefreshed)
			{
				//fixup the old view
				ActiveGanttCSACtl1.CurrentView = mp_lCurrentView.ToString();

				mp_bViewStateRefreshed = true;
			}
		}
		
		/// <summary>
		/// Handler for the control's view-state-refreshed event. It goes through the same one-shot
		/// guard, so this handler and the zoom handlers together restore the saved view only once
		/// per request.
		/// </summary>
		protected void ActiveGanttCSACtl1_ViewStateRefreshed(object sender, System.EventArgs e)
		{
			RefreshViewState();
		}
	}
}
