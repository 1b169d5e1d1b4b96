/*
 * Writes HTML fragments straight into the page response: a rounded-corner box made from a 2 px
 * image border around a content cell, and a horizontal toolbar of buttons with spacer cells
 * between them. Box calls must run start then end, because the end reads the width that the start
 * stored in a field. Toolbar calls run ToolBarStart, then TDS, the button content and TDE for each
 * button, then ToolBarEnd, and each call leaves tags open for the next.
 */
namespace RALRENO
{
    public class GlobalPageClass : System.Web.UI.Page
    {
        /// <summary>
        /// Set only by RoundedCornerTableStart; if RoundedCornerTableEnd runs first, it is zero and
        /// the bottom strip width becomes -4.
        /// </summary>
        int  mp_lRCTableWidth;

        public void SetRoundedCornerTableStart(int lWidth)
        {
            Response.Write(RoundedCornerTableStart(lWidth));
        }
        public void SetRoundedCornerTableEnd()
        {
            Response.Write(RoundedCornerTableEnd());
        }
        public string RoundedCornerTableStart(int lWidth)
        {
            mp_lRCTableWidth = lWidth;
            string sHTML = "";
            sHTML += "<table width='" + lWidth + "' border='0' cellpadding='0' cellspacing='0'>";
            sHTML += "<tr>";
            // Each corner image is 2 px wide, so the center strip gets lWidth minus 4; for
            // example, lWidth 300 gives a 296 px strip.
            sHTML += "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_left_top.jpg' width='2' height='2'></td>" +
                     "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_center_top.jpg' width='" + (lWidth - 4) + "' height='2'></td>" +
                     "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_right_top.jpg' width='2' height='2'></td>";
            sHTML += "</tr>";
            sHTML += "</table>";

            sHTML += "<table width='" + lWidth + "' cellpadding='0' cellspacing='0'>"; // BACKGROUND
            sHTML += "<tr>";
            // The cell and div stay open so the caller's content lands inside the box until
            // RoundedCornerTableEnd closes them.
            sHTML += "<td class='RoundedTableCenter'><div class='RoundedTableText'>";

            return sHTML;
        }
        public string RoundedCornerTableEnd()
        {

            string sHTML = "";
            // Closes the div, cell, row and table that RoundedCornerTableStart left open.
            sHTML += "</div></td>";
            sHTML += "</tr>";
            sHTML += "</table>";

            // BOTTOM

            sHTML += "<table width='" + mp_lRCTableWidth + "' border='0' cellpadding='0' cellspacing='0'>";
            sHTML += "<tr>";
            sHTML += "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_left_bot.jpg' width='2' height='2'></td>" +
                     "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_center_bot.jpg' width='" + (mp_lRCTableWidth - 4) + "' height='2'></td>" +
                     "<td><img src='" + Globals.sLW() + "images/2011RoundedCorner_right_bot.jpg' width='2' height='2'></td>";
            sHTML += "</tr>";
            sHTML += "<tr>";
            // This empty 7 px row adds space below the box.
            sHTML += "<td height='7'></td>";
            sHTML += "</tr>";
            sHTML += "</table>";

            return sHTML;

        }


        #region Toolbar

        public void ToolBarStart()
        {

            // open
            string sHTML = "";
            sHTML += "<table class='Toolbar' cellpadding='0' cellspacing='0'><tr>";
            sHTML += "<td>";
            // A 3 px spacer comes before the first button.
            sHTML += "<table class='Space' cellpadding='0' cellspacing='0'><tr><td width='3px'>&nbsp;</td></tr></table>";
            sHTML += "</td>";

            Response.Write(sHTML);
        }

        public void TDS() // Toolbar Button Start
        {
            string sHTML = "";

            sHTML += "<td>";
            sHTML += "<table class='ToolbarButton' cellpadding='0' cellspacing='0'><tr>";

            // Icon
            sHTML += "<td valign='center' align='center'>";

            // The icon cell is left open for the button content, and TDE closes it along with the
            // button table.
            Response.Write(sHTML);
        }

        public void TDE(bool bSpacer) // Toolbar Button End
        {
            string sHTML = "";
            string sWidth = "";
            // True puts a 15 px gap after the button, and false puts a 5 px gap.
            if (bSpacer)
            {
                sWidth = "15px";
            }
            else
            {
                sWidth = "5px";
            }

            // close
            sHTML += "</td></tr></table>";
            sHTML += "</td>";

            // spacer
            sHTML += "<td>";
            sHTML += "<table class='Space' cellpadding='0' cellspacing='0'><tr><td width='" + sWidth + "'>&nbsp;</td></tr></table>";
            sHTML += "</td>";
            Response.Write(sHTML);
        }

        public void ToolBarEnd()
        {
            string sHTML = "";
            // Closes the row and table opened by ToolBarStart, so each TDS should be matched by a
            // TDE before this.
            sHTML += "</tr></table>";
            Response.Write(sHTML);
        }
        #endregion
    }
}
