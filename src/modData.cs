namespace RALRENO
{
	public static class modData
	{
		/// <summary>
		/// The WBS database that ships with the site: App_Data/WBS.sdf, made from App_Data/WBS.sql
		/// by start.sh.
		/// </summary>
		public static string g_GetConnectionString()
		{
			return "Data Source=" + Globals.g_GetAppLocation() + "/App_Data/WBS.sdf";
		}
	}
}
