using System.Web;
using System.Web.UI.WebControls;

namespace RALRENO
{
	public static class Globals
	{
		/// <summary>
		/// The site's root URL with its trailing slash, put before "images/" and "Default.aspx".
		/// </summary>
		public static string sLW()
		{
			return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath);
		}

		/// <summary>
		/// Makes the button open sURL in a new window on the client instead of posting back.
		/// </summary>
		public static void g_AddPopUp(ImageButton oButton, string sURL)
		{
			oButton.OnClientClick = "window.open('" + sURL + "'); return false;";
		}

		public static AGCSA.DateTime FromDate(System.DateTime dtDate)
		{
			AGCSA.DateTime oDate = new AGCSA.DateTime();
			oDate.DateTimePart = dtDate;
			return oDate;
		}

		/// <summary>
		/// The site's folder on disk, without a trailing separator.
		/// </summary>
		public static string g_GetAppLocation()
		{
			return HttpRuntime.AppDomainAppPath.TrimEnd('/', '\\');
		}
	}
}
