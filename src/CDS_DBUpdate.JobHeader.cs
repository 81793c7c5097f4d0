using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.Library;
using SolvoRio.Library.DBComponents;

namespace SolvoRio.IXNEDEX.CDSuite
{
	/// <summary>
	/// Summary description for CDS_DBUpdate.
	/// </summary>
	public partial class CDS_DBUpdate
	{
        #region [Method Sectioon] 02. Get DB Record
        #region [Method Sectioon] Set Value from Database

        /// <summary>
        /// Convert.ToDateTime throws if Open_Date is DBNull, while an empty Import_Date reads as the
        /// blank date; BranchID and Job_No are not trimmed.
        /// </summary>
        public FieldName_JobHeader SetValue_IJobHeader(DataRow dr)
        {
            FieldName_JobHeader JobHeader = new FieldName_JobHeader();
            JobHeader.BranchID = dr["BranchID"].ToString();
            JobHeader.Job_No = dr["Job_No"].ToString();
            JobHeader.Open_Date =  Convert.ToDateTime( dr["Open_Date"]);
            JobHeader.Trx_Type = dr["Trx_Type"].ToString().Trim();
            JobHeader.Shipment_Type = dr["Shipment_Type"].ToString().Trim();
            JobHeader.Transport_Mode = dr["Transport_Mode"].ToString().Trim();
            JobHeader.LT_Code = dr["Local_Trader"].ToString().Trim();
            JobHeader.OT_Code = dr["Oversea_Trader"].ToString().Trim();
            JobHeader.Import_Date = (dr["Import_Date"] == DBNull.Value) ? GlobalParameter.DefaultDate : Convert.ToDateTime(dr["Import_Date"]);
            return JobHeader;
        }

        #endregion

        #endregion


    }
}
