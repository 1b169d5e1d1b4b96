/*
 * An ASP.NET page lists the XML files in the site's MSP2003 folder, reads the chosen one with MP11
 * and shows its tasks, outline, predecessor links and resource names in an ActiveGanttCSA control.
 * On each request, Page_Load builds a new MP11 and calls InitializeAG to set up styles, columns
 * and five zoom views. If lblFileName has text, Page_Load then reads that file again and
 * MP11_To_AG fills the control. The view number travels in the page's view state: SaveViewState
 * stores it, LoadViewState puts it in mp_lCurrentView, and RefreshViewState restores it before the
 * zoom buttons or a reopen change it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using MSP2003;
namespace RALRENO
{
	public class MSProject11 : GlobalPageClass
	{

		/// <summary>
		/// Font used by the TimeLineTiers style built in InitializeAG.
		/// </summary>
		const string mp_sFontName = "Tahoma";

		// Stores the View State until the Load event is called (View State properties can't be used until then)
		Int64 mp_lCurrentView;

		// Flag to determine when mp_lCurrentView is set correctly
		bool mp_bViewStateRefreshed;

		/// <summary>
		/// Built anew in every Page_Load, so nothing parsed on an earlier request stays in memory.
		/// ReadXML fills its tasks, assignments and resources, and MP11_To_AG reads them.
		/// </summary>
		MSP2003.MP11 oMP11;

		/// <summary>
		/// Controls declared in the page markup, which ASP.NET binds to these fields by ID.
		/// </summary>
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected ImageButton cmdBack;
		protected ImageButton cmdZoomIn;
		protected ImageButton cmdZoomOut;
		protected DropDownList cboFile;
		protected ImageButton cmdOpen;
		protected ImageButton cmdMarkup;
		protected ImageButton cmdCodeBehind;
		protected AGCSA.ActiveGanttCSACtl ActiveGanttCSACtl1;
		protected Label lblFileName;

		/// <summary>
		/// Writes the fixed title straight into the response at the point in the page output where
		/// it is called.
		/// </summary>
		public void GetTitle()
		{

			string sHTML = "";
			sHTML += "Microsoft Project 2003 and ActiveGanttCSA Integration Example";
			Response.Write(sHTML);
		}

		protected void Page_Load(object sender,System.EventArgs e)
		{
			// Must exist before the ReadXML call below and before cmdOpen_Click, which runs after
			// Page_Load on a postback.
			oMP11 = new MSP2003.MP11();

			// Every toolbar image path is prefixed with Globals.sLW(), as are the popup and
			// redirect targets.
			cmdBack.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/tree_view.gif";
			cmdZoomIn.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/zoomin.gif";
			cmdZoomOut.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/zoomout.gif";
			cmdOpen.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/open.gif";
			cmdMarkup.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/markup.gif";
			cmdCodeBehind.ImageUrl = RALRENO.Globals.sLW() + "images/toolbars/codebehind.gif";

			Globals.g_AddPopUp(cmdMarkup,RALRENO.Globals.sLW() + "Markup.aspx?FILE=MSProject11.aspx");
			Globals.g_AddPopUp(cmdCodeBehind,RALRENO.Globals.sLW() + "Code.aspx?FILE=MSProject11.aspx.cs");
			// The file list is built only on the first request. On postbacks the DropDownList
			// keeps its items through its own view state.
			if (IsPostBack == false)
			{

				// Only files matching *.xml are listed. An empty folder gives an empty list, so
				// cboFile.SelectedItem is null and cmdOpen_Click returns early.
				DirectoryInfo oInfo = new DirectoryInfo(Server.MapPath("~/MSP2003"));
				DataTable oDT = new DataTable();
				oDT.Columns.Add("FileName",typeof(string));
				foreach (FileInfo oFile in oInfo.GetFiles("*.xml"))
				{
					DataRow oRow = oDT.NewRow();
					oRow["FileName"] = oFile.Name;
					oDT.Rows.Add(oRow);
				}
				cboFile.DataSource = oDT;
				cboFile.DataTextField = "FileName";
				cboFile.DataValueField = "FileName";
				cboFile.DataBind();
			}

			// 'This procedure initialize various properties of the ActiveGantt control to a known state
			// 'If you experience difficulties with the ActiveGantt control specific to its interactions with this sample
			// ' it may be acceptable to copy this code to the hosting page of the ActiveGantt, and it will initialize the control to a known state
			InitializeAG();

			// A file opened on an earlier postback is loaded again, because the control is rebuilt
			// from scratch on each request. On the postback that opens a new file, this still
			// loads the old one, and cmdOpen_Click then clears it.
			if (lblFileName.Text.Length > 0)
			{
				oMP11.ReadXML(Server.MapPath("~/MSP2003/" + lblFileName.Text));
				MP11_To_AG();
			}
		}
		/// <summary>
		/// Supplies the tier text for the timeline. Views 1 to 4 have a quarter upper tier and a
		/// month lower tier, so they get year plus quarter above and the short month name below.
		/// View 5 has a month upper tier and a day lower tier, so it gets the full month and year
		/// above and the short weekday name below.
		/// </summary>
		protected void ActiveGanttCSACtl1_CustomTierDraw(object sender, AGCSA.CustomTierDrawEventArgs e)
		{
			// 'This sample adjusts the date in the time line tiers, the default only display variations of year and month
			if (e.TierPosition == AGCSA.E_TIERPOSITION.SP_UPPER)
			{
				e.StyleIndex = "TimeLineTiers";
				// CurrentView is a string holding the 1-based view index, so it is parsed before
				// the comparison.
				if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) <= 4)
				{
					e.Text = e.StartDate.Year().ToString() + " Q" + e.StartDate.Quarter().ToString();
				}
				else
				{
					e.Text = e.StartDate.ToString("MMMM, yyyy");
				}
			}
			else if (e.TierPosition == AGCSA.E_TIERPOSITION.SP_LOWER)
			{
				e.StyleIndex = "TimeLineTiers";
				if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) <= 4)
				{
					e.Text = e.StartDate.ToString("MMM");
				}
				else
				{
					e.Text = e.StartDate.ToString("ddd");
				}
			}
		}
		/// <summary>
		/// Rebuilds the control's setup from nothing: four named styles, the splitter, two columns
		/// and five views. MP11_To_AG and CustomTierDraw refer to these styles by name, so this
		/// must run before either of them. cmdOpen_Click calls it again after Clear.
		/// </summary>
		void InitializeAG()
		{

			AGCSA.clsStyle oStyle = null;
			AGCSA.clsView oView = null;

			//..'This styles is applied to the time line tiers
			oStyle = ActiveGanttCSACtl1.Styles.Add("TimeLineTiers");
			oStyle.Font = new Font(mp_sFontName,7,FontStyle.Regular);
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.GRE_RAISED;
			oStyle.BorderColor = Color.DarkGray;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.GRE_SOLID;

			//..''This styles is applied to tasks
			oStyle = ActiveGanttCSACtl1.Styles.Add("TaskStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.GRE_THREED;
			oStyle.Placement = AGCSA.E_PLACEMENT.GRE_PLACEMENT_FOLLOWING;
			oStyle.BackColor = Color.Blue;
			oStyle.BorderColor = Color.Blue;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.GRE_SOLID;
			oStyle.SelectionRectangleStyle.OffsetTop = 0;
			oStyle.SelectionRectangleStyle.OffsetLeft = 0;
			oStyle.SelectionRectangleStyle.OffsetRight = 0;
			oStyle.SelectionRectangleStyle.OffsetBottom = 0;
			oStyle.TextPlacement = AGCSA.E_TEXTPLACEMENT.GRE_OUTSIDE_RIGHT;
			oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.GRE_ALIGN_LEFT;
			oStyle.TextXMargin = 10;
			oStyle.OffsetTop = 5;
			oStyle.OffsetBottom = 10;
			oStyle.BackgroundMode = AGCSA.GRE_BACKGROUNDMODE.GRE_OPAQUE;
			oStyle.HatchBackColor = Color.White;
			oStyle.HatchForeColor = Color.Blue;
			oStyle.HatchStyle = AGCSA.GRE_HATCHSTYLE.GRE_DOTTED_DIAMOND;
			oStyle.PredecessorStyle.LineColor = Color.Black;
			oStyle.MilestoneStyle.ShapeIndex = AGCSA.GRE_FIGURETYPE.GRE_DIAMOND;
			oStyle.MilestoneStyle.FillColor = Color.Blue;
			oStyle.MilestoneStyle.BorderColor = Color.Blue;
			oStyle.PredecessorStyle.XOffset = 4;
			oStyle.PredecessorStyle.YOffset = 4;

			//..'This styles is applied to a summary task
			oStyle = ActiveGanttCSACtl1.Styles.Add("SummaryStyle");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.GRE_THREED;
			oStyle.Placement = AGCSA.E_PLACEMENT.GRE_PLACEMENT_FOLLOWING;
			oStyle.BackColor = Color.Green;
			oStyle.BorderColor = Color.Green;
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.GRE_SOLID;
			oStyle.SelectionRectangleStyle.Visible = false;
			oStyle.TextPlacement = AGCSA.E_TEXTPLACEMENT.GRE_OUTSIDE_RIGHT;
			oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.GRE_ALIGN_LEFT;
			oStyle.TextXMargin = 10;
			oStyle.TaskStyle.StartShapeIndex = AGCSA.GRE_FIGURETYPE.GRE_TRIANGLE_DOWN;
			oStyle.TaskStyle.EndShapeIndex = AGCSA.GRE_FIGURETYPE.GRE_TRIANGLE_DOWN;
			oStyle.TaskStyle.EndFillColor = Color.Green;
			oStyle.TaskStyle.EndBorderColor = Color.Green;
			oStyle.TaskStyle.StartFillColor = Color.Green;
			oStyle.TaskStyle.StartBorderColor = Color.Green;
			oStyle.FillMode = AGCSA.GRE_FILLMODE.GRE_GRADIENT_RAISED;

			//..'This styles set the border and alignment of the cells in the treeview
			oStyle = ActiveGanttCSACtl1.Styles.Add("CellStyleKeyColumn");
			oStyle.Appearance = AGCSA.E_STYLEAPPEARANCE.GRE_THREED;
			oStyle.BackColor = Color.White;
			oStyle.BorderColor = Color.FromArgb(255, 128, 128, 128);
			oStyle.BorderStyle = AGCSA.GRE_BORDERSTYLE.GRE_DOTTED;
			oStyle.CustomBorderStyle.Top = false;
			oStyle.CustomBorderStyle.Left = false;
			oStyle.TextAlignmentHorizontal = AGCSA.GRE_HORIZONTALALIGNMENT.GRE_ALIGN_LEFT;
			oStyle.TextXMargin = 4;

			//..'Set the position of the splitter between the treeview and scheduling area
			ActiveGanttCSACtl1.Splitter.Position = 255;

			ActiveGanttCSACtl1.Treeview.Images = true;
			ActiveGanttCSACtl1.Treeview.CheckBoxes = true;
			ActiveGanttCSACtl1.Treeview.FullColumnSelect = true;
			ActiveGanttCSACtl1.Treeview.TreeLines = false;
			ActiveGanttCSACtl1.VerticalScrollBar.ScrollBar.TimerInterval = 50;

			// Column "1" holds the task UID written by MP11_To_AG. Column 2 carries the tree, set
			// by TreeviewColumnIndex below.
			ActiveGanttCSACtl1.Columns.Add("ID","",30,"");
			ActiveGanttCSACtl1.Columns.Add("Task Name","",255,"");
			ActiveGanttCSACtl1.TreeviewColumnIndex = 2;


			//..'This view will display the project at 1 day per column
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.GRE_HOUR,24,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,"");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.GRE_QUARTER;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.GRE_MONTH;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			// A placeholder start. AGSetStartDate overwrites it on every view once a file is
			// loaded.
			oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = false;

			//..'This view will display the project at 1 day per 2 column
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.GRE_HOUR,12,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,"");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.GRE_QUARTER;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.GRE_MONTH;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.GRE_HOUR;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 12;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 240;
			oView.TimeLine.TimeLineScrollBar.Max = 2000;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.ClientArea.DetectConflicts = false;

			//..'This view will display the project at 1 day per 4 column
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.GRE_HOUR,6,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,"");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.GRE_QUARTER;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.GRE_MONTH;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.GRE_HOUR;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 6;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 480;
			oView.TimeLine.TimeLineScrollBar.Max = 4000;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.ClientArea.DetectConflicts = false;

			//..'This view will display the project at 1 day per 8 column
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.GRE_HOUR,3,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,"");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.GRE_QUARTER;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.GRE_MONTH;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.GRE_HOUR;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 3;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 480 * 2;
			oView.TimeLine.TimeLineScrollBar.Max = 4000 * 2;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.ClientArea.DetectConflicts = false;

			//..'This view will display the project at 1 day per 24 column
			oView = ActiveGanttCSACtl1.Views.Add(AGCSA.E_INTERVAL.GRE_HOUR,1,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,AGCSA.E_TIERTYPE.TIERTYPE_CUSTOM,"");
			oView.TimeLine.TierArea.UpperTier.Interval = AGCSA.E_INTERVAL.GRE_MONTH;
			oView.TimeLine.TierArea.UpperTier.Factor = 1;
			oView.TimeLine.TierArea.UpperTier.Height = 17;
			oView.TimeLine.TierArea.MiddleTier.Visible = false;
			oView.TimeLine.TierArea.LowerTier.Interval = AGCSA.E_INTERVAL.GRE_DAY;
			oView.TimeLine.TierArea.LowerTier.Factor = 1;
			oView.TimeLine.TierArea.LowerTier.Height = 17;
			oView.TimeLine.TickMarkArea.Visible = false;
			oView.TimeLine.TimeLineScrollBar.StartDate = AGCSA.DateTime.Now;
			oView.TimeLine.TimeLineScrollBar.Interval = AGCSA.E_INTERVAL.GRE_HOUR;
			oView.TimeLine.TimeLineScrollBar.Factor = 1;
			oView.TimeLine.TimeLineScrollBar.SmallChange = 48;
			oView.TimeLine.TimeLineScrollBar.LargeChange = 60 * 2 * 24;
			oView.TimeLine.TimeLineScrollBar.Max = 60 * 10 * 40;
			oView.TimeLine.TimeLineScrollBar.Value = 0;
			oView.TimeLine.TimeLineScrollBar.Enabled = true;
			oView.TimeLine.TimeLineScrollBar.Visible = true;
			oView.ClientArea.DetectConflicts = false;

			// Starts on the finest view, number 5. The zoom handlers and cmdOpen_Click call
			// RefreshViewState to put back the view the user had chosen.
			ActiveGanttCSACtl1.CurrentView = "5";

			ActiveGanttCSACtl1.VerticalScrollBar.LargeChange = 26;
		}
		/// <summary>
		/// Gives every view the same scroll start, so switching zoom level does not jump to a
		/// different date. Views are addressed by position strings from "1" to Count.
		/// </summary>
		void AGSetStartDate(AGCSA.DateTime dtStart)
		{
			int i = 0;
			for (i = 1; i <= ActiveGanttCSACtl1.Views.Count; i++)
			{
				ActiveGanttCSACtl1.Views.Item(i.ToString()).TimeLine.TimeLineScrollBar.StartDate = dtStart;
			}

		}
		/// <summary>
		/// Runs in three passes, and the order matters. The first pass adds rows and tasks and sets
		/// outline depths; UpdateTree can only work out parent and child rows once all depths are
		/// known. The second pass needs those links to choose styles and add predecessor links. The
		/// third pass adds resource names after the milestone labels are set.
		/// </summary>
		void MP11_To_AG()
		{

			AGCSA.clsTask oTask;
			AGCSA.clsRow oRow;
			MSP2003.Task oMPTask;
			// The earliest-start search begins at the current time, so if every task starts later,
			// the timeline starts three days before now.
			AGCSA.DateTime dtStart = AGCSA.DateTime.Now;
			int lIndex = 0;
			int lIndex2 = 0;

			for (lIndex = 1; lIndex <= oMP11.oTasks.Count; lIndex++)
			{
				oMPTask = oMP11.oTasks.Item(lIndex.ToString());
				// Keys take a "K" prefix, which keeps them apart from the plain numeric position
				// strings that Item also receives, as in the second pass.
				oRow = ActiveGanttCSACtl1.Rows.Add("K" + oMPTask.lUID);

				oRow.Cells.Item("1").Text = oMPTask.lUID.ToString();
				oRow.Cells.Item("1").StyleIndex = "CellStyleKeyColumn";
				oRow.Height = 20;
				oTask = ActiveGanttCSACtl1.Tasks.Add("","K" + oMPTask.lUID.ToString(),Globals.FromDate(oMPTask.dtStart),Globals.FromDate(oMPTask.dtFinish),"","","");
				oTask.Key = "K" + oMPTask.lUID.ToString();
				oTask.AllowedMovement = AGCSA.E_MOVEMENTTYPE.MOVEMENTTYPE_LEFTRIGHT;
				if (Globals.FromDate(oMPTask.dtStart) < dtStart)
				{
					dtStart = Globals.FromDate(oMPTask.dtStart);
				}
				// A task whose start equals its end is labelled with its date in M/d form. Such
				// tasks are skipped when resource names are added below.
				if (oTask.StartDate == oTask.EndDate)
				{
					oTask.Text = oTask.StartDate.ToString("M/d");
				}


				oRow.Node.Depth = oMPTask.lOutlineLevel;
				oRow.Node.Text = oMPTask.sName;
			}


			//'Update the treeview/
			ActiveGanttCSACtl1.Rows.UpdateTree();


			for (lIndex = 1; lIndex <= oMP11.oTasks.Count; lIndex++)
			{
				oMPTask = oMP11.oTasks.Item(lIndex.ToString());
				// Rows and tasks are looked up by position. This matches the MP11 task order
				// because the first pass added them in that order into an empty control.
				oRow = ActiveGanttCSACtl1.Rows.Item(lIndex.ToString());
				oTask = ActiveGanttCSACtl1.Tasks.Item(lIndex.ToString());

				// Any row with child rows under it in the tree is drawn as a summary bar. All
				// other rows use the plain task style.
				if (oRow.Node.Children() > 0)
				{
					oTask.StyleIndex = "SummaryStyle";
				}
				else
				{
					oTask.StyleIndex = "TaskStyle";
				}
				for (lIndex2 = 1; lIndex2 <= oMPTask.oPredecessorLink_C.Count; lIndex2++)
				{
					MSP2003.TaskPredecessorLink oPredLink = oMPTask.oPredecessorLink_C.Item(lIndex2.ToString());
					// The link connects the current task's key and the predecessor's key, both
					// with the "K" prefix. Its type comes from GetAGPredecessorType.
					ActiveGanttCSACtl1.Predecessors.Add("K" + oMPTask.lUID,"K" + oPredLink.lPredecessorUID,GetAGPredecessorType(oPredLink.yType),"","TaskStyle");
				}
			}

			//.. 'Add resource names to the end of the tasks
			for (lIndex = 1; lIndex <= oMP11.oAssignments.Count; lIndex++)
			{
				MSP2003.Assignment oAssignment = oMP11.oAssignments.Item(lIndex.ToString());
				// The assignment's task UID is turned into the same "K" key used in the first
				// pass.
				oTask = ActiveGanttCSACtl1.Tasks.Item("K" + oAssignment.lTaskUID);
				if (oTask.StartDate != oTask.EndDate)
				{
					// Resource UIDs of zero or below add no name.
					if (oAssignment.lResourceUID > 0)
					{
						// The first name becomes the whole text, and later names are appended
						// after a comma. For example, two assignments to resources named A and B
						// give "A, B".
						if (oTask.Text.Length == 0)
						{
							oTask.Text = oMP11.oResources.Item("K" + oAssignment.lResourceUID).sName;
						}
						else
						{
							oTask.Text = oTask.Text + ", " + oMP11.oResources.Item("K" + oAssignment.lResourceUID).sName;
						}
					}
				}
			}
			// Moves the start three days before the earliest task so the first bar is not at the
			// left edge, then applies it to all five views.
			dtStart = ActiveGanttCSACtl1.MathLib.DateTimeAdd(AGCSA.E_INTERVAL.GRE_DAY,-3,dtStart);
			AGSetStartDate(dtStart);
		}
		/// <summary>
		/// Maps the four MP11 link types one-to-one onto the control's types. Any other value falls
		/// back to TYPE_FS.
		/// </summary>
		AGCSA.E_CONSTRAINTTYPE GetAGPredecessorType(MSP2003.E_TYPE_3 MPPredecessorType)
		{
			switch (MPPredecessorType)
			{
				case MSP2003.E_TYPE_3.TYPE_FS:
					return AGCSA.E_CONSTRAINTTYPE.TYPE_FS;
				case MSP2003.E_TYPE_3.TYPE_SS:
					return AGCSA.E_CONSTRAINTTYPE.TYPE_SS;
				case MSP2003.E_TYPE_3.TYPE_FF:
					return AGCSA.E_CONSTRAINTTYPE.TYPE_FF;
				case MSP2003.E_TYPE_3.TYPE_SF:
					return AGCSA.E_CONSTRAINTTYPE.TYPE_SF;
				default:
					return AGCSA.E_CONSTRAINTTYPE.TYPE_FS;
			}
		}

		protected void cmdOpen_Click(object sender, ImageClickEventArgs e)
		{
			// An empty folder leaves nothing to open.
			if (cboFile.SelectedItem == null)
			{
				return;
			}
			// Remembering the file name in the label lets Page_Load on later postbacks reload the
			// same file.
			lblFileName.Text = cboFile.SelectedItem.Text;

			oMP11.ReadXML(Server.MapPath("~/MSP2003/" + lblFileName.Text));
			// A non-empty grid means Page_Load has already loaded an earlier file on this request.
			// It is cleared so the new file's rows and tasks start in an empty control.
			if (ActiveGanttCSACtl1.Rows.Count > 0)
			{
				ActiveGanttCSACtl1.Clear();
				InitializeAG();
				// InitializeAG set view "5"; put back the view the user had.
				RefreshViewState();
			}

			MP11_To_AG();
		}
		protected void cmdBack_Click(object sender, ImageClickEventArgs e)
		{
			Response.Redirect(Globals.sLW() + "Default.aspx");
		}
		/// <summary>
		/// RefreshViewState runs first because Page_Load's InitializeAG reset the view to 5.
		/// Without it, every click would step from 5. The index stops at Views.Count; for example,
		/// view 3 becomes 4, and at 5 nothing changes.
		/// </summary>
		protected void cmdZoomIn_Click(object sender, ImageClickEventArgs e)
		{
			RefreshViewState();

			if(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView)< ActiveGanttCSACtl1.Views.Count)
			{
				ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView)+1);
			}
		}
		protected void cmdZoomOut_Click(object sender, ImageClickEventArgs e)
		{
			RefreshViewState();

			// View 1, the coarsest, is the lower limit.
			if (Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) > 1)
			{
				ActiveGanttCSACtl1.CurrentView = Convert.ToString(Convert.ToInt32(ActiveGanttCSACtl1.CurrentView) - 1);
			}
		}
		/// <summary>
		/// On a postback this runs before Page_Load. It reads slot 0 of the array built by
		/// SaveViewState, for example "3", and stores it as 3 in mp_lCurrentView for
		/// RefreshViewState to use later.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{

				object[] oState = (object[])savedState;
				mp_lCurrentView = Convert.ToInt32(oState[0]);
			}
		}
		/// <summary>
		/// Runs after the event handlers, so it captures the view as changed by a zoom click. Only
		/// slot 0 of the two-element array is filled.
		/// </summary>
		protected override object SaveViewState()
		{
			object[] state = new object[2];

			state[0] = ActiveGanttCSACtl1.CurrentView;

			return state;
		}
		/// <summary>
		/// Writes the saved view number back into the control unless mp_bViewStateRefreshed is set.
		/// </summary>
		private void RefreshViewState()
		{
			if (!mp_bViewStateRefreshed)
			{
				ActiveGanttCSACtl1.CurrentView = mp_lCurrentView.ToString();
			}
		}
		/// <summary>
		/// Does the same view restore when the control raises its ViewStateRefreshed event.
		/// </summary>
		protected void ActiveGanttCSACtl1_ViewStateRefreshed(object sender, EventArgs e)
		{
			RefreshViewState();
		}
	}
}
