/*
 * Adds, changes or deletes one supporting document row of a job in a caller's DataSet table, then
 * sends that table's pending changes to SQL Server. UpdateDBRecord_SDocumentInfo edits the table
 * and calls UpdateDBFS_SDocumentInfo. That method has SetSDocument_AdapterCommand rebuild the
 * insert, update and delete commands, then runs the adapter. The entry mode, dataset, DBAccess and
 * adapter are fields of the outer CDS_DBUpdate and are shared with its other save methods, so each
 * save replaces the commands left by the one before. Rows are keyed on BranchID, Job_No, Code and
 * Ref_No.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.Library.DBComponents;
using static SolvoRio.IXNEDEX.CDSuite.DBUpdate.Update_CDS1Table;

namespace SolvoRio.IXNEDEX.CDSuite
{
	/// <summary>
	/// Summary description for CDS_DBUpdate.
	/// </summary>
	public partial class CDS_DBUpdate
	{
        /// <summary>
        /// Save One Record of Supporting Doc
        /// </summary>

        private void SaveTableRow_SDocumentInfo(DataRow dr, FieldName_SDocument SDocumentInfo)
        {
            // All text values are trimmed. A null field in the struct throws here, and the catch
            // in UpdateDBRecord_SDocumentInfo reports it.
            dr["BranchID"] = SDocumentInfo.BranchID.ToString().Trim();
            dr["Job_No"] = SDocumentInfo.Job_No.ToString().Trim();
            dr["Code"] = SDocumentInfo.Code.ToString().Trim();
            dr["Ref_No"] = SDocumentInfo.ReferenceNo.ToString().Trim();
            dr["Station"] = SDocumentInfo.Station.ToString().Trim();
            dr["Date_Type"] = SDocumentInfo.DateType.ToString().Trim();
            // The date is stored as given, with no conversion and no default.
            dr["Date_Value"] = SDocumentInfo.Date;
        }

        /// <summary>
        /// Update Record to Database . Insert , Update or Delete
        /// </summary>
        public bool UpdateDBRecord_SDocumentInfo(string sEntryMode, ref DataSet pDBDataset, DBMethods pDBAccess, string pDBTableName, FieldName_SDocument SDocumentInfo)
        {
            bool result = false;
            DataRow dr = null;
            // This is trimmed and upper-cased before the try, so a null mode throws to the caller.
            EntryMode = sEntryMode.ToUpper().Trim();
            DBDataset = pDBDataset;
            DBAccess = pDBAccess;
            // This method uses a local table name; the DBTableName field of the class keeps its
            // earlier value.
            string DBTableName = pDBTableName;

            try
            {
                #region 01. Prepare Data into Datase
                // NEW always appends; DELETE removes the first match and adds nothing; any other
                // mode updates the first match or adds a new row.
                if (EntryMode == "NEW")
                {
                    dr = DBDataset.Tables[DBTableName].NewRow();
                    SaveTableRow_SDocumentInfo(dr, SDocumentInfo);
                    DBDataset.Tables[DBTableName].Rows.Add(dr);
                }
                else
                {
                    // Four-part key. For Job_No 'J001', BranchID 'KL', Code 'INV' and Ref_No 'R1',
                    // the filter reads Job_No='J001' AND BranchID='KL' AND  Code ='INV' and
                    // Ref_No = 'R1'. Only Job_No is trimmed before FilterValue.
                    string str = "Job_No='" + FilterValue(SDocumentInfo.Job_No.Trim()) + "' AND BranchID='" + FilterValue(SDocumentInfo.BranchID) + "' AND  Code ='" + FilterValue(SDocumentInfo.Code) + "' and  Ref_No = '" + FilterValue(SDocumentInfo.ReferenceNo) + "'";
                    DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                    if (drs.Length != 0)
                    {
                        dr = drs[0];
                        if (EntryMode == "DELETE")
                        {
                            // An Added row that was never saved is removed outright; a loaded row
                            // is marked Deleted so that DeleteCommand runs.
                            dr.Delete();
                        }
                        else
                        {
                            SaveTableRow_SDocumentInfo(dr, SDocumentInfo);
                        }
                    }
                    else
                    {
                        // When nothing matches, DELETE changes nothing, but the adapter update
                        // below still runs.
                        if (EntryMode != "DELETE")
                        {
                            dr = DBDataset.Tables[DBTableName].NewRow();
                            SaveTableRow_SDocumentInfo(dr, SDocumentInfo);
                            DBDataset.Tables[DBTableName].Rows.Add(dr);
                        }
                    }

                }
                #endregion

                #region 02. Update to database
                if (!UpdateDBFS_SDocumentInfo(DBTableName))
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Supporting Documents");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// This method is public, so callers can send the table's changes directly. It then relies
        /// on the DBDataset and DBAccess left by the last save call on this instance, which may
        /// have come from another section such as containers.
        /// </summary>
        public bool UpdateDBFS_SDocumentInfo(string DBTableName)
        {
            bool result = false;
            try
            {
                SetSDocument_AdapterCommand(DBTableName);

                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Runs the command that matches each row's state. It throws if an update
                        // or delete affects no row, and the catch turns that into false.
                        CDS_MSSQLDBAdapter.Update(DBDataset, DBTableName);
                        break;
                    case "MYSQL":
                        break;
                    default:
                        break;
                }
                // The result is true whenever nothing threw; only the MSSQL type writes anything.
                result = true;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Supporting Documents Adapter");
            }
            return result;
        }


        private void SetSDocument_AdapterCommand(string DBTableName)
        {
            switch (DBPara.DBType)
            {
                case "MSSQL":

                    #region MSSQL Adapter Update

                        SqlCommand InsertCommand = new SqlCommand();
                    // The insert names seven columns, the same seven that
                    // SaveTableRow_SDocumentInfo fills.
                    InsertCommand.CommandText = "INSERT INTO " + DBTableName + "(BranchID, Job_No, CODE, REF_NO, STATION, DATE_TYPE, DATE_Value) VALUES " +
                        " (@BranchID, @Job_No, @CODE, @REF_NO, @STATION, " +
                        " @DATE_TYPE, @DATE_Value )";
                    SetSDocument_MSSQLDBAdapter(ref InsertCommand);
                    CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;

                    SqlCommand UpdateCommand = new SqlCommand();
                    // The WHERE clause finds the row by the four @Original key parameters.
                    UpdateCommand.CommandText = "UPDATE " + DBTableName +
                        " SET Job_No=@Job_No, CODE=@CODE, REF_NO=@REF_NO, STATION=@STATION, " +
                        " DATE_TYPE=@DATE_TYPE, DATE_Value =@DATE_Value " +
                        " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and " +
                        " CODE=@OriginalCODE and Ref_No =@OriginalRef_No) ";

                    SetSDocument_MSSQLDBAdapter(ref UpdateCommand);
                    CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                    SqlCommand DeleteCommand = new SqlCommand();
                    DeleteCommand.CommandText = "DELETE FROM " + DBTableName +
                        " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and " +
                        " CODE=@OriginalCODE and Ref_No =@OriginalRef_No) ";

                    SetSDocument_MSSQLDBAdapter(ref DeleteCommand);
                    CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                    #endregion

                    break;
                case "MYSQL":
                    break;
            }
        }

        /// <summary>
        /// Fills the parameter set used by all three commands. It reads the connection from
        /// DBAccess, so DBAccess must already hold the caller's DBMethods.
        /// </summary>
        private void SetSDocument_MSSQLDBAdapter(ref SqlCommand cmd)
        {
            // Set Database Command ----------------------------------------------
            cmd.Parameters.Clear();
            cmd.Connection = DBAccess.MSSQLConnection;
            cmd.CommandType = CommandType.Text;
            // The last argument of each parameter names the row column that the adapter reads the
            // value from.
            cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@CODE", SqlDbType.Char, 3, "CODE"));
            cmd.Parameters.Add(new SqlParameter("@REF_NO", SqlDbType.Char, 35, "REF_NO"));
            cmd.Parameters.Add(new SqlParameter("@STATION", SqlDbType.Char, 3, "STATION"));
            cmd.Parameters.Add(new SqlParameter("@DATE_TYPE", SqlDbType.Char, 1, "DATE_TYPE"));
            // DATE_Value is sent as a DateTime parameter, which matches the date stored
            // unconverted in the row.
            cmd.Parameters.Add(new SqlParameter("@DATE_Value", SqlDbType.DateTime, 8, "DATE_Value"));
            cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@OriginalCODE", SqlDbType.Char, 17, "CODE"));
            cmd.Parameters.Add(new SqlParameter("@OriginalRef_NO", SqlDbType.Char, 35, "REF_NO"));
        }


	}
}
