// AGCSA: a plain stand-in for the AGCSA chart control, a Gantt chart server control that draws
// its chart. It keeps the rows, tasks, links, percentages and views the pages give it, raises
// its events as the pages expect, and renders in place of the drawing a plain HTML table: the
// current view and its start, the timeline tiers with the texts CustomTierDraw gives them, the
// columns, and each row with its tasks, visible percentages and the links that end on it.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AGCSA
{
	public class ActiveGanttCSACtl : WebControl
	{
		/// <summary>How many units of the current view the timeline shows.</summary>
		const int mp_lTimeLineUnits = 720;
		const string mp_sDateFormat = "yyyy-MM-dd HH:mm";

		public clsStyles Styles;
		public clsColumns Columns;
		public clsRows Rows;
		public clsTasks Tasks;
		public clsPredecessors Predecessors;
		public clsPercentages Percentages;
		public clsViews Views;
		/// <summary>The key of the view drawn.</summary>
		public string CurrentView = "";
		/// <summary>The 1-based column that shows the tree nodes.</summary>
		public int TreeviewColumnIndex;
		public new clsStyle Style = new clsStyle();
		public string StyleIndex, ControlTag;
		public clsTreeview Treeview = new clsTreeview();
		public clsSplitter Splitter = new clsSplitter();
		public clsScrollBarSeparator ScrollBarSeparator = new clsScrollBarSeparator();
		public clsScrollBarArea VerticalScrollBar = new clsScrollBarArea(), HorizontalScrollBar = new clsScrollBarArea();
		public clsMathLib MathLib = new clsMathLib();

		public event EventHandler<CustomTierDrawEventArgs> CustomTierDraw;
		/// <summary>Raised in the control's Load on a postback: after the page's Load, before the
		/// click handlers.</summary>
		public event EventHandler ViewStateRefreshed;

		public ActiveGanttCSACtl()
		{
			Clear();
		}

		/// <summary>Empties rows, tasks, links, percentages, styles, columns and views.</summary>
		public void Clear()
		{
			Styles = new clsStyles();
			Columns = new clsColumns();
			Rows = new clsRows(this);
			Tasks = new clsTasks(this);
			Predecessors = new clsPredecessors();
			Percentages = new clsPercentages();
			Views = new clsViews();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Page.IsPostBack && ViewStateRefreshed != null)
			{
				ViewStateRefreshed(this, EventArgs.Empty);
			}
		}

		protected override void Render(HtmlTextWriter oWriter)
		{
			clsView oView = Views.Item(CurrentView);
			DateTime dtStart = oView.TimeLine.TimeLineScrollBar.StartDate;
			DateTime dtEnd = MathLib.DateTimeAdd(oView.Interval, oView.Factor * mp_lTimeLineUnits, dtStart);
			oWriter.Write("<div id='" + ClientID + "' class='AGCSA'><p>View " + CurrentView + ", from " + dtStart.ToString(mp_sDateFormat) + "</p>");
			oWriter.Write("<table border='1' class='TimeLine'>");
			mp_RenderTier(oWriter, "upper", E_TIERPOSITION.SP_UPPER, oView.TimeLine.TierArea.UpperTier, dtStart, dtEnd);
			if (oView.TimeLine.TierArea.MiddleTier.Visible)
			{
				mp_RenderTier(oWriter, "middle", E_TIERPOSITION.SP_MIDDLE, oView.TimeLine.TierArea.MiddleTier, dtStart, dtEnd);
			}
			mp_RenderTier(oWriter, "lower", E_TIERPOSITION.SP_LOWER, oView.TimeLine.TierArea.LowerTier, dtStart, dtEnd);
			oWriter.Write("</table><table border='1' class='Grid'><tr>");
			foreach (clsColumn oColumn in Columns.mp_oItems)
			{
				oWriter.Write("<th>" + HttpUtility.HtmlEncode(oColumn.Text) + "</th>");
			}
			oWriter.Write("<th>Chart</th></tr>");
			foreach (clsRow oRow in Rows.mp_oItems)
			{
				oWriter.Write("<tr>");
				for (int i = 1; i <= oRow.Cells.Count; i++)
				{
					if (i == TreeviewColumnIndex)
					{
						oWriter.Write("<td class='node' style='padding-left:" + (oRow.Node.Depth * 16) + "px'>" + HttpUtility.HtmlEncode(oRow.Node.Text) + "</td>");
					}
					else
					{
						oWriter.Write("<td>" + HttpUtility.HtmlEncode(oRow.Cells.Item(i.ToString()).Text) + "</td>");
					}
				}
				oWriter.Write("<td>");
				foreach (clsTask oTask in Tasks.mp_oItems.FindAll(o => o.Row == oRow && o.Visible))
				{
					oWriter.Write("<div class='task'>" + oTask.StyleIndex + ": " + HttpUtility.HtmlEncode(oTask.Text) + " (" + oTask.StartDate.ToString(mp_sDateFormat) + " to " + oTask.EndDate.ToString(mp_sDateFormat) + ")</div>");
					foreach (clsPercentage oPercentage in Percentages.mp_oItems.FindAll(o => o.TaskKey == oTask.Key && o.Visible))
					{
						oWriter.Write("<div class='percentage'>" + oPercentage.StyleIndex + " " + oPercentage.Percent + "%</div>");
					}
					foreach (clsPredecessor oPredecessor in Predecessors.mp_oItems.FindAll(o => o.SuccessorKey == oTask.Key))
					{
						oWriter.Write("<div class='link'>after " + oPredecessor.PredecessorKey + " " + mp_sConstraintTypes[(int)oPredecessor.Type]);
						if (oPredecessor.LagFactor != 0)
						{
							oWriter.Write(" lag " + oPredecessor.LagFactor + " " + mp_sIntervals[(int)oPredecessor.LagInterval]);
						}
						oWriter.Write("</div>");
					}
				}
				oWriter.Write("</td></tr>");
			}
			oWriter.Write("</table></div>");
		}

		static readonly string[] mp_sConstraintTypes = { "FS", "SS", "FF", "SF" };
		static readonly string[] mp_sIntervals = { "Hour", "Day", "Month", "Quarter" };

		/// <summary>A row of cells, each Factor units of the tier's Interval from the last,
		/// starting at the view's start; CustomTierDraw gives each its text.</summary>
		void mp_RenderTier(HtmlTextWriter oWriter, string sClass, E_TIERPOSITION yPosition, clsTier oTier, DateTime dtStart, DateTime dtEnd)
		{
			oWriter.Write("<tr class='" + sClass + "'>");
			for (DateTime dtCell = dtStart; dtCell < dtEnd;)
			{
				CustomTierDrawEventArgs e = new CustomTierDrawEventArgs();
				e.TierPosition = yPosition;
				e.StartDate = dtCell;
				e.EndDate = dtCell = MathLib.DateTimeAdd(oTier.Interval, oTier.Factor, dtCell);
				if (CustomTierDraw != null)
				{
					CustomTierDraw(this, e);
				}
				oWriter.Write("<td>" + HttpUtility.HtmlEncode(e.Text) + "</td>");
			}
			oWriter.Write("</tr>");
		}
	}

	public class CustomTierDrawEventArgs : EventArgs
	{
		public E_TIERPOSITION TierPosition;
		public DateTime StartDate, EndDate;
		public string Text = "", StyleIndex;
	}

	public class clsMathLib
	{
		/// <summary>The date lFactor units of yInterval after dtDate (before it, when negative).</summary>
		public DateTime DateTimeAdd(E_INTERVAL yInterval, int lFactor, DateTime dtDate)
		{
			System.DateTime dtResult = dtDate.DateTimePart;
			switch (yInterval)
			{
				case E_INTERVAL.Hour:
					dtResult = dtResult.AddHours(lFactor);
					break;
				case E_INTERVAL.Day:
					dtResult = dtResult.AddDays(lFactor);
					break;
				case E_INTERVAL.Month:
					dtResult = dtResult.AddMonths(lFactor);
					break;
				case E_INTERVAL.Quarter:
					dtResult = dtResult.AddMonths(3 * lFactor);
					break;
			}
			return new DateTime { DateTimePart = dtResult };
		}
	}

	/// <summary>The control's date: a System.DateTime, compared by value. A new one has 0 ticks.</summary>
	public class DateTime
	{
		public System.DateTime DateTimePart;

		public static DateTime Now
		{
			get { return new DateTime { DateTimePart = System.DateTime.Now }; }
		}
		public int Year()
		{
			return DateTimePart.Year;
		}
		public int Quarter()
		{
			return (DateTimePart.Month + 2) / 3;
		}
		public string ToString(string sFormat)
		{
			return DateTimePart.ToString(sFormat);
		}
		public static bool operator ==(DateTime dtLeft, DateTime dtRight)
		{
			return dtLeft.DateTimePart == dtRight.DateTimePart;
		}
		public static bool operator !=(DateTime dtLeft, DateTime dtRight)
		{
			return dtLeft.DateTimePart != dtRight.DateTimePart;
		}
		public static bool operator <(DateTime dtLeft, DateTime dtRight)
		{
			return dtLeft.DateTimePart < dtRight.DateTimePart;
		}
		public static bool operator >(DateTime dtLeft, DateTime dtRight)
		{
			return dtLeft.DateTimePart > dtRight.DateTimePart;
		}
		public override bool Equals(object oOther)
		{
			return oOther is DateTime && this == (DateTime)oOther;
		}
		public override int GetHashCode()
		{
			return DateTimePart.GetHashCode();
		}
	}
}
