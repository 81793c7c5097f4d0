/*
 * Holds the state shared by the save methods of the outer CDS_DBUpdate, and the code for cargo
 * invoice, work note, partner and container rows. The UpdateFieldName_ methods turn one DataRow
 * into a field struct. Each save pair edits one row of a DataSet table, then rebuilds the
 * adapter's insert, update and delete commands and sends the table's pending changes to SQL
 * Server. The entry mode, dataset, DBAccess, table name and adapter fields are set by each save
 * call, and the update that follows it reads them. Errors during a save are shown in a message box
 * and reported as false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.Library.DBComponents;
using static SolvoRio.IXNEDEX.CDSuite.DBUpdate.Update_CDS1Table;



namespace SolvoRio.IXNEDEX.CDSuite
{
    public partial class CDS_DBUpdate
    {
        #region Attributes Field

        /// <summary>
        /// Set by each save call. SaveRecord_ContainerInfo upper-cases and trims the mode, while
        /// SaveRecord_WorkNoteDetails stores it as passed.
        /// </summary>
        private string EntryMode = "";
        /// <summary>
        /// After a save this points to the caller's dataset. Each UpdateDBFS_ method works on
        /// whatever dataset the last save stored here.
        /// </summary>
        private DataSet DBDataset = new DataSet();
        /// <summary>
        /// Supplies MSSQLConnection for every command the shared adapter runs.
        /// </summary>
        private DBMethods DBAccess = new DBMethods();
        /// <summary>
        /// Only some saves set this field; the container and work note saves use a local variable
        /// of the same name instead.
        /// </summary>
        private string DBTableName;
        /// <summary>
        /// One adapter is shared by all sections. Each update replaces its three commands before
        /// running, so the commands left on it belong to the last table saved.
        /// </summary>
        private SqlDataAdapter CDS_MSSQLDBAdapter = new SqlDataAdapter();

        #endregion
        #region "Method Section"

        #region 05. Maintenance Data Methods
        /// <summary>
        /// Define CDSDBUpdate method to Fill Record from RecordSets to FieldName
        /// </summary>
        #region 02.Get database value
        public FieldName_CargoInvoice UpdateFieldName_CargoInvoice(DataRow dr)
        {
            // Numeric columns go through Convert.ToDecimal, which throws on DBNull. A row with an
            // empty quantity, weight, measurement, rate or value therefore fails here, and the
            // exception reaches the caller. BranchID, Job_No and Marking_details are not trimmed;
            // the other text fields are, and a DBNull text value reads as an empty string.
            return new FieldName_CargoInvoice
            {
                BranchID = dr["BranchID"].ToString(),
                Job_No = dr["Job_No"].ToString(),
                CargoClass = dr["CARGO_CLASS"].ToString().Trim(),
                CargoDesc1 = dr["CARGO_DESC1"].ToString().Trim(),
                CargoDesc2 = dr["CARGO_DESC2"].ToString().Trim(),
                PackageNo = Convert.ToDecimal(dr["PACKAGE_QTY"]),
                PackageType = dr["PACKAGE_TYPE"].ToString().Trim(),
                Grs_Weight = Convert.ToDecimal(dr["GROSS_WEIGHT"]),
                Grs_Unit = dr["GW_UNIT"].ToString().Trim(),
                Volume = Convert.ToDecimal(dr["MEASUREMENT"]),
                Volume_Unit =dr["MEASUREMENT_UNIT"].ToString().Trim(),
                Invoice_No = dr["INVOICE_NO"].ToString().Trim(),
                Currency = dr["INVOICE_CURR"].ToString().Trim(),
                Exchange_Rate =Convert.ToDecimal(dr["INVOICE_EXRATE"]),
                Invoice_Value =Convert.ToDecimal(dr["INVOICE_VALUE"]),
                Incoterm =dr["INVOICE_TERM"].ToString().Trim(),
                Pay_Country =dr["PAY_COUNTRY"].ToString().Trim(),
                Marking =dr["Marking_details"].ToString()

            };


        }
        /// <summary>
        /// Every amount and exchange rate is read with Convert.ToDecimal, so a DBNull in any of
        /// them throws to the caller. BranchID and Job_No stay untrimmed, while the other text
        /// fields are trimmed.
        /// </summary>
        public FieldName_WorkingNote UpdateFieldName_WorkNote(DataRow dr)
        {
            return new FieldName_WorkingNote
            {
                BranchID = dr["BranchID"].ToString(),
                Job_No = dr["Job_No"].ToString(),
                WN_Port_Amount = Convert.ToDecimal(dr["Port_Amout"]),
                WN_Port_Currency =dr["PORT_CURR"].ToString().Trim(),
                WN_Port_ExRate = Convert.ToDecimal(dr["PORT_EXRATE"]),
                WN_Freight_Amount = Convert.ToDecimal(dr["FREIGHT_AMOUNT"]),
                WN_Freight_Use = dr["FREIGHT_USE"].ToString().Trim(),
                WN_Freight_Currency = dr["FREIGHT_CURR"].ToString().Trim(),
                WN_Freight_ExRate = Convert.ToDecimal(dr["FREIGHT_EXRATE"]),
                WN_Freight_Type = dr["FREIGHT_INCOTERM"].ToString().Trim(),

                WN_Insurance_Amount = Convert.ToDecimal(dr["INSURANCE_AMOUNT"]),
                WN_Insurance_Currency = dr["INSURANCE_CURR"].ToString().Trim(),
                WN_Insurance_Use = dr["INSURANCE_USE"].ToString().Trim(),
                WN_Insurance_ExRate = Convert.ToDecimal(dr["INSURANCE_EXRATE"]),
                WN_Insurance_Type = dr["INSURANCE_INCOTERM"].ToString().Trim(),

                WN_Other_Amount = Convert.ToDecimal(dr["OTHERS_AMOUNT"]),
                WN_Other_Currency = dr["OTHERS_CURR"].ToString().Trim(),
                WN_Other_ExRate = Convert.ToDecimal(dr["OTHERS_EXRATE"])

            };

        }
        /// <summary>
        /// GetRecord_TPartnerInfo uses this for a matched partner row. BranchID is the only field
        /// not trimmed, so any trailing spaces from the column stay in it.
        /// </summary>
        public FieldName_TPartner UpdateFieldName_Partner(DataRow dr)
        {
            return new FieldName_TPartner
            {
                BranchID = dr["BranchID"].ToString(),
                Job_No = dr["Job_No"].ToString().Trim(),
                Name = dr["NAME"].ToString().Trim(),
                BP_Type = dr["TYPE"].ToString().Trim(),
                Address1 = dr["Address1"].ToString().Trim(),
                Address2 = dr["Address2"].ToString().Trim(),
                Address3 = dr["Address3"].ToString().Trim(),
                ROC_No = dr["ROC_No"].ToString().Trim(),
                Agent_Code = dr["Agent_Code"].ToString().Trim()

             };
        }

        /// <summary>
        /// Every field is trimmed, and a DBNull value reads as an empty string, so no column value
        /// here can cause a conversion error.
        /// </summary>
        public FieldName_Container UpdateFieldName_ContainerInfo(DataRow dr)
        {
            return new FieldName_Container
            {
                BranchID = dr["BranchID"].ToString().Trim(),
                Job_No = dr["Job_No"].ToString().Trim(),
                CTNo = dr["CT_NO"].ToString().Trim(),
                CTSize = dr["CT_SIZE"].ToString().Trim(),
                CTStatus = dr["CT_STATUS"].ToString().Trim(),
                CTType = dr["CT_TYPE"].ToString().Trim(),
            };
        }
        #endregion
        #region 03.Save database value
        /// <summary>
        /// Save One Record of Container
        /// </summary>

        private void SaveTableRow_ContainerInfo(DataRow dr, FieldName_Container ContainerInfo)
        {

            // Every value is trimmed. A null string in the struct throws here, and the catch in
            // SaveRecord_ContainerInfo reports it.
            dr["BranchID"] = ContainerInfo.BranchID.ToString().Trim();
            dr["Job_No"] = ContainerInfo.Job_No.ToString().Trim();
            dr["CT_No"] = ContainerInfo.CTNo.ToString().Trim();
            dr["CT_Type"] = ContainerInfo.CTType.ToString().Trim();
            dr["CT_SIZE"] = ContainerInfo.CTSize.ToString().Trim();
            dr["CT_STATUS"] = ContainerInfo.CTStatus.ToString().Trim();

        }


        /// <summary>
        /// Update Record to Database . Insert , Update or Delete
        /// </summary>
        public bool SaveRecord_ContainerInfo(string sEntryMode, ref DataSet pDBDataset, DBMethods pDBAccess, string pDBTableName, FieldName_Container ContainerInfo)
        {
            bool result = false;
            DataRow dr = null;
            // This is evaluated before the try, so a null mode throws to the caller instead of
            // showing a message.
            EntryMode = sEntryMode.ToUpper().Trim();
            DBDataset = pDBDataset;
            DBAccess = pDBAccess;
            // A local name hides the DBTableName field, which keeps its earlier value.
            string DBTableName = pDBTableName;

            try
            {
                #region 01. Prepare Data into Datase
                // NEW always appends, so the same container saved twice as NEW gives two Added
                // rows and two inserts.
                if (EntryMode == "NEW")
                {
                    // For a table missing from the dataset, Tables[...] returns null; the
                    // exception is caught and the save returns false.
                    dr = DBDataset.Tables[DBTableName].NewRow();
                    SaveTableRow_ContainerInfo(dr, ContainerInfo);
                    DBDataset.Tables[DBTableName].Rows.Add(dr);
                }
                else
                {
                    // The key is Job_No, BranchID and CT_No. DELETE mode removes the container found.
                    string str = "Job_No='" + FilterValue(ContainerInfo.Job_No.Trim()) + "' AND BranchID='" + FilterValue(ContainerInfo.BranchID) + "' AND  CT_No ='" + FilterValue(ContainerInfo.CTNo) + "'";
                    // Example: Job_No 'J001', BranchID 'KL' and CTNo 'ABCU1234567' give
                    // Job_No='J001' AND BranchID='KL' AND  CT_No ='ABCU1234567'. Only Job_No is
                    // trimmed before FilterValue.
                    DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                    if (drs.Length != 0)
                    {
                        // Only the first match is changed or removed.
                        dr = drs[0];
                        if (EntryMode == "DELETE")
                        {
                            // An Added row that was never saved is removed at once; a loaded row
                            // is marked Deleted for DeleteCommand.
                            dr.Delete();
                        }
                        else
                        {
                            SaveTableRow_ContainerInfo(dr, ContainerInfo);
                        }
                    }
                    else
                    {
                        // When nothing matches, DELETE does nothing, but the update below still
                        // runs.
                        if (EntryMode != "DELETE")
                        {
                            dr = DBDataset.Tables[DBTableName].NewRow();
                            SaveTableRow_ContainerInfo(dr, ContainerInfo);
                            DBDataset.Tables[DBTableName].Rows.Add(dr);
                        }
                    }
                }
                #endregion

                #region 02. Update to database
                // Sends every pending change in the table, including edits from earlier calls that
                // were never sent.
                if (!UpdateDBFS_ContainerInfo(DBTableName))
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
                // Errors from preparing the row end here. Adapter errors are shown inside
                // UpdateDBFS_ContainerInfo and come back as false.
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Container");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// This method is public, so it may be called alone. It then uses the dataset and DBAccess
        /// from the last save of any section on this instance.
        /// </summary>
        public bool UpdateDBFS_ContainerInfo(string DBTableName)
        {
            // Save Table into JobMaster.Container Table

            bool result = false;
            try
            {
                // The commands are rebuilt first so that they use the current DBAccess connection
                // and the given table.
                SetContainer_AdapterCommand(DBTableName);

                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Runs InsertCommand, UpdateCommand or DeleteCommand for each row by its
                        // state and accepts the saved rows. It throws if an update or delete
                        // affects no row, and the catch turns that into false.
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

        /// <summary>
        /// Only MSSQL gets commands; other types leave the shared adapter as it was.
        /// </summary>
        private void SetContainer_AdapterCommand(string DBTableName)
        {
            switch (DBPara.DBType)
            {
                case "MSSQL":
                    #region MSSQL Adapter Update

                    SqlCommand InsertCommand = new SqlCommand();
                    InsertCommand.CommandText = "INSERT INTO " + DBTableName + " (BranchID, Job_No, CT_NO, CT_TYPE, CT_SIZE, CT_STATUS) VALUES " +
                        "(@BranchID, @Job_No, @CT_NO, @CT_TYPE, @CT_SIZE, " +
                        " @CT_STATUS)";
                    SetContainerFields_MSSQLDBAdapter(ref InsertCommand);
                    CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;

                    SqlCommand UpdateCommand = new SqlCommand();
                    // The row is found by the three @Original key parameters.
                    UpdateCommand.CommandText = "UPDATE " + DBTableName + " SET Job_No=@Job_No, CT_NO=@CT_NO, CT_TYPE=@CT_TYPE, CT_SIZE=@CT_SIZE, " +
                        " CT_STATUS=@CT_STATUS " +
                        " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and " +
                        " CT_NO=@OriginalCT_NO) ";

                    SetContainerFields_MSSQLDBAdapter(ref UpdateCommand);
                    CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                    SqlCommand DeleteCommand = new SqlCommand();
                    // Deletes by the same three-part key.
                    DeleteCommand.CommandText = " DELETE FROM " + DBTableName + " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and " +
                        " CT_NO =@OriginalCT_NO) ";
                    SetContainerFields_MSSQLDBAdapter(ref DeleteCommand);
                    CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                    #endregion
                    break;
                case "MYSQL":
                    break;
            }
        }


        /// <summary>
        /// Attaches nine parameters to each command and takes the connection from DBAccess, so
        /// DBAccess must be set before this runs.
        /// </summary>
        private void SetContainerFields_MSSQLDBAdapter(ref SqlCommand cmd)
        {
            // Set Database Command ----------------------------------------------
            cmd.Parameters.Clear();
            cmd.Connection = DBAccess.MSSQLConnection;
            cmd.CommandType = CommandType.Text;
            // The last argument of each parameter names the row column that the adapter copies the
            // value from.
            cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@CT_NO", SqlDbType.Char, 17, "CT_NO"));
            cmd.Parameters.Add(new SqlParameter("@CT_TYPE", SqlDbType.Char, 1, "CT_TYPE"));
            cmd.Parameters.Add(new SqlParameter("@CT_SIZE", SqlDbType.Char, 4, "CT_SIZE"));
            cmd.Parameters.Add(new SqlParameter("@CT_STATUS", SqlDbType.Char, 4, "CT_STATUS"));
            // The @Original parameters read from the same key columns as the plain ones.
            cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@OriginalCT_NO", SqlDbType.Char, 17, "CT_NO"));
        }


        /// <summary>
        /// Save One Record of Work Note
        /// </summary>

        private void SaveTableRow_WorkNoteDetails(DataRow dr, FieldName_WorkingNote WorkNoteInfo)
        {

            // Only the two key values are trimmed; the currencies and the use and incoterm codes
            // are stored exactly as given.
            dr["BranchID"] = WorkNoteInfo.BranchID.ToString().Trim();
            dr["Job_No"] = WorkNoteInfo.Job_No.ToString().Trim();

            // Amounts and exchange rates are stored as the struct's values, with no conversion.
            dr["Port_Amout"] = WorkNoteInfo.WN_Port_Amount;
            dr["PORT_CURR"] = WorkNoteInfo.WN_Port_Currency;
            dr["PORT_EXRATE"] = WorkNoteInfo.WN_Port_ExRate;

            dr["FREIGHT_AMOUNT"] = WorkNoteInfo.WN_Freight_Amount;
            dr["FREIGHT_CURR"] = WorkNoteInfo.WN_Freight_Currency;
            dr["FREIGHT_EXRATE"] = WorkNoteInfo.WN_Freight_ExRate;

            dr["FREIGHT_USE"] = WorkNoteInfo.WN_Freight_Use;
            dr["FREIGHT_INCOTERM"] = WorkNoteInfo.WN_Freight_Type;

            dr["INSURANCE_AMOUNT"] = WorkNoteInfo.WN_Insurance_Amount;
            dr["INSURANCE_CURR"] = WorkNoteInfo.WN_Insurance_Currency;
            dr["INSURANCE_EXRATE"] = WorkNoteInfo.WN_Insurance_ExRate;

            dr["INSURANCE_USE"] = WorkNoteInfo.WN_Insurance_Use;
            dr["INSURANCE_INCOTERM"] = WorkNoteInfo.WN_Insurance_Type;

            dr["OTHERS_AMOUNT"] = WorkNoteInfo.WN_Other_Amount;
            dr["OTHERS_CURR"] = WorkNoteInfo.WN_Other_Currency;
            dr["OTHERS_EXRATE"] = WorkNoteInfo.WN_Other_ExRate;
        }

        /// <summary>
        /// Update Record to Database . Insert , Update or Delete
        /// </summary>
        public bool SaveRecord_WorkNoteDetails(string sEntryMode, ref DataSet sDBDataset, DBMethods sDBAccess, string pTableName, FieldName_WorkingNote WorkNoteInfo)
        {
            bool result = false;
            DataRow dr = null;
            // The mode is stored as passed, with no trim or upper-casing. Only NEW and DELETE in
            // capitals select those branches; 'new' is handled as update-or-add.
            EntryMode = sEntryMode;
            DBDataset = sDBDataset;
            DBAccess = sDBAccess;
            // A local table name hides the DBTableName field.
            string DBTableName = pTableName;
            try
            {
                #region 01. Prepare Data into Datase
                // NEW appends without a lookup, so a second NEW for the same job adds a second
                // row.
                if (EntryMode == "NEW")
                {
                    dr = DBDataset.Tables[DBTableName].NewRow();
                    SaveTableRow_WorkNoteDetails(dr, WorkNoteInfo);

                    // The Added state makes the adapter insert this row.
                    DBDataset.Tables[DBTableName].Rows.Add(dr);
                }
                else
                {
                    // There is one work note per BranchID and Job_No; only the first matching row
                    // is changed, or removed in DELETE mode.
                    string str = "Job_No='" + FilterValue(WorkNoteInfo.Job_No.Trim()) + "' and  BranchID ='" + FilterValue(WorkNoteInfo.BranchID) + "'";
                    // Example: Job_No 'J001' and BranchID 'KL' give Job_No='J001' and  BranchID
                    // ='KL'. Only Job_No is trimmed before FilterValue.
                    DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                    if (drs.Length != 0)
                    {
                        dr = drs[0];
                        if (EntryMode == "DELETE")
                        {
                            // An Added row that was never saved disappears at once; a loaded row
                            // is marked Deleted so that DeleteCommand runs.
                            dr.Delete();
                        }
                        else
                        {
                            SaveTableRow_WorkNoteDetails(dr, WorkNoteInfo); // for update
                        }
                    }
                    else
                    {
                        // A work note not found in DELETE mode is skipped instead of being added.
                        if (EntryMode != "DELETE")
                        {
                            dr = DBDataset.Tables[DBTableName].NewRow();
                            SaveTableRow_WorkNoteDetails(dr, WorkNoteInfo);
                            DBDataset.Tables[DBTableName].Rows.Add(dr);
                        }
                    }

                }
                #endregion
                #region 02. Update to database
                // Sends all pending changes of the table, not just this work note.
                if (!UpdateDBFS_WorkNoteDetails(DBTableName))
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
                // Errors from preparing the row end here. Adapter errors are reported in
                // UpdateDBFS_WorkNoteDetails and come back as false.
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Work Note Details");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the DBDataset and DBAccess fields, so it must follow the save that set them.
        /// </summary>
        private bool UpdateDBFS_WorkNoteDetails(string DBTableName)
        {
            bool result = false;
            try
            {
                SetAdapterCommand_WorkNoteDetails(DBTableName);

                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Runs the command for each row's state. It throws if an update or delete
                        // affects no row, and the catch turns that into false.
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
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Invoice Details DB");
            }
            return result;
        }

        /// <summary>
        /// Only MSSQL gets commands; other types leave the shared adapter as it was.
        /// </summary>
        private void SetAdapterCommand_WorkNoteDetails(string DBTableName)
        {
            switch (DBPara.DBType)
            {
                case "MSSQL":
                    #region MSSQL Adapter Update

                    SqlCommand InsertCommand = new SqlCommand();
                    // Eighteen columns are inserted, the same set that
                    // SaveTableRow_WorkNoteDetails fills.
                    InsertCommand.CommandText = "INSERT INTO " + DBTableName + "(BranchID, Job_No, " +
                        " Port_Amout, PORT_CURR, " +
                        " PORT_EXRATE, " +

                        " FREIGHT_AMOUNT, FREIGHT_CURR, FREIGHT_EXRATE, FREIGHT_USE, FREIGHT_INCOTERM, " +
                        " INSURANCE_AMOUNT, INSURANCE_CURR, INSURANCE_EXRATE, INSURANCE_USE, INSURANCE_INCOTERM, " +

                        " OTHERS_AMOUNT, OTHERS_CURR , OTHERS_EXRATE " +
                        " ) VALUES (" +
                        " @BranchID, @Job_No, " +
                        " @Port_Amout, @PORT_CURR, " +
                        " @PORT_EXRATE, " +

                        " @FREIGHT_AMOUNT, @FREIGHT_CURR, @FREIGHT_EXRATE, @FREIGHT_USE, @FREIGHT_INCOTERM, " +
                        " @INSURANCE_AMOUNT, @INSURANCE_CURR, @INSURANCE_EXRATE, @INSURANCE_USE, @INSURANCE_INCOTERM, " +

                        " @OTHERS_AMOUNT, @OTHERS_CURR , @OTHERS_EXRATE " +
                        " )";
                    SetCmdParameter_WorkNoteDetails(ref InsertCommand);
                    CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;

                    SqlCommand UpdateCommand = new SqlCommand();
                    // Every column is rewritten, the two key columns included. The row is found by
                    // @OriginalBranchID and @OriginalJob_No.
                    UpdateCommand.CommandText = "UPDATE " + DBTableName +
                        " SET BranchID =@BranchID, Job_No =@Job_No, " +
                        " Port_Amout= @Port_Amout, PORT_CURR =@PORT_CURR, " +
                        " PORT_EXRATE= @PORT_EXRATE, " +

                        " FREIGHT_AMOUNT= @FREIGHT_AMOUNT, FREIGHT_CURR =@FREIGHT_CURR, " +
                        " FREIGHT_EXRATE=@FREIGHT_EXRATE, FREIGHT_USE= @FREIGHT_USE, FREIGHT_INCOTERM =@FREIGHT_INCOTERM, " +
                        " INSURANCE_AMOUNT= @INSURANCE_AMOUNT, INSURANCE_CURR =@INSURANCE_CURR, " +
                        " INSURANCE_EXRATE=@INSURANCE_EXRATE, INSURANCE_USE= @INSURANCE_USE, INSURANCE_INCOTERM =@INSURANCE_INCOTERM, " +

                        " OTHERS_AMOUNT= @OTHERS_AMOUNT, OTHERS_CURR =@OTHERS_CURR, OTHERS_EXRATE= @OTHERS_EXRATE" +

                        " WHERE (BranchID = @OriginalBranchID and Job_No = @OriginalJob_No) ";
                    SetCmdParameter_WorkNoteDetails(ref UpdateCommand);
                    CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                    SqlCommand DeleteCommand = new SqlCommand();
                    // Deletes by the same two-part key.
                    DeleteCommand.CommandText = "DELETE FROM " + DBTableName + " WHERE (BranchID = @OriginalBranchID and Job_No = @OriginalJob_No)";
                    SetCmdParameter_WorkNoteDetails(ref DeleteCommand);
                    CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                    #endregion
                    break;
                case "MYSQL":
                    break;
            }


        }

        /// <summary>
        /// Attaches twenty parameters to each command and takes the connection from DBAccess, so
        /// DBAccess must be set first.
        /// </summary>
        private void SetCmdParameter_WorkNoteDetails(ref SqlCommand cmd)
        {
            // Set Database Command ----------------------------------------------
            cmd.Parameters.Clear();
            cmd.Connection = DBAccess.MSSQLConnection;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));

            // Amounts and exchange rates are sent as Decimal parameters, each read from the row
            // column named as its last argument.
            cmd.Parameters.Add(new SqlParameter("@Port_Amout", SqlDbType.Decimal, 18, "Port_Amout"));
            cmd.Parameters.Add(new SqlParameter("@PORT_CURR", SqlDbType.Char, 3, "PORT_CURR"));
            cmd.Parameters.Add(new SqlParameter("@PORT_EXRATE", SqlDbType.Decimal, 18, "PORT_EXRATE"));

            cmd.Parameters.Add(new SqlParameter("@FREIGHT_AMOUNT", SqlDbType.Decimal, 18, "FREIGHT_AMOUNT"));
            cmd.Parameters.Add(new SqlParameter("@FREIGHT_CURR", SqlDbType.Char, 3, "FREIGHT_CURR"));
            cmd.Parameters.Add(new SqlParameter("@FREIGHT_EXRATE", SqlDbType.Decimal, 18, "FREIGHT_EXRATE"));
            cmd.Parameters.Add(new SqlParameter("@FREIGHT_USE", SqlDbType.Char, 0, "FREIGHT_USE"));
            cmd.Parameters.Add(new SqlParameter("@FREIGHT_INCOTERM", SqlDbType.Char, 3, "FREIGHT_INCOTERM"));
            cmd.Parameters.Add(new SqlParameter("@INSURANCE_AMOUNT", SqlDbType.Decimal, 18, "INSURANCE_AMOUNT"));
            cmd.Parameters.Add(new SqlParameter("@INSURANCE_CURR", SqlDbType.Char, 3, "INSURANCE_CURR"));
            cmd.Parameters.Add(new SqlParameter("@INSURANCE_EXRATE", SqlDbType.Decimal, 18, "INSURANCE_EXRATE"));
            cmd.Parameters.Add(new SqlParameter("@INSURANCE_USE", SqlDbType.Char, 0, "INSURANCE_USE"));
            cmd.Parameters.Add(new SqlParameter("@INSURANCE_INCOTERM", SqlDbType.Char, 3, "INSURANCE_INCOTERM"));

            cmd.Parameters.Add(new SqlParameter("@OTHERS_AMOUNT", SqlDbType.Decimal, 18, "OTHERS_AMOUNT"));
            cmd.Parameters.Add(new SqlParameter("@OTHERS_CURR", SqlDbType.Char, 3, "OTHERS_CURR"));
            cmd.Parameters.Add(new SqlParameter("@OTHERS_EXRATE", SqlDbType.Decimal, 18, "OTHERS_EXRATE"));

            // The two @Original parameters read from the same key columns as @BranchID and
            // @Job_No.
            cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
        }


        #endregion

        #endregion

        #endregion
    }
}
