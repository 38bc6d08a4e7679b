/*
 * Holds process-wide static settings shared through plain properties, and derives a license state
 * code by comparing the license end date in LicenseCooperaUser.JsonObj with the "Date" value in
 * SysInfo.JsonObj.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace RennoNo
{
    public class AppStatic
    {
		private static string _ServerIp ;
		public static string ServerIp { get { return _ServerIp; }   set { _ServerIp = value; } }

		private static string _Ide ;
		public static string Ide { get { return _Ide; } set { _Ide = value; } }

		/// <summary>
		/// The port is fixed and has no setter.
		/// </summary>
		public static int ServerPort { get { return 8585; } }

        private static string _SoftId;
		public static string SoftId { get { return _SoftId; } set { _SoftId = value; } }

		private static string _RegCode;
		public static string RegCode { get { return _RegCode; } set { _RegCode = value; } }
		
		private static string _AppPath;
		public static string AppPath { get { return _AppPath; } set { _AppPath = value; } }

        private static string _AppName ;
		public static string AppName { get { return _AppName; } set { _AppName = value; } }

		/// <summary>
		/// Returns 0 when there is no license object or its Name is empty, and -1 when EndDate is
		/// not later than Date by calendar day. Otherwise it returns the numeric Name if above 100,
		/// else 100. For example, with a later end date, Name "250" gives 250 and Name "50" gives
		/// 100.
		/// </summary>
		public static int LicenseState
		{
			get
			{
				if (LicenseCooperaUser.JsonObj == null || String.IsNullOrEmpty(LicenseCooperaUser.JsonObj["Name"].ToString())) { return 0; }
				DateTime USE_DATE = DateTime.Parse(SysInfo.JsonObj["Date"].ToString());
				DateTime LICENSE_END_DATE = DateTime.Parse(LicenseCooperaUser.JsonObj["EndDate"].ToString());
				int code = int.Parse(LicenseCooperaUser.JsonObj["Name"].ToString());
				if (code > 100 && LICENSE_END_DATE.Date > USE_DATE.Date) { return code; }
				if (LICENSE_END_DATE.Date > USE_DATE.Date) { return 100; }
				else { return -1; }
			}
		}
    }
}
