using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.Library.DBComponents;
using SolvoRio.Library;
using SolvoRio.Library_Resources;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public class CD1Table
    {
        public class LoadRecords
        {
            /// <summary>
            /// Joins JobHeader (H) to JobTrader (T) on job_no and keeps only traders of type '1'
            /// (local). Every column of both is returned into the RecordListingDetails table.
            /// </summary>
            public static bool CD1_RecordDetails(ref DataSet DBDataset,
                                           DBMethods DBConnect)
            {
                bool blnFlags = false;

                string SQLconnect = "";
                SQLconnect = "Select * from " + TableName.CD1Table.JobHeader
                    + " as H inner join " + TableName.CD1Table.JobTrader + " as T" + " on h.job_no = t.job_no and t.type = '1'";

                blnFlags = DBConnect.GetTableRecords(TableName.StdTable.RecordListingDetails, SQLconnect, ref DBDataset);

                return blnFlags;

            }

            /// <summary>
            /// Type '2' rows of JobTrader are loaded as overseas traders.
            /// </summary>
            public static bool CD1_OverseaTrader(ref DataSet DBDataset,
                                           DBMethods DBConnect)
            {
                bool blnFlags = false;
                

                string SQLconnect = "";

                SQLconnect = "SELECT * FROM " + TableName.CD1Table.JobTrader
                            + " WHERE TYPE = '2'";

                blnFlags = DBConnect.GetTableRecords(TableName.StdTable.OverseaTrader, SQLconnect, 
                    ref DBDataset);

                return blnFlags;
            }

            /// <summary>
            /// Type '1' rows of JobTrader are loaded as local traders.
            /// </summary>
            public static bool CD1_LocalTrader(ref DataSet DBDataset,
                                            DBMethods DBConnect)
            {
                bool blnFlags = false;
                string SQLconnect = "";

                SQLconnect = "SELECT * FROM " + TableName.CD1Table.JobTrader
                            + " WHERE TYPE = '1'";

                blnFlags = DBConnect.GetTableRecords(TableName.StdTable.LocalTrader, SQLconnect, 
                    ref DBDataset);

                return blnFlags;
            }

        }

    }
}
