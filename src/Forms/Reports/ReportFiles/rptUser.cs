using CrystalDecisions.CrystalReports.Engine;

namespace MINONO.Shared.Forms.Reports.ReportFiles
{
	/// <summary>
	/// The user report: one "username" table with UserCode, UserName, Company, Location and Status.
	/// </summary>
	public class rptUser : ReportClass
	{
		public rptUser() : base("username")
		{
		}
	}
}
