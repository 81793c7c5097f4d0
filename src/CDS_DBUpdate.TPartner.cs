/*
 * Reads and writes the business partner rows of a job, keyed on BranchID, Job_No and Type.
 * GetRecord_TPartnerInfo finds a row in a DataSet table and turns it into a FieldName_TPartner
 * through UpdateFieldName_Partner. SaveRecord_BusinessPartner edits one row, then
 * UpdateBPType_BusinessPartner rebuilds the adapter commands and sends the table's pending
 * changes. DeleteBPType_BusinessPartner only sends changes already made in a given dataset. All of
 * them use the mode, dataset, DBAccess, table name and adapter fields of the outer CDS_DBUpdate.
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
        #region [Method Sectioon] 02. Get DB Record

        /// <summary>
        /// Get One Record From Partner
        /// </summary>
        public FieldName_TPartner GetRecord_TPartnerInfo(string BPType, CDS_MainKey MainKey, DataSet DBDataset, string pTableName)
        {
            // Get TPORT information from JobMaster

            // BPType  : Local /Oversea / Declaration

            string str = "";
            DataRow dr = null;
            FieldName_TPartner PartnerInfo = new FieldName_TPartner();
            // When no row matches, the method returns this initialised struct.
            Init_FieldName.TPartnerDetail(ref PartnerInfo);

            string DBTableName = pTableName;
            // Job_No and BranchID are trimmed and BPType is not. For Job_No 'J001', BranchID 'KL'
            // and type 'A', the filter reads Job_No='J001' and  BranchID ='KL' and  Type ='A'.
            str = "Job_No='" + FilterValue(MainKey.Job_No.Trim()) +
                "' and  BranchID ='" + FilterValue(MainKey.BranchID.Trim()) +
                "' and  Type ='" + FilterValue(BPType) + "'";
            // The table is looked up in the DBDataset parameter, not in the field of the same
            // name. For a missing table, Tables[...] returns null and Select throws to the caller,
            // because this method has no try.
            DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
            if (drs.Length > 0)
            {
                dr = drs[0];
                // UpdateFieldName_Partner builds a new struct, which replaces the initialised one.
                PartnerInfo = UpdateFieldName_Partner(dr);

            }
            return PartnerInfo;
        }

        #endregion

        #region [Method Sectioon] 03. Save DB Record

        /// <summary>
        /// Save New Record of Business Partner
        /// </summary>

        private void SaveTableRow_BusinessPartner(DataRow dr, FieldName_TPartner PartnerFields)
        {

            // Each value is trimmed. A null string field throws here, and the catch in
            // SaveRecord_BusinessPartner reports it.
            dr["BranchID"] = PartnerFields.BranchID.ToString().Trim();
            dr["Job_No"] = PartnerFields.Job_No.ToString().Trim();
            // A partner row holds one BP_Type per job, and that type together with BranchID and
            // Job_No forms the key used by the update and delete commands.
            dr["Type"] = PartnerFields.BP_Type.ToString().Trim();
            dr["Name"] = PartnerFields.Name.ToString().Trim();
            dr["ADDRESS1"] = PartnerFields.Address1.ToString().Trim();
            dr["ADDRESS2"] = PartnerFields.Address2.ToString().Trim();
            dr["ADDRESS3"] = PartnerFields.Address3.ToString().Trim();
            dr["ROC_NO"] = PartnerFields.ROC_No.ToString().Trim();
            dr["Agent_Code"] = PartnerFields.Agent_Code.ToString().Trim();
        }

        /// <summary>
        /// Update Record to Database . Insert , Update or Delete
        /// </summary>
        public bool SaveRecord_BusinessPartner(string sEntryMode, ref DataSet pDataSet, DBMethods pDBAccess, string pTableName, FieldName_TPartner PartnersFields)
        {
            bool result = false;
            DataRow dr = null;

            string str = "";
            // The mode is stored exactly as passed, with no trim or upper-casing. Only NEW and
            // DELETE in capitals select those branches; 'new' is handled as update-or-add.
            EntryMode = sEntryMode;
            DBAccess = pDBAccess;
            DBDataset = pDataSet;
            // This save sets the shared DBTableName field, and UpdateBPType_BusinessPartner
            // receives it as its argument.
            DBTableName = pTableName;

            try
            {
                #region 01. Prepare Data into Datase
                if (EntryMode == "NEW")
                {
                    dr = DBDataset.Tables[DBTableName].NewRow();
                    SaveTableRow_BusinessPartner(dr, PartnersFields);

                    DBDataset.Tables[DBTableName].Rows.Add(dr);
                }
                else
                {
                    // DELETE removes the matched row and adds none; any other mode updates the
                    // matched row or adds one.
                    str = "Job_No ='" + FilterValue(PartnersFields.Job_No.Trim()) + "' and  BranchID ='" + FilterValue(PartnersFields.BranchID.Trim()) + "' and  Type ='" + FilterValue(PartnersFields.BP_Type.Trim()) + "'";
                    // All three key values are trimmed before FilterValue, so a BranchID of ' KL '
                    // is passed on as 'KL'.
                    DataRow[] drs = DBDataset.Tables[DBTableName].Select(str);
                    if (drs.Length > 0)
                    {
                        dr = drs[0];
                        if (EntryMode == "DELETE")
                        {
                            dr.Delete();
                        }
                        else
                        {
                            SaveTableRow_BusinessPartner(dr, PartnersFields);
                        }
                    }
                    else
                    {
                        if (EntryMode != "DELETE")
                        {
                            dr = DBDataset.Tables[DBTableName].NewRow();
                            SaveTableRow_BusinessPartner(dr, PartnersFields);
                            DBDataset.Tables[DBTableName].Rows.Add(dr);
                        }
                    }
                }
                #endregion

                #region 02. Save Data to DB
                if (!UpdateBPType_BusinessPartner(DBTableName))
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
                // Exceptions from the table work end here. Adapter errors are reported inside
                // UpdateBPType_BusinessPartner and come back as false.
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Business Partner");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Works on the DBDataset and DBAccess fields, so it must follow a save that set them.
        /// </summary>
        private bool UpdateBPType_BusinessPartner(string DBTableName)
        {
            bool result = false;
            try
            {
                SetBusinessPartner_AdapterCommand(DBTableName);

                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Runs an insert, update or delete for each row by its state. It throws if
                        // an update or delete affects no row, and the catch turns that into false.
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
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update BP Adapter");
            }
            return result;
        }

        private void SetBusinessPartner_AdapterCommand(string DBTableName)
        {
            switch (DBPara.DBType)
            {
                case "MSSQL":
                    #region MSSQL Adapter Update

                    SqlCommand InsertCommand = new SqlCommand();
                    // Ten columns are inserted, each filled from the row column named in the
                    // matching parameter.
                    InsertCommand.CommandText = "INSERT INTO " + DBTableName + " (BranchID, Job_No, " +
                                                                  "Type, Name, Address1, Address2, Address3, Org_Type, ROC_No, Agent_Code) VALUES  (@BranchID, @Job_No, " +
                                                                   "@Type, @Name, @Address1,  @Address2, @Address3, @Org_Type, @ROC_No, @Agent_Code)";
                    SetBPFields_MSSQLDBAdapter(ref InsertCommand);
                    CDS_MSSQLDBAdapter.InsertCommand = InsertCommand;

                    SqlCommand UpdateCommand = new SqlCommand();
                    // The SET list can change Type and Job_No. The WHERE clause still finds the
                    // stored row, because the @Original parameters read the row's original values.
                    UpdateCommand.CommandText = "UPDATE " + DBTableName + " SET Job_No=@Job_No, " +
                                   "Type=@Type, Name=@Name, Address1=@Address1, " +
                                   " Address2=@Address2,Address3=@Address3,Org_Type=@Org_Type, " +
                                   " ROC_No=@ROC_No, Agent_Code=@Agent_Code " +
                                   " WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and Type = @OriginalType) ";
                    SetBPFields_MSSQLDBAdapter(ref UpdateCommand);
                    CDS_MSSQLDBAdapter.UpdateCommand = UpdateCommand;

                    SqlCommand DeleteCommand = new SqlCommand();
                    // The row is deleted by its original key values; for a row marked Deleted,
                    // these are the values it had when last loaded or accepted.
                    DeleteCommand.CommandText = "DELETE FROM " + DBTableName + " " +
                                                   "WHERE (Job_No = @OriginalJob_No and BranchID = @OriginalBranchID and Type = @OriginalType) ";
                    SetBPFields_MSSQLDBAdapter(ref DeleteCommand);
                    CDS_MSSQLDBAdapter.DeleteCommand = DeleteCommand;

                    #endregion
                    break;
                case "MYSQL":
                    break;
            }


        }

        /// <summary>
        /// Builds thirteen parameters for all three commands on DBAccess's connection, so DBAccess
        /// must be set first.
        /// </summary>
        private void SetBPFields_MSSQLDBAdapter(ref SqlCommand cmd)
        {
            // Set Database Command ----------------------------------------------
            cmd.Parameters.Clear();
            cmd.Connection = DBAccess.MSSQLConnection;
            cmd.CommandType = CommandType.Text;

            // Each parameter reads its value from the row column named as its last argument.
            cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@Type", SqlDbType.Char, 1, "Type"));
            cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.Char, 35, "Name"));
            cmd.Parameters.Add(new SqlParameter("@Address1", SqlDbType.Char, 35, "Address1"));
            cmd.Parameters.Add(new SqlParameter("@Address2", SqlDbType.Char, 35, "Address2"));
            cmd.Parameters.Add(new SqlParameter("@Address3", SqlDbType.Char, 35, "Address3"));
            cmd.Parameters.Add(new SqlParameter("@Org_Type", SqlDbType.Char, 1, "Org_Type"));
            cmd.Parameters.Add(new SqlParameter("@ROC_No", SqlDbType.Char, 17, "ROC_No"));
            cmd.Parameters.Add(new SqlParameter("@Agent_Code", SqlDbType.Char, 6, "Agent_Code"));
            // SourceVersion Original makes these three parameters take the values the row had when
            // it was loaded or last accepted, so a key edited in memory still finds the old
            // database row. Example: if Type changes from A to B, the update runs WHERE Type =
            // 'A'.
            cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No") { SourceVersion = DataRowVersion.Original });
            cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID") { SourceVersion = DataRowVersion.Original });
            cmd.Parameters.Add(new SqlParameter("@OriginalType", SqlDbType.Char, 1, "Type") { SourceVersion = DataRowVersion.Original });
        }
        #endregion

        /// <summary>
        /// Update JobMater.TPart Record to Database . Delete
        /// </summary>
        /// <param name="pDBDataset"></param>
        /// <param name="pDBAccess"></param>
        /// <param name="pTableName"></param>
        /// <returns></returns>
        public bool DeleteBPType_BusinessPartner(DataSet pDBDataset, DBMethods pDBAccess, string pTableName)
        {
            // Sends the changes already made in the table of pDBDataset and edits no rows itself,
            // so the caller must already have marked the rows to remove as Deleted. Added or
            // Modified rows in that table are also sent, as inserts or updates.
            bool result = false;
            // The shared DBTableName and DBAccess fields are overwritten, but the DBDataset field
            // is not; the adapter works on pDBDataset directly.
            DBTableName = pTableName;
            DBAccess = pDBAccess;

            try
            {
                #region 02. Save Data to DB
                SetBusinessPartner_AdapterCommand(DBTableName);

                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // A delete that affects no row throws a concurrency exception; it is
                        // caught below and the method returns false.
                        CDS_MSSQLDBAdapter.Update(pDBDataset, DBTableName);
                        break;
                    case "MYSQL":
                        break;
                    default:
                        break;
                }
                result = true;

                #endregion
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Source + "\n" + ex.Message, "Update BP Adapter");
             }
            return result;
        }


	}
}
