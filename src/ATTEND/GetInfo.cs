/*
 * Looks up shift IDs in the Workhour table of the ATTEND database, matching either the exact code
 * or, for the F2 option, a code prefix. The one-argument overload uses exact matching. On any
 * failure it reports the error through Tools.ShowErrorMessage and returns null instead of a table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MINONO.Shared;
using MINONO.Shared.ATTEND;

namespace MINONO.Shared.ATTEND
{
    public class GetInfo
    {
        // ***************************************************************************************
        // * Shifts
        // ***************************************************************************************
        public enum Option { GetInfo, GetF2 };

        #region ** Get Shifts
        /**************************************************************/
        /**************************************************************/
        public static DataTable GetShift(string strShift)
        {
            return GetShift(Option.GetInfo, strShift);
        }
        public static DataTable GetShift(Option opt, string strShift)
        {
            try
            {
                DataTable dtRes;
                string strSQL =
                        "SELECT V.ShiftID AS Shift";

                strSQL +=
                    " FROM Workhour V";


                // GetF2 appends a wildcard to the code, so "A" matches "A1" and "AB". A null shift
                // is sent as an empty string, which makes the F2 pattern '%' and so matches every
                // shift, while the exact branch then matches only an empty ID.
                if (opt == Option.GetF2)
                    strSQL += " WHERE  V.ShiftID like @Shift + '%'  ";
                else
                    strSQL += " WHERE  V.ShiftID = @Shift  ";

                dtRes = DataManager.ExecuteDataset(
                    DataManager.DataBaseName.ATTEND,
                    CommandType.Text,
                    strSQL,
                    new SqlParameter[] { new SqlParameter("@Shift", strShift ?? "") }).Tables[0];

                return dtRes;
            }
            catch (Exception err)
            {
                Tools.ShowErrorMessage("GetData", err.Message, "GetShift", "GetData.cs");
                return null;
            }
        }
        #endregion
    }
}
