/*
 * Checks what the three chart pages share: each is linked from Default.aspx, Back redirects there,
 * and the Markup and Code buttons open the page's own source.
 */
using System.IO;
using System.Net;
using Xunit;

namespace RALRENO.Tests
{
	/// <summary>The start page, the Back buttons and the page source popups.</summary>
	[Collection("Site")]
	public class SiteTests
	{
		readonly Site mp_oSite;

		public SiteTests(Site oSite)
		{
			mp_oSite = oSite;
		}

		[Theory]
		[InlineData("MSProject11.aspx")]
		[InlineData("MSProject14.aspx")]
		[InlineData("WBSProject.aspx")]
		public void StartPageLinksThePageAndBackReturnsToIt(string sPage)
		{
			Assert.Contains("<a href=\"" + sPage + "\">", mp_oSite.Get("Default.aspx"));
			var oResponse = mp_oSite.PostBack(sPage, mp_oSite.Get(sPage), "cmdBack");
			// Back answers with a 302 redirect instead of a page.
			Assert.Equal(HttpStatusCode.Found, oResponse.StatusCode);
			Assert.Equal("/Default.aspx", oResponse.Headers.Location.OriginalString);
		}

		[Theory]
		[InlineData("MSProject11.aspx")]
		[InlineData("MSProject14.aspx")]
		[InlineData("WBSProject.aspx")]
		public void MarkupAndCodeBehindButtonsOpenTheFile(string sPage)
		{
			string sHtml = mp_oSite.Get(sPage);
			foreach (string sUrl in new[] { "Markup.aspx?FILE=" + sPage, "Code.aspx?FILE=" + sPage + ".cs" })
			{
				// The apostrophes that g_AddPopUp writes come back HTML-encoded as &#39;. The
				// leading "/" is the site root from sLW.
				Assert.Contains("onclick=\"window.open(&#39;/" + sUrl + "&#39;); return false;\"", sHtml);
				// The popup must return the file under src byte for byte.
				Assert.Equal(File.ReadAllText(Path.Combine(mp_oSite.Root, "src", sUrl.Split('=')[1])), mp_oSite.Get(sUrl));
			}
		}

		[Fact]
		public void HelpButtonOpensItsLink()
		{
			Assert.Contains("src=\"/images/toolbars/helpicon.gif\" onclick=\"window.open(&#39;http://www.docs.example/Article.aspx?ID=17&#39;); return false;\"", mp_oSite.Get("WBSProject.aspx"));
		}
	}
}
