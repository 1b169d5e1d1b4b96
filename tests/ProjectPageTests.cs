/*
 * Tests that drive the two Microsoft Project pages through the shared Site fixture: a GET, then
 * postbacks made with Click, which takes a button name and sometimes a chosen file. Each Click
 * posts back from the HTML it is given, so the steps of a test chain through the page's posted
 * state. The assertions read what the stub chart control renders: the rows split on '|', the tier
 * cells, and the view number with its start date.
 */
using System.Linq;
using Xunit;

namespace RALRENO.Tests
{
	/// <summary>MSProject11.aspx (Microsoft Project 2003 files) and MSProject14.aspx (2010 files):
	/// two pages with their own code and reader, held to the same rules.</summary>
	[Collection("Site")]
	public class ProjectPageTests
	{
		readonly Site mp_oSite;

		public ProjectPageTests(Site oSite)
		{
			mp_oSite = oSite;
		}

		/// <summary>
		/// Starts from a fresh GET, so every file opened this way begins in the page's first view,
		/// 5.
		/// </summary>
		string Open(string sPage, string sFile)
		{
			return mp_oSite.Click(sPage, mp_oSite.Get(sPage), "cmdOpen", sFile);
		}

		[Theory]
		[InlineData("MSProject11.aspx", "2003")]
		[InlineData("MSProject14.aspx", "2010")]
		public void ListsTheFolderAndOpenDrawsTheChosenFile(string sPage, string sVersion)
		{
			string sHtml = mp_oSite.Get(sPage);
			Assert.Contains("<option value=\"OfficeMove" + sVersion + ".xml\">", sHtml);
			Assert.Contains("<option value=\"Launch" + sVersion + ".xml\">", sHtml);
			// Splitting on "<option" gives one more piece than there are options, so 3 pieces mean
			// exactly the two files above.
			Assert.Equal(2, sHtml.Split(new[] { "<option" }, 0).Length - 1);
			Assert.Empty(Site.Rows(sHtml));

			sHtml = mp_oSite.Click(sPage, sHtml, "cmdOpen", "OfficeMove" + sVersion + ".xml");
			Assert.Contains(">OfficeMove" + sVersion + ".xml</span>", sHtml);
			Assert.Equal(new[] { "Office move", "Plan the move", "Pack", "Keys handed over", "Unpack" }, Site.Rows(sHtml).Select(o => o.Split('|')[2]));
		}

		[Theory]
		[InlineData("MSProject11.aspx", "OfficeMove2003.xml")]
		[InlineData("MSProject14.aspx", "OfficeMove2010.xml")]
		public void OpenFollowsTheChartRules(string sPage, string sFile)
		{
			string sHtml = Open(sPage, sFile);
			string[] sRows = Site.Rows(sHtml);
			// UID, indent by outline level, name; summary style only on a row with children; the
			// milestone keeps its date and gets no resource; resources joined, -65535 skipped.
			Assert.Equal(5, sRows.Length);
			// The second field is the node's indent, Depth * 16 px, so 16 is depth 1 and 32 is
			// depth 2.
			Assert.StartsWith("1|16|Office move|<td><div class='task'>SummaryStyle:  (2024-03-04 08:00 to 2024-03-13 08:00)</div></td>", sRows[0]);
			Assert.StartsWith("2|32|Plan the move|<td><div class='task'>TaskStyle: Alice, Bob (", sRows[1]);
			Assert.Contains("TaskStyle: Carol (", sRows[2]);
			// The milestone's start and end are the same instant, 2024-03-13 08:00.
			Assert.StartsWith("4|32|Keys handed over|<td><div class='task'>TaskStyle: 3/13 (2024-03-13 08:00 to 2024-03-13 08:00)", sRows[3]);
			Assert.StartsWith("5|16|Unpack|<td><div class='task'>TaskStyle:  (", sRows[4]);
			// A link per PredecessorLink, with its type.
			Assert.Contains("<div class='link'>after K2 FS</div>", sRows[2]);
			// Task keys are "K" + UID, so "after K3" names the task with UID 3.
			Assert.Contains("<div class='link'>after K3 FS</div>", sRows[3]);
			Assert.Contains("<div class='link'>after K3 SS</div>", sRows[4]);
			Assert.DoesNotContain("class='link'", sRows[0] + sRows[1]);
			// The timeline starts 3 days before the earliest start.
			Assert.Equal("5, from 2024-03-01 08:00", Site.View(sHtml));
		}

		[Theory]
		[InlineData("MSProject11.aspx", "2003")]
		[InlineData("MSProject14.aspx", "2010")]
		public void OpeningAnotherFileReplacesTheFirst(string sPage, string sVersion)
		{
			string sHtml = Open(sPage, "OfficeMove" + sVersion + ".xml");
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomOut");
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdOpen", "Launch" + sVersion + ".xml");
			string[] sRows = Site.Rows(sHtml);
			Assert.Equal(new[] { "Write the copy", "Go live" }, sRows.Select(o => o.Split('|')[2]));
			Assert.Contains("TaskStyle: Dave (", sRows[0]);
			Assert.Contains("<div class='link'>after K1 FS</div>", sRows[1]);
			Assert.Equal(2, sHtml.Split(new[] { "class='task'" }, 0).Length - 1);
			// The view is kept, and later postbacks draw the file last opened.
			Assert.Equal("4, from 2024-03-29 08:00", Site.View(sHtml));
			// 2024-03-29 is three days before Launch's earliest start, 2024-04-01 08:00. This zoom
			// opens no file, so its rows show that the file opened last is kept across postbacks.
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomOut");
			Assert.Equal(new[] { "Write the copy", "Go live" }, Site.Rows(sHtml).Select(o => o.Split('|')[2]));
		}

		[Theory]
		[InlineData("MSProject11.aspx", "OfficeMove2003.xml")]
		[InlineData("MSProject14.aspx", "OfficeMove2010.xml")]
		public void ZoomStepsThroughFiveViewsAndKeepsTheView(string sPage, string sFile)
		{
			string sHtml = mp_oSite.Get(sPage);
			Assert.StartsWith("5,", Site.View(sHtml));
			// View 5 is the upper bound, so zooming in there leaves the view unchanged.
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomIn");
			Assert.StartsWith("5,", Site.View(sHtml));
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomOut");
			Assert.StartsWith("4,", Site.View(sHtml));
			// Open keeps the view, and so does every later postback.
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdOpen", sFile);
			Assert.Equal("4, from 2024-03-01 08:00", Site.View(sHtml));
			Assert.Equal(new[] { "2024 Q1" }, Site.Tier(sHtml, "upper"));
			// Cells start on 1 March, 1 April and 1 May, and the loop runs while a cell start is
			// before the end. A May cell with no June cell means view 4 ends after 1 May and no
			// later than 1 June.
			Assert.Equal(new[] { "Mar", "Apr", "May" }, Site.Tier(sHtml, "lower"));
			for (int lView = 3; lView >= 1; lView--)
			{
				sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomOut");
				Assert.StartsWith(lView + ",", Site.View(sHtml));
			}
			// View 1 is the lower bound, so zooming out stays at 1.
			sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomOut");
			Assert.StartsWith("1,", Site.View(sHtml));
			for (int lView = 2; lView <= 5; lView++)
			{
				sHtml = mp_oSite.Click(sPage, sHtml, "cmdZoomIn");
				Assert.StartsWith(lView + ",", Site.View(sHtml));
			}
			// View 5: the month over the weekday; 2024-03-01 was a Friday.
			Assert.Equal(new[] { "March, 2024" }, Site.Tier(sHtml, "upper"));
			// The lower tier has more cells than these, so only the first three are compared.
			Assert.Equal(new[] { "Fri", "Sat", "Sun" }, Site.Tier(sHtml, "lower").Take(3));
			// The control writes the middle tier row only when that tier is visible, and view 5
			// hides it.
			Assert.Empty(Site.Tier(sHtml, "middle"));
		}
	}
}
