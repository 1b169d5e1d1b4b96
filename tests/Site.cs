/*
 * Runs the site's start script as a child process on a free loopback port and waits for
 * Default.aspx to answer. It gives tests helpers to fetch pages, post a page back as an
 * image-button click, and pull the chart's view, tier cells and rows out of the rendered HTML.
 * SiteCollection lets xUnit share one instance across the tests of the "Site" collection, and
 * Dispose stops the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace RALRENO.Tests
{
	/// <summary>The site, started once with the README's start command on a free loopback port,
	/// and used as a browser does.</summary>
	public sealed class Site : IDisposable
	{
		public readonly string Root;
		readonly Process mp_oServer;
		readonly HttpClient mp_oClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

		public Site()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up the parent folders of the test output folder to the first one that holds
			// start.sh.
			while (!File.Exists(Path.Combine(Root, "start.sh")))
			{
				Root = Path.GetDirectoryName(Root.TrimEnd('/'));
			}
			// Binding port 0 lets the OS pick a free port, and the listener is stopped again so
			// the server can bind that port.
			TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
			oListener.Start();
			int lPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
			oListener.Stop();
			// setsid puts the shell in a new process group, which Dispose signals as a whole; the
			// output goes to a log file under the temp folder, named by the port.
			ProcessStartInfo oStart = new ProcessStartInfo("setsid", "bash -c './start.sh > \"$SITE_LOG\" 2>&1'");
			oStart.UseShellExecute = false;
			oStart.WorkingDirectory = Root;
			oStart.EnvironmentVariables["PORT"] = lPort.ToString();
			oStart.EnvironmentVariables["SITE_LOG"] = Path.Combine(Path.GetTempPath(), "ralreno-site-" + lPort + ".log");
			mp_oServer = Process.Start(oStart);
			mp_oClient.BaseAddress = new Uri("http://127.0.0.1:" + lPort + "/");
			// Polls at most 120 times, 500 ms apart (about a minute); the constructor returns even
			// if the site never answered.
			for (int i = 0; i < 120 && !Answers(); i++)
			{
				Thread.Sleep(500);
			}
		}

		bool Answers()
		{
			try
			{
				// A refused connection surfaces through Result as an AggregateException and counts
				// as not ready yet.
				return mp_oClient.GetAsync("Default.aspx").Result.StatusCode == HttpStatusCode.OK;
			}
			catch (AggregateException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			// The minus before the id makes kill signal the whole process group, so the processes
			// that start.sh launched get the signal too.
			Process.Start("kill", "-TERM -- -" + mp_oServer.Id).WaitForExit();
			mp_oServer.WaitForExit(10000);
		}

		public HttpResponseMessage Send(string sPath, Dictionary<string, string> oForm = null)
		{
			return (oForm == null ? mp_oClient.GetAsync(sPath) : mp_oClient.PostAsync(sPath, new FormUrlEncodedContent(oForm))).Result;
		}

		public string Get(string sPath)
		{
			HttpResponseMessage oResponse = Send(sPath);
			Assert.Equal(HttpStatusCode.OK, oResponse.StatusCode);
			return oResponse.Content.ReadAsStringAsync().Result;
		}

		/// <summary>Posts the page back as a click on the image button sButton: its hidden fields,
		/// the drop-down's value (sFile, or the selected one), and the button's x and y.</summary>
		public HttpResponseMessage PostBack(string sPath, string sHtml, string sButton, string sFile = null)
		{
			Dictionary<string, string> oForm = new Dictionary<string, string>();
			// Matches the attribute order type, name, id, value, and decodes each value because
			// the page HTML-encodes it.
			foreach (Match oMatch in Regex.Matches(sHtml, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
			{
				oForm[oMatch.Groups[1].Value] = WebUtility.HtmlDecode(oMatch.Groups[2].Value);
			}
			if (sHtml.Contains("name=\"cboFile\""))
			{
				// Takes the option marked selected, or else the first option, as a browser would
				// submit.
				oForm["cboFile"] = sFile ?? Regex.Match(sHtml, "<option selected=\"selected\" value=\"([^\"]*)\"|<option value=\"([^\"]*)\"").Groups.Cast<Group>().Skip(1).First(o => o.Success).Value;
			}
			// ASP.NET recognizes an image-button click by these .x and .y fields; any coordinates
			// work.
			oForm[sButton + ".x"] = "5";
			oForm[sButton + ".y"] = "5";
			return Send(sPath, oForm);
		}

		public string Click(string sPath, string sHtml, string sButton, string sFile = null)
		{
			HttpResponseMessage oResponse = PostBack(sPath, sHtml, sButton, sFile);
			Assert.Equal(HttpStatusCode.OK, oResponse.StatusCode);
			return oResponse.Content.ReadAsStringAsync().Result;
		}

		/// <summary>The chart's view and the start of its timeline, as "5, from 2024-03-01 08:00".</summary>
		public static string View(string sHtml)
		{
			return Regex.Match(sHtml, "<p>View ([^<]*)</p>").Groups[1].Value;
		}

		/// <summary>The texts of a tier's cells ("upper", "middle" or "lower").</summary>
		public static string[] Tier(string sHtml, string sTier)
		{
			string sRow = Regex.Match(sHtml, "<tr class='" + sTier + "'>(.*?)</tr>").Groups[1].Value;
			return Regex.Matches(sRow, "<td>([^<]*)</td>").Cast<Match>().Select(o => o.Groups[1].Value).ToArray();
		}

		/// <summary>The chart's rows, each as "ID|indent|name|the row's other cells and chart".</summary>
		public static string[] Rows(string sHtml)
		{
			// Matches only rows whose second cell is the tree node, so the first cell is read as
			// the ID.
			return Regex.Matches(sHtml, "<tr><td>([^<]*)</td><td class='node' style='padding-left:(\\d+)px'>([^<]*)</td>(.*?)</tr>")
				.Cast<Match>().Select(o => o.Groups[1] + "|" + o.Groups[2] + "|" + o.Groups[3] + "|" + o.Groups[4]).ToArray();
		}
	}

	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}
}
