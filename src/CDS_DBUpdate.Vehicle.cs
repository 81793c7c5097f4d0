/*
 * Reads and writes the vehicle rows of a job, keyed on BranchID, Job_No and Line_No.
 * Vehicle_DBAccess has its own entry mode, dataset, DBAccess, table name and adapter, so it shares
 * no state with the outer CDS_DBUpdate. UpdateFieldName_VehicleInfo turns a row into a
 * CDS_FieldNameEntity.Vehicle. SaveRecord_VehicleInfo edits one row from such an entity, and
 * UpdateDBFS_VehicleInfo then rebuilds the adapter commands and sends the table's pending changes
 * to SQL Server. Errors are shown in a message box and returned as false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.Library;
using SolvoRio.Library.DBComponents;
using static SolvoRio.IXNEDEX.CDSuite.DBUpdate.Update_CDS1Table;

namespace SolvoRio.IXNEDEX.CDSuite
{
	/// <summary>
    /// Summary description for CDS_DBUpdate.
	/// </summary>
    public  partial class CDS_DBUpdate
    {
        /// <summary>
        /// An instance keeps the dataset and DBAccess from its last SaveRecord_VehicleInfo call,
        /// and UpdateDBFS_VehicleInfo uses them.
        /// </summary>
        public class Vehicle_DBAccess
        {
            #region Attributes Field

            private string EntryMode = "";
            private DataSet DBDataset = new DataSet();
            private DBMethods DBAccess = new DBMethods();
            private string DBTableName = "";
            private SqlDataAdapter CDS_MSSQLDBAdapter = new SqlDataAdapter();

            #endregion

            /// <summary>
            /// An empty CC reads as 0 and an empty Mft_Date as the blank date.
            /// </summary>
            public CDS_FieldNameEntity.Vehicle UpdateFieldName_VehicleInfo(DataRow dr)
            {
                // Convert.ToInt16 throws an OverflowException when CC is above 32767 or below
                // -32768. Any exception here reaches the caller, because the method has no try.
                // Text fields are trimmed, and a DBNull text value reads as an empty string.
                return new CDS_FieldNameEntity.Vehicle
                {
                    BranchID = dr["BranchID"].ToString().Trim(),
                    Job_No = dr["Job_No"].ToString().Trim(),
                    Line_No = dr["Line_No"].ToString().Trim(),
                    Brand_Name = dr["Brand"].ToString().Trim(),
                    Model_Type = dr["Model"].ToString().Trim(),
                    Engine_No = dr["Engine_No"].ToString().Trim(),
                    Chasis_No = dr["Chasis_No"].ToString().Trim(),
                    CC = (dr["CC"] == DBNull.Value) ? (short)0 : Convert.ToInt16(dr["CC"]),
                    Mft_Date = (dr["Mft_Date"] == DBNull.Value) ? GlobalParameter.DefaultDate : Convert.ToDateTime(dr["Mft_Date"])
                };
            }

            /// <summary>
            /// Save One Record of Vehicle
            /// </summary>

            private void SaveTableRow_VehicleInfo(DataRow dr, CDS_FieldNameEntity.Vehicle VehicleInfo)
            {

                // Text values are trimmed. A null string in the entity throws, and the catch in
                // SaveRecord_VehicleInfo reports it.
                dr["BranchID"] = VehicleInfo.BranchID.ToString().Trim();
                dr["Job_No"] = VehicleInfo.Job_No.ToString().Trim();
                dr["Line_No"] = VehicleInfo.Line_No.ToString().Trim();
                dr["Brand"] = VehicleInfo.Brand_Name.ToString().Trim();
                dr["Model"] = VehicleInfo.Model_Type.ToString().Trim();
                dr["Engine_No"] = VehicleInfo.Engine_No.ToString().Trim();
                dr["Chasis_No"] = VehicleInfo.Chasis_No.ToString().Trim();
                // CC goes into the row as text, so 1500 becomes "1500"; the column's type decides
                // how the row holds it.
                dr["CC"] = VehicleInfo.CC.ToString().Trim();
                // The date is stored as given. UpdateFieldName_VehicleInfo maps DBNull to
                // GlobalParameter.DefaultDate, so a row that is read and then saved again stores
                // that default date instead of DBNull.
                dr["Mft_Date"] = VehicleInfo.Mft_Date;


            }

            /// <summary>
            /// Update Record to Database . Insert , Update or Delete
            /// </summary>
            public bool SaveRecord_VehicleInfo(string sEntryMode, ref DataSet pDBDataset, DBMethods pDBAccess, string pDBTableName, CDS_FieldNameEntity.Vehicle Vehicle_Info)
            {
                // Same flow as the item code save: NEW always inserts, DELETE removes the first
                // match, other modes update it or add a row.
                bool result = false;
                DataRow dr = null;
                // This runs before the try, so a null mode throws to the caller; ' new ' becomes
                // NEW.
                EntryMode = sEntryMode.ToUpper().Trim();
                // The caller's own dataset object is used, so its table shows the change at once.
                DBDataset = pDBDataset;
                DBAccess = pDBAccess;
                DBTableName = pDBTableName;

                try
                {
                    #region 01. Prepare Data into Datase
                    if (EntryMode == "NEW")
                    {
                        // For a table missing from the dataset, Tables[...] returns null; the
                        // exception is caught below and the method returns false.
                        dr = DBDataset.Tables[DBTableName].NewRow();
                        SaveTableRow_VehicleInfo(dr, Vehicle_Info);
                        DBDataset.Tables[DBTableName].Rows.Add(dr);
                    }
                    else
                    {
                        // Example: Job_No 'J001', BranchID 'KL' and Line_No '0002' give
                        // Job_No='J001' AND BranchID='KL' AND Line_No ='0002'. Only Job_No is
                        // trimmed before FilterValue.
                        string str = "Job_No='" + FilterValue(Vehicle_Info.Job_No.Trim()) + "' AND BranchID='" + FilterValue(Vehicle_Info.BranchID) + "' AND Line_No ='" + FilterValue(Vehicle_Info.Line_No) + "'";
                        DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                        if (drs.Length != 0)
                        {
                            dr = drs[0];
                            if (EntryMode == "DELETE")
                            {
                                // An Added row that was never saved is dropped at once; a loaded
                                // row is marked Deleted so that DeleteCommand runs.
                                dr.Delete();
                            }
                            else
                            {
                                SaveTableRow_VehicleInfo(dr, Vehicle_Info);
                            }
                        }
                        else
                        {
                            // When nothing matches, DELETE changes nothing, but the update below
                            // still runs.
                            if (EntryMode != "DELETE")
                            {
                                dr = DBDataset.Tables[DBTableName].NewRow();
                                SaveTableRow_VehicleInfo(dr, Vehicle_Info);
                                DBDataset.Tables[DBTableName].Rows.Add(dr);
                            }
                        }
                    }
                    #endregion

                    #region 02. Update to database
                    if (!UpdateDBFS_VehicleInfo(DBTableName))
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
                    MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Container");
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// This method is public, so it can send the table's changes on its own. It uses the
            /// dataset and DBAccess from the last save call, or the empty ones from the field
            /// initialisers if no save has run.
            /// </summary>
            public bool UpdateDBFS_VehicleInfo(string DBTableName)
            {
                bool result = false;
                try
                {
                    SetAdapterCommand_VehicleInfo(DBTableName);

                    switch (DBPara.DBType)
                    {
                        case "MSSQL":
                            // Runs the command for each row's state. It throws if an update or
                            // delete affects no row, and the catch reports that.
                            CDS_MSSQLDBAdapter.Update(DBDataset, DBTableName);
                            break;
                        case "MYSQL":
                            break;
                        default:
                            break;
                    }
                    // The result is true whenever nothing threw, whatever DBPara.DBType holds.
                    result = true;

                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Container Adapter");
                }
                return result;
            }

            private void SetAdapterCommand_VehicleInfo(string DBTableName)
            {
                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        #region MSSQL Adapter Update

                        SqlCommand InsertCommand = new SqlCommand();
                        // Nine columns are inserted, each taken from the row column named by its
                        // parameter.
                        InsertCommand.CommandText = "INSERT INTO " + DBTableName + " (BranchID, Job_No, Line_No, Brand, Model, " +
                            " Engine_No, Chasis_No, CC, Mft_Date ) VALUES (@BranchID, @Job_No, @Line_No, @Brand, @Model, " +
                            " @Engine_No, @Chasis_No, @CC, @Mft_Date )";
                        SetMSSQLDBAdapter_VehicleInfo(ref InsertCommand);
                        CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;

                        SqlCommand UpdateCommand = new SqlCommand();
                        // Every column can be rewritten; the row is found by the three @Original
                        // parameters.
                        UpdateCommand.CommandText = "UPDATE " + DBTableName + " SET Job_No=@Job_No, Line_No=@Line_No, Brand=@Brand," +
                            " Model=@Model, Engine_No=@Engine_No, Chasis_No=@Chasis_No, " +
                            " CC=@CC, Mft_Date=@Mft_Date, BranchID=@BranchID " +
                            " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and " +
                            " Line_No=@OriginalLine_No) ";

                        SetMSSQLDBAdapter_VehicleInfo(ref UpdateCommand);
                        CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                        SqlCommand DeleteCommand = new SqlCommand();
                        DeleteCommand.CommandText = " DELETE FROM " + DBTableName + " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and" +
                            " Line_No =@OriginalLine_No) ";
                        SetMSSQLDBAdapter_VehicleInfo(ref DeleteCommand);
                        CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                        #endregion
                        break;
                    case "MYSQL":
                        break;
                }
            }


            /// <summary>
            /// Attaches the same twelve parameters to all three commands and takes the connection
            /// from DBAccess, so DBAccess must be set first.
            /// </summary>
            private void SetMSSQLDBAdapter_VehicleInfo(ref SqlCommand cmd)
            {
                // Set Database Command ----------------------------------------------
                cmd.Parameters.Clear();
                cmd.Connection = DBAccess.MSSQLConnection;
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
                cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
                cmd.Parameters.Add(new SqlParameter("@Line_No", SqlDbType.Char, 4, "Line_No"));
                cmd.Parameters.Add(new SqlParameter("@Brand", SqlDbType.Char, 35, "Brand"));
                cmd.Parameters.Add(new SqlParameter("@Model", SqlDbType.Char, 20, "Model"));
                cmd.Parameters.Add(new SqlParameter("@Engine_No", SqlDbType.Char, 20, "Engine_No"));
                cmd.Parameters.Add(new SqlParameter("@Chasis_No", SqlDbType.Char, 20, "Chasis_No"));
                // CC is sent as an Int parameter, read from the row's CC column.
                cmd.Parameters.Add(new SqlParameter("@CC", SqlDbType.Int, 5, "CC"));
                cmd.Parameters.Add(new SqlParameter("@Mft_Date", SqlDbType.DateTime, 8, "Mft_Date"));
                // The @Original parameters read from the same key columns as the plain ones.
                cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
                cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
                cmd.Parameters.Add(new SqlParameter("@OriginalLine_No", SqlDbType.Char, 4, "Line_No"));
            }
        }

    }
}
