/*
 * Checks WBSProject.aspx through the shared Site fixture by fetching the page's HTML and reading
 * it back with Site.Rows, Site.View and Site.Tier. The zoom and percentage tests chain their
 * clicks: each Click takes the previous page's HTML, so view and hidden-bar state carry from one
 * step to the next and the order of steps matters.
 */
using System.Linq;
using Xunit;

namespace RALRENO.Tests
{
	/// <summary>WBSProject.aspx: the WBS from the database, with its percentage bars.</summary>
	[Collection("Site")]
	public class WBSProjectTests
	{
		const string mp_sPage = "WBSProject.aspx";
		readonly Site mp_oSite;

		/// <summary>
		/// xUnit supplies the fixture for the "Site" collection, so every test here shares one Site
		/// instance.
		/// </summary>
		public WBSProjectTests(Site oSite)
		{
			mp_oSite = oSite;
		}

		[Fact]
		public void ShowsTheDatabaseRows()
		{
			// Each row string holds three '|'-separated fields followed by the row's cell HTML.
			// sRows[0] is the top task.
			string[] sRows = Site.Rows(mp_oSite.Get(mp_sPage));
			Assert.Equal(12, sRows.Length);
			Assert.StartsWith("1|0|Warehouse renovation|<td>03/04/2024</td><td>05/31/2024</td>", sRows[0]);
			Assert.StartsWith("2|16|Design|<td>03/04/2024</td><td>03/29/2024</td>", sRows[1]);
			Assert.StartsWith("3|32|Survey the site|<td>03/04/2024</td><td>03/08/2024</td>", sRows[2]);
		}

		[Fact]
		public void FollowsTheChartRules()
		{
			string sHtml = mp_oSite.Get(mp_sPage);
			string[] sRows = Site.Rows(sHtml);
			// Top-level summaries red, second-level green, other tasks blue, each with its percentage.
			Assert.EndsWith("<td><div class='task'>RedSummary:  (2024-03-04 00:00 to 2024-05-31 00:00)</div><div class='percentage'>RedPercentages 40%</div></td>", sRows[0]);
			Assert.EndsWith("<td><div class='task'>GreenSummary:  (2024-03-04 00:00 to 2024-03-29 00:00)</div><div class='percentage'>GreenPercentages 80%</div></td>", sRows[1]);
			Assert.EndsWith("<td><div class='task'>NormalTask:  (2024-03-04 00:00 to 2024-03-08 00:00)</div><div class='percentage'>BluePercentages 100%</div></td>", sRows[2]);
			Assert.Contains("RedSummary", sRows[8]);
			Assert.Contains("GreenSummary", sRows[9]);
			// The task flagged as having no tasks is not drawn; the row without dates has no bar.
			Assert.Equal("7|32|Permits on file|<td>04/01/2024</td><td>04/05/2024</td><td></td>", sRows[6]);
			// A row with no dates has all three cells empty, not just the bar cell.
			Assert.Equal("12|32|Snag list|<td></td><td></td><td></td>", sRows[11]);
			// Links with their type and lag.
			Assert.Contains("<div class='link'>after T3 FS</div>", sRows[3]);
			Assert.Contains("<div class='link'>after T4 FS lag 3 Day</div>", sRows[5]);
			Assert.Contains("<div class='link'>after T6 SS</div>", sRows[7]);
			// The timeline starts one month before the earliest start, on view 2.
			Assert.Equal("2, from 2024-02-04 00:00", Site.View(sHtml));
		}

		[Fact]
		public void ZoomStepsThroughThreeViews()
		{
			string sHtml = mp_oSite.Get(mp_sPage);
			Assert.Equal(new[] { "2024 Q1", "2024 Q2" }, Site.Tier(sHtml, "upper").Take(2));
			Assert.Equal(new[] { "Feb", "Mar", "Apr" }, Site.Tier(sHtml, "lower").Take(3));
			// Each step is "button:expected view". Traced from view 2: in gives 3, in again stays
			// at 3, out gives 2, out gives 1, out stays at 1, the red button leaves the view at 1,
			// and in gives 2.
			foreach (string sStep in new[] { "cmdZoomIn:3", "cmdZoomIn:3", "cmdZoomOut:2", "cmdZoomOut:1", "cmdZoomOut:1", "cmdRedPercentages:1", "cmdZoomIn:2" })
			{
				sHtml = mp_oSite.Click(mp_sPage, sHtml, sStep.Split(':')[0]);
				Assert.StartsWith(sStep.Split(':')[1] + ",", Site.View(sHtml));
			}
		}

		[Fact]
		public void PercentageButtonsHideAndShowTheirColour()
		{
			string sHtml = mp_oSite.Get(mp_sPage);
			// The counts are blue, green and red bars. Hiding a colour zeroes only that count. The
			// zoom-out click leaves all three hidden, and clicking a colour again brings back its
			// full count.
			Assert.Equal(new[] { 5, 3, 2 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdBluePercentages");
			Assert.Equal(new[] { 0, 3, 2 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdGreenPercentages");
			Assert.Equal(new[] { 0, 0, 2 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdRedPercentages");
			Assert.Equal(new[] { 0, 0, 0 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdZoomOut");
			Assert.Equal(new[] { 0, 0, 0 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdGreenPercentages");
			Assert.Equal(new[] { 0, 3, 0 }, Counts(sHtml));
			sHtml = mp_oSite.Click(mp_sPage, sHtml, "cmdBluePercentages");
			Assert.Equal(new[] { 5, 3, 0 }, Counts(sHtml));
		}

		static int[] Counts(string sHtml)
		{
			// Splitting on the marker gives one more piece than the number of matches, so two bars
			// of a colour give three pieces and a count of 2. The 0 is StringSplitOptions.None.
			return new[] { "Blue", "Green", "Red" }.Select(o => sHtml.Split(new[] { "<div class='percentage'>" + o + "Percentages" }, 0).Length - 1).ToArray();
		}
	}
}
