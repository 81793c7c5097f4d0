/*
 * Keeps the item code rows of a job in a caller's DataSet table and writes them back to SQL
 * Server. ItemCode_Class has its own entry mode, dataset, DBAccess, table name and adapter, so it
 * shares no state with the outer CDS_DBUpdate. A caller fills a FieldName_ItemCode and calls
 * SaveRecord_ItemCode with an entry mode. That method adds, changes or marks deleted one row.
 * UpdateDBFS_ItemCode then rebuilds the insert, update and delete commands and has the adapter
 * send the table's pending changes. Failures are shown in a message box and come back as false
 * rather than being thrown.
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
        /// Each instance keeps the dataset, DBMethods and table name from its last
        /// SaveRecord_ItemCode call, and UpdateDBFS_ItemCode works on those. If UpdateDBFS_ItemCode
        /// runs before any save, it uses the empty DataSet and new DBMethods from the field
        /// initialisers.
        /// </summary>
        public  class ItemCode_Class 
        {
            #region [Attribute section] 01. Initial ItemCode fieldname

            /// <summary>
            /// A value holder for one item code row: the key BranchID, Job_No and Line_No plus five
            /// pairs of type and HS values. As a struct it is copied when passed by value, so
            /// InitFieldName takes it by ref to clear the caller's own copy.
            /// </summary>
            public struct FieldName_ItemCode
            {
                public string BranchID;
                public string Job_No;
                public string Line_No;
                /// <summary>
                /// IC1 to IC5 map one to one onto the IC1_Type to IC5_HS columns. The command
                /// parameters declare each Type as char of size 2 and each HS as char of size 10.
                /// </summary>
                public string IC1_Type;
                public string IC1_HS;
                public string IC2_Type;
                public string IC2_HS;
                public string IC3_Type;
                public string IC3_HS;
                public string IC4_Type;
                public string IC4_HS;
                public string IC5_Type;
                public string IC5_HS;
            }

            #endregion

            #region [Attribute section] 02. Attributes Field

            /// <summary>
            /// Holds the mode passed to SaveRecord_ItemCode, trimmed and upper-cased. Only NEW and
            /// DELETE are tested; any other value means update the row, or add it if missing.
            /// </summary>
            private string EntryMode = "";
            /// <summary>
            /// Each SaveRecord_ItemCode call replaces this with the caller's dataset object, so the
            /// rows edited here are the caller's own rows.
            /// </summary>
            private DataSet DBDataset = new DataSet();
            private DBMethods DBAccess = new DBMethods();
            private string DBTableName = "";
            private SqlDataAdapter CDS_MSSQLDBAdapter = new SqlDataAdapter();

            #endregion

            /// <summary>
            /// The string fields of a new struct are null, and SaveTableRow_ItemCode calls ToString
            /// and Trim on each one. A struct must therefore pass through here, or have every field
            /// set, before it is saved.
            /// </summary>
            public static void InitFieldName(ref FieldName_ItemCode ItemCode_Info)
            {
                ItemCode_Info.BranchID = "";
                ItemCode_Info.Job_No = "";
                ItemCode_Info.Line_No = "";
                ItemCode_Info.IC1_Type = "";
                ItemCode_Info.IC1_HS = "";
                ItemCode_Info.IC2_Type = "";
                ItemCode_Info.IC2_HS = "";
                ItemCode_Info.IC3_Type = "";
                ItemCode_Info.IC3_HS = "";
                ItemCode_Info.IC4_Type = "";
                ItemCode_Info.IC4_HS = "";
                ItemCode_Info.IC5_Type = "";
                ItemCode_Info.IC5_HS = "";
            }

            /// <summary>
            /// Save One Record of Item Code
            /// </summary>

            private void SaveTableRow_ItemCode(DataRow dr, FieldName_ItemCode ItemCode_Info)
            {

                // Every value is trimmed before it is stored, so ' J001 ' is saved as 'J001'. A
                // null field throws here, and the catch in SaveRecord_ItemCode turns that into a
                // message and false.
                dr["BranchID"] = ItemCode_Info.BranchID.ToString().Trim();
                dr["Job_No"] = ItemCode_Info.Job_No.ToString().Trim();
                dr["Line_No"] = ItemCode_Info.Line_No.ToString().Trim();

                dr["IC1_Type"] = ItemCode_Info.IC1_Type.ToString().Trim();
                dr["IC1_HS"] = ItemCode_Info.IC1_HS.ToString().Trim();

                dr["IC2_Type"] = ItemCode_Info.IC2_Type.ToString().Trim();
                dr["IC2_HS"] = ItemCode_Info.IC2_HS.ToString().Trim();

                dr["IC3_Type"] = ItemCode_Info.IC3_Type.ToString().Trim();
                dr["IC3_HS"] = ItemCode_Info.IC3_HS.ToString().Trim();

                dr["IC4_Type"] = ItemCode_Info.IC4_Type.ToString().Trim();
                dr["IC4_HS"] = ItemCode_Info.IC4_HS.ToString().Trim();

                dr["IC5_Type"] = ItemCode_Info.IC5_Type.ToString().Trim();
                dr["IC5_HS"] = ItemCode_Info.IC5_HS.ToString().Trim();


            }

            /// <summary>
            /// Update Record to Database . Insert , Update or Delete
            /// </summary>
            public bool SaveRecord_ItemCode(string sEntryMode, ref DataSet pDBDataset, DBMethods pDBAccess, string pDBTableName, FieldName_ItemCode ItemCode_Info)
            {
                bool result = false;
                DataRow dr = null;
                // This runs before the try, so a null sEntryMode throws to the caller instead of
                // showing the message box. A mode of ' delete ' becomes DELETE.
                EntryMode = sEntryMode.ToUpper().Trim();
                // The named table must exist in the dataset. For a missing name Tables[...]
                // returns null, and the exception that follows is caught below.
                DBDataset = pDBDataset;
                DBAccess = pDBAccess;
                DBTableName = pDBTableName;

                try
                {
                    #region 01. Prepare Data into Datase
                    // NEW skips the lookup and always appends. Saving the same key twice in NEW
                    // mode leaves two Added rows, and both are sent as inserts.
                    if (EntryMode == "NEW")
                    {
                        dr = DBDataset.Tables[DBTableName].NewRow();
                        SaveTableRow_ItemCode(dr, ItemCode_Info);
                        DBDataset.Tables[DBTableName].Rows.Add(dr);
                    }
                    else
                    {
                        // The filter is built by string joining, with the quotes in Job_No, BranchID
                        // and Line_No doubled so that they stay inside their literals.
                        string str = "Job_No='" + FilterValue(ItemCode_Info.Job_No.Trim()) + "' AND BranchID='" + FilterValue(ItemCode_Info.BranchID) + "' AND Line_No ='" + FilterValue(ItemCode_Info.Line_No) + "'";
                        // Example: Job_No 'J001', BranchID 'KL' and Line_No '0001' produce
                        // Job_No='J001' AND BranchID='KL' AND Line_No ='0001'. Only Job_No is
                        // trimmed; BranchID and Line_No go to FilterValue as they are.
                        DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                        if (drs.Length != 0)
                        {
                            // Only the first match is changed, or removed in DELETE mode; if the
                            // table holds more than one row with the same key, the others stay as
                            // they are.
                            dr = drs[0];
                            if (EntryMode == "DELETE")
                            {
                                // On a row that was added and not yet saved, Delete removes it
                                // from the table at once. On a loaded row, it marks the row
                                // Deleted so that the adapter runs DeleteCommand for it.
                                dr.Delete();
                            }
                            else
                            {
                                SaveTableRow_ItemCode(dr, ItemCode_Info);
                            }
                        }
                        else
                        {
                            // When nothing matches, DELETE leaves the table unchanged, but the
                            // adapter update below still runs and sends any other pending changes.
                            if (EntryMode != "DELETE")
                            {
                                dr = DBDataset.Tables[DBTableName].NewRow();
                                SaveTableRow_ItemCode(dr, ItemCode_Info);
                                DBDataset.Tables[DBTableName].Rows.Add(dr);
                            }
                        }
                    }
                    #endregion

                    #region 02. Update to database
                    if (!UpdateDBFS_ItemCode(DBTableName))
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
                    // Errors from the table work end here, such as a missing table or a null
                    // field. Errors inside UpdateDBFS_ItemCode are shown there and come back as
                    // false instead.
                    MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Container");
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// This method is public, so it can be called alone to send the pending changes. It
            /// then uses the dataset and DBAccess stored by the last SaveRecord_ItemCode call.
            /// </summary>
            public bool UpdateDBFS_ItemCode(string DBTableName)
            {
                // Save Table into JobMaster.ItemCode Table

                bool result = false;
                try
                {
                    SetAdapterCommand_ItemCode(DBTableName);

                    switch (DBPara.DBType)
                    {
                        case "MSSQL":
                            // The adapter goes through the table's rows by row state: Added rows
                            // run InsertCommand, Modified rows run UpdateCommand and Deleted rows
                            // run DeleteCommand. It then accepts the changes on each saved row. An
                            // update or delete that affects no row throws a concurrency exception,
                            // which the catch handles.
                            CDS_MSSQLDBAdapter.Update(DBDataset, DBTableName);
                            break;
                        case "MYSQL":
                            break;
                        default:
                            break;
                    }
                    result = true;

                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Container Adapter");
                }
                return result;
            }

            /// <summary>
            /// Builds the three commands for the MSSQL type only; for any other type the adapter is
            /// left unchanged.
            /// </summary>
            private void SetAdapterCommand_ItemCode(string DBTableName)
            {
                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        #region MSSQL Adapter Update

                        SqlCommand InsertCommand = new SqlCommand();

                        // The table name is joined into the SQL text. All values go in as
                        // parameters, each filled from the row column named as its source column.
                        InsertCommand.CommandText = "INSERT INTO " + DBTableName +
                            " (BranchID, Job_No, Line_No, IC1_Type, IC1_HS, " +
                            " IC2_Type, IC2_HS, IC3_Type, IC3_HS, IC4_Type, " +
                            " IC4_HS, IC5_Type, IC5_HS ) VALUES (@BranchID, @Job_No, @Line_No, @IC1_Type, @IC1_HS, " +
                            " @IC2_Type, @IC2_HS, @IC3_Type, @IC3_HS, @IC4_Type, @IC4_HS, @IC5_Type, @IC5_HS )";
                        SetMSSQLDBAdapter_ItemCode(ref InsertCommand);
                        CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;


                        SqlCommand UpdateCommand = new SqlCommand();

                        // Every column is set from the row, key columns included. The WHERE clause
                        // finds the row by the three @Original parameters.
                        UpdateCommand.CommandText = "UPDATE " + DBTableName +
                            " SET Job_No=@Job_No, Line_No=@Line_No,"+ 
                            " IC1_Type=@IC1_Type, IC1_HS=@IC1_HS,"+
                            " IC2_Type=@IC2_Type, IC2_HS=@IC2_HS, "+
                            " IC3_Type=@IC3_Type, IC3_HS=@IC3_HS,BranchID=@BranchID,"+
                            " IC4_Type=@IC4_Type, IC4_HS=@IC4_HS,"+
                            " IC5_Type=@IC5_Type, IC5_HS=@IC5_HS"+
                            " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and"+
                            " Line_No=@OriginalLine_No) ";
                        SetMSSQLDBAdapter_ItemCode(ref UpdateCommand);
                        CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                        SqlCommand DeleteCommand = new SqlCommand();

                        DeleteCommand.CommandText = " DELETE FROM " + DBTableName +
                            " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and "+
                            " Line_No =@OriginalLine_No) ";

                        SetMSSQLDBAdapter_ItemCode(ref DeleteCommand);
                        CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                        #endregion
                        break;
                    case "MYSQL":
                        break;
                }
            }

            /// <summary>
            /// Attaches the same sixteen parameters to the insert, update and delete commands, even
            /// where the command text names only some of them.
            /// </summary>
            private void SetMSSQLDBAdapter_ItemCode(ref SqlCommand cmd)
            {
                // Set Database Command ----------------------------------------------
                cmd.Parameters.Clear();
                // The connection comes from DBAccess, so DBAccess must be set before the commands
                // are built. SaveRecord_ItemCode sets it first.
                cmd.Connection = DBAccess.MSSQLConnection;
                cmd.CommandType = CommandType.Text;

                // The last argument of each parameter is the source column; the adapter copies
                // that column's value from the row when it runs the command.
                cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
                cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
                cmd.Parameters.Add(new SqlParameter("@Line_No", SqlDbType.Char, 4, "Line_No"));
                cmd.Parameters.Add(new SqlParameter("@IC1_Type", SqlDbType.Char, 2, "IC1_Type"));
                cmd.Parameters.Add(new SqlParameter("@IC1_HS", SqlDbType.Char, 10, "IC1_HS"));
                cmd.Parameters.Add(new SqlParameter("@IC2_Type", SqlDbType.Char, 2, "IC2_Type"));
                cmd.Parameters.Add(new SqlParameter("@IC2_HS", SqlDbType.Char, 10, "IC2_HS"));
                cmd.Parameters.Add(new SqlParameter("@IC3_Type", SqlDbType.Char, 2, "IC3_Type"));
                cmd.Parameters.Add(new SqlParameter("@IC3_HS", SqlDbType.Char, 10, "IC3_HS"));
                cmd.Parameters.Add(new SqlParameter("@IC4_Type", SqlDbType.Char, 2, "IC4_Type"));
                cmd.Parameters.Add(new SqlParameter("@IC4_HS", SqlDbType.Char, 10, "IC4_HS"));
                cmd.Parameters.Add(new SqlParameter("@IC5_Type", SqlDbType.Char, 2, "IC5_Type"));
                cmd.Parameters.Add(new SqlParameter("@IC5_HS", SqlDbType.Char, 10, "IC5_HS"));
                cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
                cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
                cmd.Parameters.Add(new SqlParameter("@OriginalLine_No", SqlDbType.Char, 4, "Line_No"));

            }
        }
	}
}
