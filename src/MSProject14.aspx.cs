/*
 * Lists the XML files in the application's MSP2010 folder and reads the chosen one with
 * MSP2010.MP14. Its tasks, outline levels, predecessor links and resource assignments become rows,
 * bars and links in an ActiveGanttCSA chart. Every request rebuilds the chart from nothing:
 * Page_Load makes a new reader and runs InitializeAG for styles, columns and five views. If
 * lblFileName holds a name, Page_Load also rereads that file and runs MP14_To_AG. The selected
 * view number travels through SaveViewState and LoadViewState. RefreshViewState puts it back
 * before the zoom and open handlers act, because InitializeAG always resets the view to "5".
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using AGCSA;

namespace RALRENO
{
    public partial class MSProject14 : GlobalPageClass
    {
        /// <summary>
        /// Font family for the timeline tier captions, used at size 7 in the "TimeLineTiers" style.
        /// </summary>
        const string mp_sFontName = "Tahoma";
        /// <summary>
        /// View number read back by LoadViewState from the previous response. RefreshViewState
        /// writes it into the control, since InitializeAG resets the view on every request.
        /// </summary>
        private long mp_lCurrentView;
        /// <summary>
        /// While this is false, RefreshViewState copies mp_lCurrentView into the control each time
        /// it is called.
        /// </summary>
        private bool mp_bViewStateRefreshed = false;
        /// <summary>
        /// The parsed project file. Page_Load replaces it with a new instance on every request, so
        /// nothing parsed on an earlier request is kept here.
        /// </summary>
        private MSP2010.MP14 oMP14;

        /// <summary>
        /// Writes the fixed title text straight into the response output at the point where it is
        /// called, rather than returning it.
        /// </summary>
        public void GetTitle()
        {
            string sHTML = "";
            sHTML += "Microsoft Project 2010 and ActiveGanttCSA Integration Example";
            Response.Write(sHTML);
        }

        /// <summary>
        /// Runs on every request, before any click handler. The chart setup and the reload of the
        /// open file therefore happen even on postbacks caused by the toolbar buttons.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A fresh reader each time. The project must be read again from disk whenever the
            // chart is rebuilt below.
            oMP14 = new MSP2010.MP14();

            // All toolbar images and popup targets are built from the same root returned by
            // Globals.sLW().
            cmdBack.ImageUrl = Globals.sLW() + "images/toolbars/tree_view.gif";
            cmdZoomIn.ImageUrl = Globals.sLW() + "images/toolbars/zoomin.gif";
            cmdZoomOut.ImageUrl = Globals.sLW() + "images/toolbars/zoomout.gif";
            cmdOpen.ImageUrl = Globals.sLW() + "images/toolbars/open.gif";
            cmdMarkup.ImageUrl = Globals.sLW() + "images/toolbars/markup.gif";
            cmdCodeBehind.ImageUrl = Globals.sLW() + "images/toolbars/codebehind.gif";
            // The markup and code buttons open popups that show this page's own source files by
            // name.
            Globals.g_AddPopUp(cmdMarkup, Globals.sLW() + "Markup.aspx?FILE=MSProject14.aspx");
            Globals.g_AddPopUp(cmdCodeBehind, Globals.sLW() + "Code.aspx?FILE=MSProject14.aspx.cs");

            // The file list is built only on the first request. On postbacks the drop-down keeps
            // the items and selection it already had.
            if (!IsPostBack)
            {
                // Server.MapPath resolves the application-relative folder. DirectoryInfo.GetFiles
                // throws if the folder does not exist. An empty folder gives an empty list, which
                // cmdOpen_Click checks for.
                DirectoryInfo searchXMLDirectory = new DirectoryInfo(Server.MapPath("~/MSP2010"));
                DataTable oDataTable = new DataTable();
                // One string column serves as both display text and value, so the selected item's
                // text is the bare file name later joined to the folder path.
                oDataTable.Columns.Add("FileName", Type.GetType("System.String"));
                System.Data.DataRow oDataRow;

                foreach (System.IO.FileInfo theFile in searchXMLDirectory.GetFiles("*.xml"))
                {
                    oDataRow = oDataTable.NewRow();
                    oDataRow["FileName"] = theFile.Name;
                    oDataTable.Rows.Add(oDataRow);
                }
                cboFile.DataSource = oDataTable;
                cboFile.DataTextField = "FileName";
                cboFile.DataValueField = "FileName";
                cboFile.DataBind();
            }

            // Setup must come before MP14_To_AG, which assigns the style names created here and
            // sets a start date on each of the views added here.
            InitializeAG();

            // lblFileName is empty until cmdOpen_Click sets it, so on a first visit the chart
            // shows no rows. Afterwards each postback rereads the same file so the chart is
            // rebuilt with its data.
            if (lblFileName.Text.Length > 0)
            {
                oMP14.ReadXML(Server.MapPath("~/MSP2010/" + lblFileName.Text));
                MP14_To_AG();
            }
        }
        /// <summary>
        /// Supplies the caption for each timeline tier cell. The format depends on which view is
        /// showing, because view 5 uses Month over Day tiers while views 1 to 4 use Quarter over
        /// Month.
        /// </summary>
        protected void ActiveGanttCSACtl1_CustomTierDraw(object sender, AGCSA.CustomTierDrawEventArgs e)
        {
            //Show the Tier as Quarter Name and Year
            if (e.TierPosition == AGCSA.E_TIERPOSITION.Upper)
            {
                e.StyleIndex = "TimeLineTiers";
                // Only view 5 exceeds 4. It gets the full month name and year, while the other
                // views get the year followed by " Q" and the quarter number, for example " Q3"
                // after the year.
                if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) > 4)
                {
                    e.Text = e.StartDate.ToString("MMMM, yyyy");
                }
                else
                {
                    e.Text = e.StartDate.Year().ToString() + " Q" + e.StartDate.Quarter().ToString();
                }
            }

            //Show the Tier as Mmmmm and Ddd
            if (e.TierPosition == E_TIERPOSITION.Lower)
            {
                e.StyleIndex = "TimeLineTiers";
                // In view 5 each lower cell is a day, shown as its abbreviated weekday name. In
                // views 1 to 4 each lower cell is a month, shown as its abbreviated month name.
                if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) > 4)
                {
                    e.Text = e.StartDate.ToString("ddd");
                }
                else
                {
                    e.Text = e.StartDate.ToString("MMM");
                }
            }
        }

        /// <summary>
        /// Builds the whole chart configuration: named styles, the default style, splitter,
        /// treeview options, two columns, scroll bar styles and five zoom views. It ends by
        /// selecting view 5. cmdOpen_Click calls it again after Clear, so it must be able to run on
        /// an emptied control.
        /// </summary>
        private void InitializeAG()
        {
            AGCSA.clsStyle oStyle = null;
            AGCSA.clsView oView = null;

            //The Scroll Bar Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("ScrollBar");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Solid;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE._3D;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 150, 158, 168);
            
            //The Scroll Bar Arrow Button Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("ArrowButtons");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Solid;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE._3D;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 150, 158, 168);
            
            //The Scroll Bar Thumb Button Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("ThumbButton");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Solid;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE._3D;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 138, 145, 153);
            
            //The Timeline Tiers Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("TimeLineTiers");
            // Uses the shared font constant at size 7 for every tier caption drawn through
            // CustomTierDraw.
            oStyle.Font = new System.Drawing.Font(mp_sFontName, 7, System.Drawing.FontStyle.Regular);
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Transparent;
            oStyle.CustomBorderStyle.Left = true;
            oStyle.CustomBorderStyle.Top = false;
            oStyle.CustomBorderStyle.Right = false;
            oStyle.CustomBorderStyle.Bottom = true;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.Custom;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            //The Timeline Backgorund Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("TimeLine");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Gradient;
            oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            oStyle.EndGradientColor = System.Drawing.Color.White;
            oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.Diagonal;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.None;
            
            //The Column Headers Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("ColumnStyle");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Gradient;
            oStyle.StartGradientColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            oStyle.EndGradientColor = System.Drawing.Color.White;
            oStyle.GradientFillMode = AGCSA.GRE_GRADIENTFILLMODE.Diagonal;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.Custom;
            oStyle.CustomBorderStyle.Left = false;
            oStyle.CustomBorderStyle.Top = false;
            oStyle.CustomBorderStyle.Right = true;
            oStyle.CustomBorderStyle.Bottom = true;
           oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            //The Task Bar Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("TaskStyle");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.Solid;
            oStyle.BackColor = System.Drawing.Color.FromArgb(255, 199, 200, 255);
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE._3D;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 148, 152, 179);
            oStyle.Placement = AGCSA.E_PLACEMENT.Center;
            oStyle.SelectionRectangleStyle.OffsetTop = 0;
            oStyle.SelectionRectangleStyle.OffsetLeft = 0;
            oStyle.SelectionRectangleStyle.OffsetRight = 0;
            oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.TextPlacement = AGCSA.E_TEXTPLACEMENT.Right;
            oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.Left;
            oStyle.TextXMargin = 10;
            // Top and bottom offsets pull the bar in from the edges of the row. MP14_To_AG gives
            // each row a height of 20.
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
            oStyle.PredecessorStyle.LineColor = System.Drawing.Color.FromArgb(255, 180, 194, 209);
            oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.FlagFilled;
            oStyle.MilestoneStyle.FillColor = System.Drawing.Color.FromArgb(255, 199, 200, 255);
            oStyle.MilestoneStyle.BorderColor = System.Drawing.Color.FromArgb(255, 148, 152, 179);
            oStyle.PredecessorStyle.XOffset = 4;
            oStyle.PredecessorStyle.YOffset = 4;
            
            //The Summary Task Bar Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("SummaryStyle");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackColor = System.Drawing.Color.Black;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.None;
            oStyle.FillMode = AGCSA.GRE_FILLMODE.Fill;
            oStyle.Placement = AGCSA.E_PLACEMENT.Center;
            oStyle.OffsetTop = 5;
            oStyle.OffsetBottom = 10;
            oStyle.SelectionRectangleStyle.OffsetTop = 0;
            oStyle.SelectionRectangleStyle.OffsetLeft = 0;
            oStyle.SelectionRectangleStyle.OffsetRight = 0;
            oStyle.SelectionRectangleStyle.OffsetBottom = 0;
            oStyle.TextPlacement = AGCSA.E_TEXTPLACEMENT.Right;
            oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.Left;
            oStyle.TextXMargin = 10;
            oStyle.PredecessorStyle.LineColor = System.Drawing.Color.Black;
            // Both ends of a summary bar use the FlagRight figure.
            oStyle.TaskStyle.StartShapeIndex = AGCSA.GRE_FIGURETYPE.FlagRight;
            oStyle.TaskStyle.EndShapeIndex = AGCSA.GRE_FIGURETYPE.FlagRight;
            
            //The Tree Node Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("NodeStyle");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.Custom;
            oStyle.CustomBorderStyle.Top = false;
            oStyle.CustomBorderStyle.Left = false;
            
            //The Key Column Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("CellStyleKeyColumn");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.Custom;
            oStyle.CustomBorderStyle.Top = false;
            oStyle.CustomBorderStyle.Left = false;
            oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.Left;
            oStyle.TextXMargin = 4;
            
            //The CLient Area Style
            oStyle = ActiveGanttCSACtl1.Styles.Add("ClientAreaStyle");
            oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            oStyle.BackColor = System.Drawing.Color.White;
            oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.None;

            //The Default Style
            ActiveGanttCSACtl1.Style.Appearance = AGCSA.E_STYLEAPPEARANCE.ThreeD;
            ActiveGanttCSACtl1.Style.BorderStyle = AGCSA.GRE_BORDERSTYLE.Custom;
            ActiveGanttCSACtl1.Style.BorderColor = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            ActiveGanttCSACtl1.Style.BorderWidth = 1;

            //The Splitter and it's Type, Width, Alignment and Color
            ActiveGanttCSACtl1.Splitter.Type = AGCSA.E_SPLITTERTYPE.Interpane;
            ActiveGanttCSACtl1.Splitter.Width = 1;
            // Colour slot 1 of the splitter gets the same border colour used across the styles.
            ActiveGanttCSACtl1.Splitter.SetColor(1, System.Drawing.Color.FromArgb(255, 197, 206, 216));
            ActiveGanttCSACtl1.Splitter.Position = 285;

            //Display Images, CheckBoxes, etc in The Treeview
            ActiveGanttCSACtl1.Treeview.Images = true;
            ActiveGanttCSACtl1.Treeview.CheckBoxes = true;
            ActiveGanttCSACtl1.Treeview.FullColumnSelect = true;
            ActiveGanttCSACtl1.Treeview.TreeLines = false;
            ActiveGanttCSACtl1.Treeview.PlusMinusBorderColor = System.Drawing.Color.FromArgb(255, 191, 205, 219);
            
            //Define the Columns in the Treeview
            AGCSA.clsColumn oColumn = ActiveGanttCSACtl1.Columns.Add("ID", "", 30, "");
            oColumn.StyleIndex = "ColumnStyle";
            oColumn = ActiveGanttCSACtl1.Columns.Add("Task Name", "", 300, "");
            oColumn.StyleIndex = "ColumnStyle";
            
            //Display the Task Name in The Tree 
            ActiveGanttCSACtl1.TreeviewColumnIndex = 2;
            
            //Set up the Scrollbar between the Tree and the Bar Chart
            ActiveGanttCSACtl1.ScrollBarSeparator.StyleIndex = "ScrollBar";
            
            //Both Scroll Bars' Scroll Interval
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.TimerInterval = 50;

            //Vertical Scroll Bar's Styles
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.StyleIndex = "ScrollBar";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";

            //Horizontal Scroll Bar's Styles
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.StyleIndex = "ScrollBar";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            ActiveGanttCSACtl1.HorizontalScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";

            //Add the Views (Zoom Levels). You Can Customize These Yourself
            oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.Hour, 24, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, "");
            oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.Quarter;
            oView.TimeLine.TierArea.UpperTier.Factor = 1;
            oView.TimeLine.TierArea.UpperTier.Height = 17;
            oView.TimeLine.TierArea.MiddleTier.Visible = false;
            oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.Month;
            oView.TimeLine.TierArea.LowerTier.Factor = 1;
            oView.TimeLine.TierArea.LowerTier.Height = 17;
            oView.TimeLine.TickMarkArea.Visible = false;
            oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
            oView.TimeLine.TimeLineScrollBar.Enabled = true;
            // In this first view the timeline scroll bar is enabled but hidden. Its interval,
            // change and maximum keep their defaults.
            oView.TimeLine.TimeLineScrollBar.Visible = false;
            oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";
            oView.TimeLine.StyleIndex = "TimeLine";
            oView.ClientArea.DetectConflicts = false;
            oView.ClientArea.Grid.Color = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.Hour, 12, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, "");
            oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.Quarter;
            oView.TimeLine.TierArea.UpperTier.Factor = 1;
            oView.TimeLine.TierArea.UpperTier.Height = 17;
            oView.TimeLine.TierArea.MiddleTier.Visible = false;
            oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.Month;
            oView.TimeLine.TierArea.LowerTier.Factor = 1;
            oView.TimeLine.TierArea.LowerTier.Height = 17;
            oView.TimeLine.TickMarkArea.Visible = false;
            oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
            oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.Hour;
            oView.TimeLine.TimeLineScrollBar.Factor = 1;
            // Across views 2 to 4, SmallChange equals the view's hour factor (12, 6, 3), while
            // LargeChange (240, 480, 960) and Max (2000, 4000, 8000) double each step.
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
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";
            oView.TimeLine.StyleIndex = "TimeLine";
            oView.ClientArea.DetectConflicts = false;
            oView.ClientArea.Grid.Color = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.Hour, 6, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, "");
            oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.Quarter;
            oView.TimeLine.TierArea.UpperTier.Factor = 1;
            oView.TimeLine.TierArea.UpperTier.Height = 17;
            oView.TimeLine.TierArea.MiddleTier.Visible = false;
            oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.Month;
            oView.TimeLine.TierArea.LowerTier.Factor = 1;
            oView.TimeLine.TierArea.LowerTier.Height = 17;
            oView.TimeLine.TickMarkArea.Visible = false;
            oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
            oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.Hour;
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
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";
            oView.TimeLine.StyleIndex = "TimeLine";
            oView.ClientArea.DetectConflicts = false;
            oView.ClientArea.Grid.Color = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.Hour, 3, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, "");
            oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.Quarter;
            oView.TimeLine.TierArea.UpperTier.Factor = 1;
            oView.TimeLine.TierArea.UpperTier.Height = 17;
            oView.TimeLine.TierArea.MiddleTier.Visible = false;
            oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.Month;
            oView.TimeLine.TierArea.LowerTier.Factor = 1;
            oView.TimeLine.TierArea.LowerTier.Height = 17;
            oView.TimeLine.TickMarkArea.Visible = false;
            oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
            oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.Hour;
            oView.TimeLine.TimeLineScrollBar.Factor = 1;
            oView.TimeLine.TimeLineScrollBar.SmallChange = 3;
            oView.TimeLine.TimeLineScrollBar.LargeChange = 960;
            oView.TimeLine.TimeLineScrollBar.Max = 8000;
            oView.TimeLine.TimeLineScrollBar.Value = 0;
            oView.TimeLine.TimeLineScrollBar.Enabled = true;
            oView.TimeLine.TimeLineScrollBar.Visible = true;
            oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";
            oView.TimeLine.StyleIndex = "TimeLine";
            oView.ClientArea.DetectConflicts = false;
            oView.ClientArea.Grid.Color = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.Hour, 1, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, AGCSA.E_TIERTYPE.Normal, "");
            // Only view 5 switches the tiers to Month over Day, which is why CustomTierDraw tests
            // for a view number above 4.
            oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.Month;
            oView.TimeLine.TierArea.UpperTier.Factor = 1;
            oView.TimeLine.TierArea.UpperTier.Height = 17;
            oView.TimeLine.TierArea.MiddleTier.Visible = false;
            oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.Day;
            oView.TimeLine.TierArea.LowerTier.Factor = 1;
            oView.TimeLine.TierArea.LowerTier.Height = 17;
            oView.TimeLine.TickMarkArea.Visible = false;
            oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
            oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.Hour;
            oView.TimeLine.TimeLineScrollBar.Factor = 1;
            // View 5 breaks the doubling pattern: SmallChange 48, LargeChange 2880 and Max 24000.
            oView.TimeLine.TimeLineScrollBar.SmallChange = 48;
            oView.TimeLine.TimeLineScrollBar.LargeChange = 2880;
            oView.TimeLine.TimeLineScrollBar.Max = 24000;
            oView.TimeLine.TimeLineScrollBar.Value = 0;
            oView.TimeLine.TimeLineScrollBar.Enabled = true;
            oView.TimeLine.TimeLineScrollBar.Visible = true;
            oView.TimeLine.TimeLineScrollBar.ScrollBar.StyleIndex = "ScrollBar";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.NormalStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.PressedStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ArrowButtons.DisabledStyleIndex = "ArrowButtons";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.NormalStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.PressedStyleIndex = "ThumbButton";
            oView.TimeLine.TimeLineScrollBar.ScrollBar.ThumbButton.DisabledStyleIndex = "ThumbButton";
            oView.TimeLine.StyleIndex = "TimeLine";
            oView.ClientArea.DetectConflicts = false;
            oView.ClientArea.Grid.Color = System.Drawing.Color.FromArgb(255, 197, 206, 216);
            
            // Every call selects the last view. Handlers that must keep the user's zoom call
            // RefreshViewState after this has run.
            ActiveGanttCSACtl1.CurrentView = "5";

            ActiveGanttCSACtl1.VerticalScrollBar.LargeChange = 26;
        }

        /// <summary>
        /// Sets the same timeline start on every view, so switching zoom level keeps the chart
        /// starting at the same point. Views are looked up by their 1-based position as a string.
        /// </summary>
        private void AGSetStartDate(AGCSA.DateTime dtStart)
        {
            int x = 0;

            for (x = 1; x <= ActiveGanttCSACtl1.Views.Count; x++)
            {
                ActiveGanttCSACtl1.Views.Item(x.ToString()).TimeLine.TimeLineScrollBar.StartDate = dtStart;
            }
        }

        /// <summary>
        /// Converts the parsed project into chart data in three passes, then moves the timeline
        /// start. Pass one adds one row and one task per project task and records the earliest
        /// start. Pass two picks bar styles and adds predecessor links once every task key exists.
        /// Pass three appends resource names to bar text.
        /// </summary>
        private void MP14_To_AG()
        {
            AGCSA.clsTask oAGTask;
            AGCSA.clsRow oAGRow;
            MSP2010.Task oMPTask;
            // Starting from the current time means the chart never opens later than now. If every
            // task starts later, or there are no tasks, the start is simply now minus three days.
            AGCSA.DateTime dtMinDate = AGCSA.DateTime.Now;

            int x = 0;
            int y = 0;

            for (x = 1; x <= oMP14.oTasks.Count; x++)
            {
                oMPTask = oMP14.oTasks.Item(x.ToString());
                // Rows, tasks and links all refer to a project task by the same "K" plus UID
                // string, for example UID 7 gives "K7".
                oAGRow = ActiveGanttCSACtl1.Rows.Add("K" + oMPTask.lUID.ToString());
                oAGRow.Cells.Item("1").Text = oMPTask.lUID.ToString();
                oAGRow.Cells.Item("1").StyleIndex = "CellStyleKeyColumn";
                oAGRow.Height = 20;
                oAGRow.ClientAreaStyleIndex = "ClientAreaStyle";
                
                // The second argument is the row key, which places the bar on the row just added.
                // Globals.FromDate converts the project dates to the chart's date type.
                oAGTask = ActiveGanttCSACtl1.Tasks.Add("", "K" + oMPTask.lUID.ToString(), Globals.FromDate(oMPTask.dtStart), Globals.FromDate(oMPTask.dtFinish), "", "", "");
                oAGTask.Key = "K" + oMPTask.lUID.ToString();
                oAGTask.AllowedMovement = AGCSA.E_MOVEMENTTYPE.Percent;
                if (Globals.FromDate(oMPTask.dtStart) < dtMinDate)
                {
                    dtMinDate = Globals.FromDate(oMPTask.dtStart);
                }
                // A task whose start equals its end gets its start shown as month/day without
                // leading zeros. Pass three later skips these tasks when adding resource names.
                if (oAGTask.StartDate == oAGTask.EndDate) oAGTask.Text = oAGTask.StartDate.ToString("M/d");
                
                // Depth comes from the project's outline level. UpdateTree below uses the depths
                // of all rows to link parents and children.
                oAGRow.Node.Depth = oMPTask.lOutlineLevel;
                oAGRow.Node.Text = oMPTask.sName;
                
                oAGRow.Node.StyleIndex = "NodeStyle";
            }
            // Must run after every row exists and before Node.Children() is read in pass two;
            // otherwise child counts would not reflect the outline.
            ActiveGanttCSACtl1.Rows.UpdateTree();

            for (x = 1; x <= oMP14.oTasks.Count; x++)
            {
                oMPTask = oMP14.oTasks.Item(x.ToString());
                // Rows and tasks are fetched by position x. This matches oTasks only because pass
                // one added exactly one row and one task per project task, in the same order.
                oAGRow = ActiveGanttCSACtl1.Rows.Item(x.ToString());
                oAGTask = ActiveGanttCSACtl1.Tasks.Item(x.ToString());

                if (oAGRow.Node.Children() > 0)
                {
                    oAGTask.StyleIndex = "SummaryStyle";
                }
                else
                {
                    oAGTask.StyleIndex = "TaskStyle";
                }

                // Links are added in this second pass because a predecessor can come later in the
                // task list. Its "K" key would not yet exist during pass one.
                for (y = 1; y <= oMPTask.oPredecessorLink_C.Count; y++)
                {
                    MSP2010.TaskPredecessorLink oPredecessorLink;
                    oPredecessorLink = oMPTask.oPredecessorLink_C.Item(y.ToString());
                    // Arguments: this task's key, the predecessor's key, the converted link type,
                    // an empty string, and "TaskStyle" as the link's style.
                    ActiveGanttCSACtl1.Predecessors.Add("K" + oMPTask.lUID.ToString(), "K" + oPredecessorLink.lPredecessorUID.ToString(), GetAGPredecessorType(oPredecessorLink.yType), "", "TaskStyle");
                }
            }

            MSP2010.Assignment oAssignment;
            for (x = 1; x <= oMP14.oAssignments.Count; x++)
            {
                oAssignment = oMP14.oAssignments.Item(x.ToString());
                // The assignment's task UID is turned into the same "K" key used in pass one.
                // Resources are looked up in oResources with the same prefix.
                oAGTask = ActiveGanttCSACtl1.Tasks.Item("K" + oAssignment.lTaskUID);

                // Resource names are added only to tasks with different start and end, and only
                // for a resource UID above zero.
                if (oAGTask.StartDate != oAGTask.EndDate && oAssignment.lResourceUID > 0)
                {
                    // The first name becomes the text and later ones are joined with ", ". For
                    // example, assignments to resources named A then B give "A, B".
                    if (oAGTask.Text.Length == 0)
                    {
                        oAGTask.Text = oMP14.oResources.Item("K" + oAssignment.lResourceUID).sName;
                    }
                    else
                    {
                        oAGTask.Text = oAGTask.Text + ", " + oMP14.oResources.Item("K" + oAssignment.lResourceUID).sName;
                    }
                }
            }

            // The timeline opens three days before the earliest task start, giving a margin ahead
            // of the first bar.
            dtMinDate = ActiveGanttCSACtl1.MathLib.DateTimeAdd(E_INTERVAL.Day, -3, dtMinDate);
            AGSetStartDate(dtMinDate);
        }
        /// <summary>
        /// Maps the four project link types to the chart's matching constraint types. Any other
        /// value falls back to finish-to-start.
        /// </summary>
        private AGCSA.E_CONSTRAINTTYPE GetAGPredecessorType(MSP2010.E_TYPE_5 MPPredecessorType)
        {
            switch (MPPredecessorType)
            {
                case MSP2010.E_TYPE_5.FF: return AGCSA.E_CONSTRAINTTYPE.FF;
                case MSP2010.E_TYPE_5.FS: return AGCSA.E_CONSTRAINTTYPE.FS;
                case MSP2010.E_TYPE_5.SF: return AGCSA.E_CONSTRAINTTYPE.SF;
                case MSP2010.E_TYPE_5.SS: return AGCSA.E_CONSTRAINTTYPE.SS;
            }
            return E_CONSTRAINTTYPE.FS;
        }

        protected void cmdOpen_Click(object sender, ImageClickEventArgs e)
        {
            // An empty folder leaves nothing to open.
            if (cboFile.SelectedItem == null)
            {
                return;
            }
            // The label records the open file. Page_Load reads it on later postbacks to reload the
            // same project.
            lblFileName.Text = cboFile.SelectedItem.Text;
            // By the time this runs, Page_Load has already rebuilt the chart from any previously
            // open file.
            oMP14.ReadXML(Server.MapPath("~/MSP2010/" + lblFileName.Text));

            // Rows exist only if Page_Load loaded an earlier file. The control is then cleared and
            // set up again so the old rows, tasks and links are not mixed with the new file's.
            if (ActiveGanttCSACtl1.Rows.Count > 0)
            {
                ActiveGanttCSACtl1.Clear();
                InitializeAG();
                // InitializeAG set view "5"; put back the view the user had.
                RefreshViewState();
            }
            // Fills the chart from the newly read file and sets every view's start date from it.
            MP14_To_AG();
        }

        protected void cmdBack_Click(object sender, ImageClickEventArgs e)
        {
            // Response.Redirect with a single argument ends the current response, so nothing after
            // it on this request runs.
            Response.Redirect(Globals.sLW() + "Default.aspx");
        }

        /// <summary>
        /// Page_Load's InitializeAG has just reset the view to "5". RefreshViewState first restores
        /// the user's view, then the number steps up by one. At the last view the number stays put.
        /// For example, view 3 becomes 4.
        /// </summary>
        protected void cmdZoomIn_Click(object sender, ImageClickEventArgs e)
        {
            RefreshViewState();
            if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) < ActiveGanttCSACtl1.Views.Count)
            {
                ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) + 1);
            }
        }

        /// <summary>
        /// Same restore-then-step as zooming in, but the number steps down and stops at view 1. For
        /// example, view 2 becomes 1.
        /// </summary>
        protected void cmdZoomOut_Click(object sender, ImageClickEventArgs e)
        {
            RefreshViewState();
            if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) > 1)
            {
                ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) - 1);
            }
        }

        /// <summary>
        /// Reads back the array written by SaveViewState. Only slot 0, the view number string, is
        /// used. On a first request savedState is null and mp_lCurrentView keeps its default.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            if (savedState != null) 
            {
                object[] myState = (object[])savedState; 
                mp_lCurrentView = Convert.ToInt32(myState[0]); 
            }
        }
        protected override object SaveViewState()
        {
            // Only slot 0 is filled, with the current view number as a string such as "3".
            // LoadViewState converts it back to a number.
            object[] AllStates = new object[2]; 
            AllStates[0] = ActiveGanttCSACtl1.CurrentView; 
            return AllStates;
        }
        /// <summary>
        /// Writes the saved view number back into the control, undoing the reset to "5" that
        /// InitializeAG performs on every request.
        /// </summary>
        private void RefreshViewState()
        {
            if (!mp_bViewStateRefreshed)
            {
                ActiveGanttCSACtl1.CurrentView = mp_lCurrentView.ToString();
            }
        }

        /// <summary>
        /// When the chart control raises this event, the page reapplies the view number saved from
        /// the previous response.
        /// </summary>
        protected void ActiveGanttCSACtl1_ViewStateRefreshed(object sender, EventArgs e)
        {
            RefreshViewState();
        }


    }
}
