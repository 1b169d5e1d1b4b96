// AGCSA: a plain stand-in for the AGCSA chart control (see ActiveGanttCSACtl.cs). This file holds
// its enums, keyed collections, rows, tasks, links, percentages, styles and views. What the pages
// set on them and the stand-in does not use is kept as a plain field and not drawn.
using System.Collections.Generic;
using System.Drawing;

namespace AGCSA
{
	// Each page names the same things differently; names that plainly mean one thing share one
	// number. E_INTERVAL and E_CONSTRAINTTYPE are numbered as the WBS database stores them.
	public enum E_INTERVAL { GRE_HOUR = 0, Hour = 0, grcHour = 0, GRE_DAY = 1, Day = 1, GRE_MONTH = 2, Month = 2, grcMonth = 2, GRE_QUARTER = 3, Quarter = 3, grcQuarter = 3 }
	public enum E_CONSTRAINTTYPE { TYPE_FS = 0, FS = 0, TYPE_SS = 1, SS = 1, TYPE_FF = 2, FF = 2, TYPE_SF = 3, SF = 3 }
	public enum E_TIERPOSITION { SP_UPPER, Upper = SP_UPPER, common_UpperTier = SP_UPPER, SP_MIDDLE, SP_LOWER, Lower = SP_LOWER, common_LowerTier = SP_LOWER }
	public enum E_TIERTYPE { TIERTYPE_CUSTOM, Normal, common_AutomaticTier }
	public enum E_MOVEMENTTYPE { MOVEMENTTYPE_LEFTRIGHT, Percent, grcEMAll, grcEMNone }
	public enum E_PLACEMENT { GRE_PLACEMENT_FOLLOWING, Center, common_Below }
	public enum E_STYLEAPPEARANCE { GRE_RAISED, GRE_THREED, ThreeD = GRE_THREED, SkinStyle }
	public enum E_TEXTPLACEMENT { GRE_OUTSIDE_RIGHT, Right = GRE_OUTSIDE_RIGHT }
	public enum E_SPLITTERTYPE { Interpane, grcSPTSingleSplitter }
	public enum GRE_BACKGROUNDMODE { GRE_OPAQUE, Solid = GRE_OPAQUE, grcBMSolidFill = GRE_OPAQUE, Gradient, grcBMGradientFill = Gradient, Transparent, grcBMNone = Transparent }
	public enum GRE_BORDERSTYLE { GRE_SOLID, GRE_DOTTED, _3D, Custom, None, grcBSNone = None, grcBSFlat, grcBSShadow }
	public enum GRE_FIGURETYPE { GRE_DIAMOND, GRE_TRIANGLE_DOWN, FlagFilled, FlagRight, grcFTStar01, grcFTRightTriangle }
	public enum GRE_FILLMODE { GRE_GRADIENT_RAISED, Fill, grcFillSecondShape }
	public enum GRE_GRADIENTFILLMODE { Diagonal, grcGFMHorizontal, grcGFMVertical }
	public enum GRE_HORIZONTALALIGNMENT { GRE_ALIGN_LEFT, Left = GRE_ALIGN_LEFT, grcHACenter }
	public enum GRE_HATCHSTYLE { GRE_DOTTED_DIAMOND }

	public class clsItem
	{
		public string Key = "";
	}

	/// <summary>Item reads a number as the 1-based position ("1" to Count) and any other string as
	/// an item's Key, also a Key set after Add.</summary>
	public class clsCollection<T> where T : clsItem
	{
		internal List<T> mp_oItems = new List<T>();

		public int Count
		{
			get { return mp_oItems.Count; }
		}
		public T Item(string sIndex)
		{
			int lIndex;
			return int.TryParse(sIndex, out lIndex) ? mp_oItems[lIndex - 1] : mp_oItems.Find(o => o.Key == sIndex);
		}
		internal T mp_Add(T oItem, string sKey)
		{
			oItem.Key = sKey;
			mp_oItems.Add(oItem);
			return oItem;
		}
	}

	public class clsStyles : clsCollection<clsStyle>
	{
		public clsStyle Add(string sKey)
		{
			return mp_Add(new clsStyle(), sKey);
		}
	}

	public class clsColumns : clsCollection<clsColumn>
	{
		public clsColumn Add(string sText, string sKey, int lWidth, string sStyleIndex)
		{
			clsColumn oColumn = new clsColumn();
			oColumn.Text = sText;
			oColumn.Width = lWidth;
			oColumn.StyleIndex = sStyleIndex;
			return mp_Add(oColumn, sKey);
		}
	}

	public class clsRows : clsCollection<clsRow>
	{
		ActiveGanttCSACtl mp_oControl;

		internal clsRows(ActiveGanttCSACtl oControl)
		{
			mp_oControl = oControl;
		}
		public clsRow Add(string sKey)
		{
			return Add(sKey, "");
		}
		/// <summary>A row with one cell per column; sText is its node's text.</summary>
		public clsRow Add(string sKey, string sText)
		{
			clsRow oRow = new clsRow();
			for (int i = 0; i < mp_oControl.Columns.Count; i++)
			{
				oRow.Cells.mp_Add(new clsCell(), "");
			}
			oRow.Node.Text = sText;
			return mp_Add(oRow, sKey);
		}
		/// <summary>A row's children are the following rows one Depth deeper, up to the next row
		/// of its own depth or less.</summary>
		public void UpdateTree()
		{
			for (int i = 0; i < mp_oItems.Count; i++)
			{
				clsNode oNode = mp_oItems[i].Node;
				oNode.mp_lChildren = 0;
				for (int j = i + 1; j < mp_oItems.Count && mp_oItems[j].Node.Depth > oNode.Depth; j++)
				{
					if (mp_oItems[j].Node.Depth == oNode.Depth + 1)
					{
						oNode.mp_lChildren++;
					}
				}
			}
		}
	}

	public class clsTasks : clsCollection<clsTask>
	{
		ActiveGanttCSACtl mp_oControl;

		internal clsTasks(ActiveGanttCSACtl oControl)
		{
			mp_oControl = oControl;
		}
		/// <summary>The task sits on the row whose key is sRowKey.</summary>
		public clsTask Add(string sText, string sRowKey, DateTime dtStartDate, DateTime dtEndDate, string sKey, string sStyleIndex, string sLayerIndex)
		{
			clsTask oTask = new clsTask();
			oTask.Text = sText;
			oTask.Row = mp_oControl.Rows.Item(sRowKey);
			oTask.StartDate = dtStartDate;
			oTask.EndDate = dtEndDate;
			oTask.StyleIndex = sStyleIndex;
			return mp_Add(oTask, sKey);
		}
	}

	public class clsPredecessors : clsCollection<clsPredecessor>
	{
		public clsPredecessor Add(string sSuccessorKey, string sPredecessorKey, E_CONSTRAINTTYPE yType, string sKey, string sStyleIndex)
		{
			clsPredecessor oPredecessor = new clsPredecessor();
			oPredecessor.SuccessorKey = sSuccessorKey;
			oPredecessor.PredecessorKey = sPredecessorKey;
			oPredecessor.Type = yType;
			oPredecessor.StyleIndex = sStyleIndex;
			return mp_Add(oPredecessor, sKey);
		}
	}

	public class clsPercentages : clsCollection<clsPercentage>
	{
		public clsPercentage Add(string sTaskKey, string sStyleIndex, float fPercent, string sKey)
		{
			clsPercentage oPercentage = new clsPercentage();
			oPercentage.TaskKey = sTaskKey;
			oPercentage.StyleIndex = sStyleIndex;
			oPercentage.Percent = fPercent;
			return mp_Add(oPercentage, sKey);
		}
	}

	public class clsViews : clsCollection<clsView>
	{
		public clsView Add(E_INTERVAL yInterval, int lFactor, E_TIERTYPE yUpperTierType, E_TIERTYPE yMiddleTierType, E_TIERTYPE yLowerTierType, string sKey)
		{
			clsView oView = new clsView();
			oView.Interval = yInterval;
			oView.Factor = lFactor;
			return mp_Add(oView, sKey);
		}
	}

	public class clsColumn : clsItem
	{
		public string Text, StyleIndex;
		public int Width;
	}

	public class clsCell : clsItem
	{
		public string Text = "", StyleIndex;
	}

	public class clsRow : clsItem
	{
		public clsCollection<clsCell> Cells = new clsCollection<clsCell>();
		public clsNode Node = new clsNode();
		public int Height;
		public string ClientAreaStyleIndex;
		public bool Container;
	}

	public class clsNode
	{
		public int Depth;
		public string Text, StyleIndex;
		public Image Image, ExpandedImage;
		public bool ImageVisible, CheckBoxVisible;
		internal int mp_lChildren;

		/// <summary>The number of child rows, known once Rows.UpdateTree has run.</summary>
		public int Children()
		{
			return mp_lChildren;
		}
	}

	public class clsTask : clsItem
	{
		public string Text, StyleIndex, WarningStyleIndex;
		public DateTime StartDate, EndDate;
		public E_MOVEMENTTYPE AllowedMovement;
		public bool AllowStretchLeft, AllowStretchRight, Visible = true;
		public clsRow Row;
	}

	public class clsPredecessor : clsItem
	{
		public string SuccessorKey, PredecessorKey, StyleIndex, WarningStyleIndex, SelectedStyleIndex;
		public E_CONSTRAINTTYPE Type;
		public int LagFactor;
		public E_INTERVAL LagInterval;
	}

	public class clsPercentage : clsItem
	{
		public string TaskKey, StyleIndex;
		public float Percent;
		public bool Visible = true, AllowSize;
	}

	public class clsStyle : clsItem
	{
		public E_STYLEAPPEARANCE Appearance;
		public Color BackColor, BorderColor, StartGradientColor, EndGradientColor, HatchBackColor, HatchForeColor;
		public GRE_BORDERSTYLE BorderStyle;
		public int BorderWidth, TextXMargin, OffsetTop, OffsetBottom;
		public GRE_BACKGROUNDMODE BackgroundMode;
		public Font Font;
		public E_PLACEMENT Placement;
		public E_TEXTPLACEMENT TextPlacement;
		public GRE_HORIZONTALALIGNMENT TextAlignmentHorizontal;
		public bool TextVisible = true;
		public GRE_FILLMODE FillMode;
		public GRE_GRADIENTFILLMODE GradientFillMode;
		public GRE_HATCHSTYLE HatchStyle;
		public clsCustomBorderStyle CustomBorderStyle = new clsCustomBorderStyle();
		public clsSelectionRectangleStyle SelectionRectangleStyle = new clsSelectionRectangleStyle();
		public clsPredecessorStyle PredecessorStyle = new clsPredecessorStyle();
		public clsMilestoneStyle MilestoneStyle = new clsMilestoneStyle();
		public clsTaskStyle TaskStyle = new clsTaskStyle();
	}

	public class clsCustomBorderStyle
	{
		public bool Top, Left, Right, Bottom;
	}

	public class clsSelectionRectangleStyle
	{
		public int OffsetTop, OffsetLeft, OffsetRight, OffsetBottom;
		public bool Visible;
	}

	public class clsPredecessorStyle
	{
		public Color LineColor;
		public int XOffset, YOffset;
	}

	public class clsMilestoneStyle
	{
		public GRE_FIGURETYPE ShapeIndex;
		public Color FillColor, BorderColor;
	}

	public class clsTaskStyle
	{
		public GRE_FIGURETYPE StartShapeIndex, EndShapeIndex;
		public Color StartFillColor, StartBorderColor, EndFillColor, EndBorderColor;
	}

	/// <summary>A zoom level: Factor units of Interval per column.</summary>
	public class clsView : clsItem
	{
		public E_INTERVAL Interval;
		public int Factor;
		public clsTimeLine TimeLine = new clsTimeLine();
		public clsClientArea ClientArea = new clsClientArea();
	}

	public class clsTimeLine
	{
		public string StyleIndex;
		public clsTickMarkArea TickMarkArea = new clsTickMarkArea();
		public clsTierArea TierArea = new clsTierArea();
		public clsTimeLineScrollBar TimeLineScrollBar = new clsTimeLineScrollBar();
	}

	public class clsTickMarkArea
	{
		public bool Visible;
	}

	public class clsTierArea
	{
		public clsTier UpperTier = new clsTier(), MiddleTier = new clsTier(), LowerTier = new clsTier();
	}

	/// <summary>Each cell of a tier spans Factor units of Interval.</summary>
	public class clsTier
	{
		public E_INTERVAL Interval;
		public int Factor = 1, Height;
		public bool Visible = true;
	}

	/// <summary>StartDate is where the view's timeline begins.</summary>
	public class clsTimeLineScrollBar
	{
		public DateTime StartDate = DateTime.Now;
		public E_INTERVAL Interval;
		public int Factor, SmallChange, LargeChange, Max, Value;
		public bool Enabled, Visible;
		public clsScrollBar ScrollBar = new clsScrollBar();
	}

	public class clsScrollBar
	{
		public int TimerInterval;
		public string StyleIndex;
		public clsButtonStyles ArrowButtons = new clsButtonStyles(), ThumbButton = new clsButtonStyles();
	}

	public class clsButtonStyles
	{
		public string NormalStyleIndex, PressedStyleIndex, DisabledStyleIndex;
	}

	public class clsScrollBarArea
	{
		public int LargeChange;
		public clsScrollBar ScrollBar = new clsScrollBar();
	}

	public class clsScrollBarSeparator
	{
		public string StyleIndex;
	}

	public class clsClientArea
	{
		public bool DetectConflicts;
		public clsGrid Grid = new clsGrid();
	}

	public class clsGrid
	{
		public Color Color;
	}

	public class clsSplitter
	{
		public int Position, Width;
		public E_SPLITTERTYPE Type;
		Dictionary<int, Color> mp_oColors = new Dictionary<int, Color>();

		public void SetColor(int lIndex, Color oColor)
		{
			mp_oColors[lIndex] = oColor;
		}
	}

	public class clsTreeview
	{
		public bool Images, CheckBoxes, FullColumnSelect, TreeLines;
		public Color PlusMinusBorderColor, PlusMinusSignColor, CheckBoxBorderColor, TreeLineColor;
	}
}
