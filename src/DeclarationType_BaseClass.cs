/*
 * Keeps one declaration-type record per branch and job, reading it from a loaded DataSet table and
 * writing it back through a SqlDataAdapter. Subclasses supply the row mapping (Update_FieldName,
 * SaveTableRow), the SQL text (Set_MSSQLString) and the command parameters
 * (SetSQLParameter_DBAdapter), while the base class chooses between editing and adding a row and
 * drives the adapter. SaveRecord_DBAdapter stores the dataset and connection helper in instance
 * fields that UpdateAdapter_DBType then reads, so UpdateAdapter_DBType works on whatever those
 * fields last held. DeleteRecords passes its dataset straight to the adapter instead. Only the
 * "MSSQL" database type reaches an adapter Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using SolvoRio.Library.DBComponents;
using SolvoRio.Library;
using SolvoRio.Library_Resources;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public abstract class DeclarationType_BaseClass
    {
        /// <summary>
        /// One adapter serves every save and delete of this instance; its insert, update and delete
        /// commands are rebuilt before each Update call.
        /// </summary>
        private SqlDataAdapter CDS_MSSQLDBAdapter = new SqlDataAdapter();
        /// <summary>
        /// Replaced by the caller's dataset in SaveRecord_DBAdapter; until then it is an empty
        /// DataSet with no tables.
        /// </summary>
        DataSet DBDataset = new DataSet();
        DBMethods DBAccess = new DBMethods();
        private string DBTableName;
        string EntryMode = "";
        Appl_MainKey CDS_Key = new Appl_MainKey();

        /// <summary>
        /// Holds three groups, GE, SP and STax, each a With_ flag plus its ExptType and RefNo; STax
        /// adds a station and a register date. BranchID and Job_No identify the record.
        /// </summary>
        public struct FieldName
        {
            public string   BranchID;
	        public string 	Job_No;
	        public bool 	With_GE;
	        public string   GE_ExptType;
	        public string   GE_RefNo ;
	        public bool 	With_SP;
	        public string   SP_ExptType ;
	        public string   SP_RefNo ;
            public bool 	With_STax ;
	        public string   STax_ExptType ;
	        public string   STax_RefNo ;
	        public string   STax_Station ;
	        public DateTime STax_RegisterDate ;
        }
        /********************** Update FieldName ******************/
        
        /*
            builds a FieldName from the given data row.
        */
        public abstract FieldName Update_FieldName(DataRow dr);
        
        /********************** Set SQLString Statment **********************/
        //no need call this method. it will be called by UpdateAdapter_DBType and DeleteRecords methods
        public abstract void Set_MSSQLString(string DBTableName);
		
        /********************* Save Table Row *************************/
        //this method be called by SaveRecord_DBAdapter method. user no need call this method(no control)

        public abstract void SaveTableRow(DataRow dr, FieldName DeclarationType_Info);

        /********************** SQL Parameter ***************************/
        /*
            no need call this method. it be inside the method.
            use this method is assign all the field ID to the SQL statement
        
        */
        public abstract void SetSQLParameter_DBAdapter(ref SqlCommand cmd, DBMethods DBAccess);

        /********************** Initialized FieldName Info ***********/
        /* 
            this method returns a FieldName with all the data cleared.
        */

        public FieldName Init_FieldName()
        {
            // new FieldName() leaves every string null and the date at DateTime.MinValue, so each
            // field is set explicitly to the blanks the rest of the code expects.
            FieldName FieldName_Temp = new FieldName();

            FieldName_Temp.BranchID = "";
            FieldName_Temp.Job_No = "";
            FieldName_Temp.With_GE = false;
            FieldName_Temp.GE_ExptType = "";
            FieldName_Temp.GE_RefNo = "";
            FieldName_Temp.With_SP = false;
            FieldName_Temp.SP_ExptType = "";
            FieldName_Temp.SP_RefNo = "";
            FieldName_Temp.With_STax = false;
            FieldName_Temp.STax_ExptType = "";
            FieldName_Temp.STax_RefNo = "";
            FieldName_Temp.STax_Station = "";
            FieldName_Temp.STax_RegisterDate = GlobalParameter.DefaultDate;

            return FieldName_Temp;
        }


        /**************************Check Job_No Exist or not ***************/

        public bool CheckRecordExist(Appl_MainKey CDSKey, DBMethods DBAccess)
        {
            bool DataExists = false;
            // Counts rows in the key's own table that match branch and job. A null BranchID or
            // Job_No becomes an empty string between the quotes, because EscapeQuote returns null
            // and string concatenation treats null as empty.
            string SelectString = "Select Count(Job_NO) from " + CDSKey.TableName
                                        + " where BranchID = '" + EscapeQuote(CDSKey.BranchID)
                                        + "' and Job_NO ='" + EscapeQuote(CDSKey.Job_No) + "'";

            // The boolean from DBAccess.FetchRecord is taken as the existence answer, and it
            // decides EDIT versus NEW in SaveRecord_DBAdapter.
            DataExists = DBAccess.FetchRecord(SelectString);

            return DataExists;
        }

        private static string EscapeQuote(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil and stays a single literal both
            // in SQL text and in DataTable.Select filter expressions.
            return value == null ? null : value.Replace("'", "''");
        }

        /***************************** Fetch Record Details *************************/ 
        public FieldName FetchRecord(Appl_MainKey MainKey, DataSet DBDataset)
        {
            string SelectString = "";
            DataRow dr = null;
            // This local shadows the DBTableName field, so reading a record leaves unchanged the
            // table that later saves use.
            string DBTableName = MainKey.TableName;

            FieldName FieldName_Temp = Init_FieldName();

            DataRow[] selectrows;

            // Key values are trimmed and their quotes doubled. Null values throw here.
            SelectString = " Job_No='" + EscapeQuote(MainKey.Job_No.Trim())
                            + "' and  BranchID ='" + EscapeQuote(MainKey.BranchID.Trim()) + "'";

            // Tables[name] returns null when the dataset lacks that table, and the Select call
            // then throws NullReferenceException.
            selectrows = DBDataset.Tables[DBTableName].Select(SelectString);

            // With no match, the blank FieldName from Init_FieldName is returned. With several
            // matches, only the first row is mapped.
            if (selectrows.Length > 0)
            {
                dr = selectrows[0];
                FieldName_Temp = Update_FieldName(dr);
            }

            return FieldName_Temp;
        }

        /***************************** Save Records *************************/
        public bool SaveRecord_DBAdapter(
                Appl_MainKey CDSKey,
                ref DataSet pDBDataset,
                DBMethods pDBAccess,
                FieldName FieldName_Info
                )
        {

            bool blnFlag = false;

            DataRow dr = null;
            // Caching the key, dataset and helper in fields lets UpdateAdapter_DBType and
            // SetSQLCommand_DBAdapter, which take only the table name, reach them.
            CDS_Key = CDSKey;
            // CDSKey.EntryMode must not be null, because ToUpper would throw here before the mode
            // is replaced below.
            EntryMode = CDSKey.EntryMode.ToUpper();
            DBDataset = pDBDataset;
            DBAccess = pDBAccess ;
            DBTableName = CDSKey.TableName;

            //if record exist, then mode = "EDIT" else mode = "NEW"
            bool SaveMode = CheckRecordExist(CDSKey, DBAccess);
            // The caller's mode is overridden by what the database holds: a count query that finds
            // the record makes this EDIT, and otherwise it is NEW.
            EntryMode = SaveMode ? "EDIT" : "NEW";

            try
            {
                if (!(EntryMode == "NEW"))
                {
                	
                    //------------------ Modify header info ------------------
                    string SelectString = "Job_No='" + EscapeQuote(CDSKey.Job_No.Trim())
                                            + "' and  BranchID ='" + EscapeQuote(CDSKey.BranchID.Trim()) + "'";

                    DataRow[] selectrows;
                    selectrows = DBDataset.Tables[DBTableName].Select(SelectString);

                    if (selectrows.Length > 0)
                    {
                        dr = selectrows[0];
                        SaveTableRow(dr, FieldName_Info);
                    }
                    else
                    {
                    	
                        // The database holds the record but the loaded table does not, so a fresh
                        // row is filled and added instead.
                        dr = DBDataset.Tables[DBTableName].NewRow();
                        SaveTableRow(dr, FieldName_Info);
                        DBDataset.Tables[DBTableName].Rows.Add(dr);
                    }

                }
                else
                {
                    // SaveTableRow only fills the NewRow. The row joins the table, as an added row
                    // for the adapter's InsertCommand, only after Rows.Add.
                    dr = DBDataset.Tables[DBTableName].NewRow();
                    SaveTableRow(dr, FieldName_Info);
                    DBDataset.Tables[DBTableName].Rows.Add(dr);

                }

                // A failure comes back as false rather than an exception, because
                // UpdateAdapter_DBType shows and swallows its own errors.
                bool ExecuteAdapter = UpdateAdapter_DBType(DBTableName);
                if (!ExecuteAdapter)
                {
                    blnFlag = false;
                
                }
                else
                {
                    blnFlag = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the row lookup or from SaveTableRow, such as a table missing from
                // the dataset, are shown to the user and turned into a false result.
                System.Windows.Forms.MessageBox.Show(ex.Source + "\n" + ex.Message, "Job Header");
                blnFlag = false;
            }

            return blnFlag;
        }
        /*
         * This Function use for Update Adapter and refresh the Adapter with the current status.
         * 
         * */
        public bool UpdateAdapter_DBType(string DBTableName)
        {
            bool blnFlag = false ;
            try
            {
                // Runs before the commands are built, because SetSQLCommand_DBAdapter reads the
                // SQLCmd_String text at the moment it creates them.
                Set_MSSQLString(DBTableName);
                SetSQLCommand_DBAdapter(DBTableName);
                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Update runs InsertCommand for added rows, UpdateCommand for modified
                        // rows and DeleteCommand for deleted rows of the named table in the
                        // DBDataset field.
                        CDS_MSSQLDBAdapter.Update(DBDataset, DBTableName);
                        break;
                    case "MYSQL":
                        break;
                }
                // Set to true for any DBType that reaches this line without an exception,
                // including one that matches neither case.
                blnFlag = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Source + "\n" + ex.Message, "Update Warehouse Adapter");
            }

            return blnFlag;
        }

        /*
         * This function used to encapsulate the SQLCommand with cmd.Parameters.Add
         * 
         * */
        private void SetSQLCommand_DBAdapter(string DBTableName)
        {
            SqlCommand MSSQLCmd;

            switch (DBPara.DBType)
            {
                case "MSSQL":
                     
                    // Each adapter slot gets a new SqlCommand with its own text and its own
                    // parameter collection, filled by the subclass through
                    // SetSQLParameter_DBAdapter.
                    MSSQLCmd = new SqlCommand();
                    MSSQLCmd.CommandText = SQLCmd_String.Insert_SQLString;
                    SetSQLParameter_DBAdapter(ref MSSQLCmd, DBAccess);
                    CDS_MSSQLDBAdapter.InsertCommand = MSSQLCmd;

                    MSSQLCmd = new SqlCommand();
                    MSSQLCmd.CommandText = SQLCmd_String.Update_SQLString;
                    SetSQLParameter_DBAdapter(ref MSSQLCmd, DBAccess);
                    CDS_MSSQLDBAdapter.UpdateCommand = MSSQLCmd;

                    MSSQLCmd = new SqlCommand();
                    MSSQLCmd.CommandText = SQLCmd_String.Delete_SQLString;
                    SetSQLParameter_DBAdapter(ref MSSQLCmd, DBAccess);
                    CDS_MSSQLDBAdapter.DeleteCommand = MSSQLCmd ;
                    break;
                case "MYSQL":
                    break;
            }

        }
		
        /***************************** Delete Records *************************/

        public bool DeleteRecords(Appl_MainKey CDSKey, DataSet pDBDataset, DBMethods pDBAccess)
        {
            bool blnFlag = false;

            // Sets the DBTableName and DBAccess fields but not DBDataset, because the dataset is
            // passed straight into Update below.
            DBTableName = CDSKey.TableName;
            DBAccess = pDBAccess;

            try
            {
                Set_MSSQLString(DBTableName);
                SetSQLCommand_DBAdapter(DBTableName);
                switch (DBPara.DBType)
                {
                    case "MSSQL":
                        // Only rows the caller has already marked deleted or changed in pDBDataset
                        // reach the database. This method removes no rows itself.
                        CDS_MSSQLDBAdapter.Update(pDBDataset, DBTableName);
                        break;
                    case "MYSQL":
                        break;
                }


                blnFlag = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Source + "\n" + ex.Message, "Delete Record Adapter");
            }

            return blnFlag;
        }
    }

}
