/*
 * Moves one job's data between field objects and tables held in a shared DataSet, and writes
 * pending table changes back to SQL Server. For each of four tables (job header, cargo invoice,
 * shipment and cargo items), a reader copies a DataRow into a field object. A Get method finds the
 * row by Job_No and BranchID (plus Int_LineNo for items), and a Save method copies a field object
 * into a new or found row before calling an update step. Each update step first rebuilds the
 * insert, update and delete commands of the one shared SqlDataAdapter for that table, then runs
 * Update when the configured database type is MSSQL. Save and delete methods store the dataset,
 * DBMethods and table name they receive in instance fields, which the command builders and update
 * steps then read, so those steps depend on such a call having set them first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.Library;
using SolvoRio.Library.DBComponents;
using SolvoRio.IXNEDEX.CDSuite;

namespace SolvoRio.IXNEDEX.CDSuite.DBUpdate
{
	/// <summary>
	/// Holds per-call state in public and private fields; one instance can serve all four tables
	/// because every update step resets the adapter's commands before using it.
	/// </summary>
	public class Update_CDS1Table
	{
		/// <summary>
		/// Shared by every table: each update step replaces its InsertCommand, UpdateCommand and
		/// DeleteCommand right before Update, so the commands match the table being written. No
		/// SelectCommand is set; Update does not need one.
		/// </summary>
		private SqlDataAdapter			CD1DB_Adapter = new SqlDataAdapter();
		/// <summary>
		/// Replaced by the dataset passed to each Save method and to DBDelete_CargoItems; the
		/// update steps write from this field, not from a parameter.
		/// </summary>
		public  DataSet					DBDataset = new DataSet();
		/// <summary>
		/// Replaced by the caller's DBMethods in each Save and delete method; its MSSQLConnection
		/// becomes the connection of every command built here.
		/// </summary>
		public	DBMethods				DBAccess = new DBMethods();
		/// <summary>
		/// Set from the entry mode passed to a Save method; only the exact, case-sensitive value
		/// NEW adds a row unconditionally, and any other value is handled as an edit.
		/// </summary>
		public  string					EntryMode = "";

		/// <summary>
		/// Name of the table the last Save or delete call worked on; the update-step methods take a
		/// parameter of the same name, which hides this field inside them.
		/// </summary>
		private	string				DBTableName = "";

		/// <summary>
		/// Fields are initialised at their declarations, so a fresh instance holds an empty dataset
		/// and its own DBMethods until a Save call replaces them.
		/// </summary>
		public Update_CDS1Table()
		{
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted literal of a
		/// DataTable.Select filter; for example, O'Neil becomes O''Neil, and the filter still reads
		/// it as one string. A null value is returned as null.
		/// </summary>
		internal static string FilterValue(string value)
		{
			return (value == null) ? value : value.Replace("'", "''");
		}

		//----------------------------------------------------------------------------------------------------------
		//																										   |
		//																										   |
		//													Table Related Functions							       |
		//																										   |
		//																										   |
		//----------------------------------------------------------------------------------------------------------

		public void OpenffTables_CD1(ref DataSet DBDataset, DBMethods DBAccess)
		{
			// Loads the job header, job trader and container tables into the given dataset, one
			// query each. The parameters hide the fields of the same names, so the fields are not
			// changed here. The cargo invoice, shipment and item tables read further down must
			// already be in whatever dataset those methods are given.
			string sConditions, sSQLQuery;

			// sConditions stays empty, so each query is a plain Select * of the whole table.
			sSQLQuery = ""; sConditions = "";

			// ffCD1_JobHeader
			sSQLQuery = "Select * from " + TableName.CD1Table.JobHeader + sConditions;
			// GetTableRecords receives the table name along with the query; the header lookups
			// below find the table in the dataset by this same TableName.CD1Table name.
			DBAccess.GetTableRecords(TableName.CD1Table.JobHeader, sSQLQuery, ref DBDataset);

			// ffCD1_JobTrader
			sSQLQuery = "Select * from " + TableName.CD1Table.JobTrader + sConditions;
			DBAccess.GetTableRecords(TableName.CD1Table.JobTrader, sSQLQuery, ref DBDataset);

			// ffCD1_Container
			sSQLQuery = "Select * from " + TableName.CD1Table.Container + sConditions;
			DBAccess.GetTableRecords(TableName.CD1Table.Container, sSQLQuery, ref DBDataset);
		}

        
		//----------------------------------------------------------------------------------------------------------
		//																										   |
		//																										   |
		//													Job Header Related Functions							   |
		//																										   |
		//																										   |
		//----------------------------------------------------------------------------------------------------------
		public FieldName_JobHeader UpdateFieldName_JobHeader(DataRow dr)
		{
			// Convert.ToDateTime throws on DBNull, so a row with a null Open_Date fails here; a null
			// Import_Date reads as the blank date.
			FieldName_JobHeader			Info_JobHeader = new FieldName_JobHeader();
            
			// BranchID and Job_No are kept as read, untrimmed, while the other text columns are
			// trimmed; the save path trims all of them again before writing.
			Info_JobHeader.BranchID				= dr["BranchID"].ToString();
			Info_JobHeader.Job_No				= dr["Job_No"].ToString();
			Info_JobHeader.Open_Date			= Convert.ToDateTime(dr["Open_Date"]);
			Info_JobHeader.Trx_Type				= dr["Trx_Type"].ToString().Trim();
			Info_JobHeader.Shipment_Type		= dr["Shipment_Type"].ToString().Trim();
			Info_JobHeader.Transport_Mode		= dr["Transport_Mode"].ToString().Trim();
			// The members LT_Code and OT_Code map to the Local_Trader and Oversea_Trader columns;
			// keep the pair in step with SaveTableRow_JobHeader.
			Info_JobHeader.LT_Code				= dr["Local_Trader"].ToString().Trim();
			Info_JobHeader.OT_Code				= dr["Oversea_Trader"].ToString().Trim();
			Info_JobHeader.Import_Date			= (dr["Import_Date"] == DBNull.Value) ? GlobalParameter.DefaultDate : Convert.ToDateTime(dr["Import_Date"]);

			return(Info_JobHeader);
		}

		/// <summary>
		/// Returns the header of the job named by MainKey. The ref object first goes through
		/// Init_FieldName.JobHeaderDetails. When a row matches, the ref object is replaced with a
		/// new object read from the first matching row, so the return value and the caller's
		/// variable refer to the same object in both cases.
		/// </summary>
		public FieldName_JobHeader GetRecord_JobHeader(CDS_MainKey MainKey, DataSet DBDataset, ref FieldName_JobHeader JobHeader_Info)
		{
			string				sfilter	= "";
			DataRow				DtRow	= null;

            Init_FieldName.JobHeaderDetails(ref JobHeader_Info);

			DataRow[]			DrRowColl;
			// Builds the key filter; for example, Job_No J001 and BranchID B1 give Job_No='J001'
			// and BranchID ='B1' (with the code's own spacing). Both values are trimmed and
			// quote-escaped, and a null key member throws at its Trim call.
			sfilter = " Job_No='" + FilterValue(MainKey.Job_No.Trim().ToString()) + "'";
			sfilter = sfilter + " and  BranchID ='" + FilterValue(MainKey.BranchID.Trim()) + "'";

			// The Tables indexer returns null for a name that is not in the dataset, so Select
			// would then throw; the header table must be loaded first.
			DrRowColl = DBDataset.Tables[TableName.CD1Table.JobHeader].Select(sfilter);

			// Only the first match is used; further rows with the same key are ignored here.
			if(DrRowColl.Length>0)
			{
				DtRow = DrRowColl[0];
				// Being a ref parameter, the caller's variable now points to this new object
				// rather than the one passed in.
				JobHeader_Info = UpdateFieldName_JobHeader(DtRow);
			}

			return (JobHeader_Info);
		}

		/// <summary>
		/// Copies the field object into a row, trimming every text member. Each text member must be
		/// non-null, since ToString or Trim is called on it; the two dates are stored as given.
		/// </summary>
		private void SaveTableRow_JobHeader(DataRow dr,
			FieldName_JobHeader JobHeader_Info)
		{
			dr["BranchID"]				= JobHeader_Info.BranchID.ToString().Trim();
			dr["Job_No"]				= JobHeader_Info.Job_No.Trim().ToString();
			dr["Open_Date"]				= JobHeader_Info.Open_Date;
			dr["Trx_Type"]				= JobHeader_Info.Trx_Type.ToString().Trim();
			dr["Shipment_Type"]			= JobHeader_Info.Shipment_Type.Trim(); 
			dr["Transport_Mode"]		= JobHeader_Info.Transport_Mode.Trim();
			dr["Local_Trader"]			= JobHeader_Info.LT_Code.Trim();
			dr["Oversea_Trader"]	    = JobHeader_Info.OT_Code.Trim();
			dr["Import_Date"]			= JobHeader_Info.Import_Date;
		}

		/// <summary>
		/// Saves one job header in two steps: it builds or updates the row in the dataset, then
		/// writes the header table's pending changes to the database. The arguments are stored in
		/// the instance fields first, because UpdateDBType_JobHeader and the command builder read
		/// DBDataset and DBAccess from there. Returns true only when the database step finished
		/// without an exception.
		/// </summary>
		public bool SaveRecord_JobHeader(string sEntryMode, ref DataSet JobDBDataset, 
			DBMethods JobDBAccess, FieldName_JobHeader JobHeader_Info)
		{
			bool				bSaved = false;
			string				filter;
			DataRow				dr = null;

			EntryMode		= sEntryMode;
			// DBDataset now refers to the caller's DataSet object, so row changes made below show
			// up in the caller's dataset too; the ref parameter itself is never reassigned.
			DBDataset		= JobDBDataset;
			DBAccess		= JobDBAccess;
			DBTableName		= TableName.CD1Table.JobHeader;
			try
			{
				// NEW adds a row without checking for an existing one with the same Job_No and
				// BranchID.
				if(EntryMode=="NEW")
				{
					//Create a New Row
					dr = DBDataset.Tables[DBTableName].NewRow();

					//Update the Data Row
					SaveTableRow_JobHeader(dr, JobHeader_Info);

					//Add Data Row to Table
					DBDataset.Tables[DBTableName].Rows.Add(dr);
				}
				else // Edit Mode
				{
					// Edit mode looks up the row by the field object's trimmed, quote-escaped
					// Job_No and BranchID.
					filter = "Job_No='" + FilterValue(JobHeader_Info.Job_No.Trim().ToString()) + "'";
					filter = filter + " and  BranchID ='" + FilterValue(JobHeader_Info.BranchID.Trim()) + "'";

					DataRow[] selectedrows = DBDataset.Tables[DBTableName].Select(filter);
					// When no row matches, the edit falls back to adding a row, so editing a job
					// that is not yet in the table becomes an insert.
					if(selectedrows.Length>0)
					{
						dr = selectedrows[0];
						SaveTableRow_JobHeader(dr,JobHeader_Info);
					}
					else
					{
						dr = DBDataset.Tables[DBTableName].NewRow();
						SaveTableRow_JobHeader(dr,JobHeader_Info);
						DBDataset.Tables[DBTableName].Rows.Add(dr);
					}
				}

				// The adapter writes every pending change in this table, not just the row touched
				// above. Added rows go to the insert command, modified rows to the update command,
				// and rows marked deleted to the delete command. Failures inside that step are
				// shown by their own message box.
				if(UpdateDBType_JobHeader(DBTableName)==false)
				{
					bSaved = false;
				}
				else
				{
					bSaved = true;
				}
			}
			catch (Exception error)
			{
				// Errors from building or finding the row, such as a null text member or a missing
				// table, end up here; in edit mode, a found row may already be partly changed when
				// this happens.
				MessageBox.Show(error.Source+"\n"+error.Message,"Job Header");
				bSaved = false;
			}
			return(bSaved);
		}

		/// <summary>
		/// Rebuilds the header commands, then writes the pending changes of DBTableName from the
		/// DBDataset field, not from an argument. DBUpdated turns true once the switch completes,
		/// so false means an exception was caught and shown.
		/// </summary>
		public bool UpdateDBType_JobHeader(string DBTableName)
		{
			bool	DBUpdated = false;
			
			try
			{
				// The commands must be set before Update, because the shared adapter may still
				// hold commands built for another table.
				SetJobHeader_AdapterCommand(DBTableName);
							
				switch (DBPara.DBType)
				{
					case "MSSQL":
						// If a row fails, Update throws and stops; rows sent before it are already
						// written, while the failing row and those after it keep their pending
						// state for the next update of this table.
						CD1DB_Adapter.Update(DBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Job Header Adapter");
			}
			return(DBUpdated);
		}

		/// <summary>
		/// Builds insert, update and delete commands for the header table and puts them on the
		/// shared adapter when the type is MSSQL; for MYSQL, the adapter is left as it is. The
		/// table name is joined into the SQL text, while all column values travel as parameters.
		/// </summary>
		private void SetJobHeader_AdapterCommand(string DBTableName)
		{
			switch (DBPara.DBType)
			{
				case "MSSQL":
					
					SqlCommand insertCmd = new SqlCommand();
					// The column list and the VALUES list pair up by position; each @name is
					// filled from the DataRow column named as its parameter's source column.
					insertCmd.CommandText= "INSERT INTO " + DBTableName
						+ " (BranchID, Job_No, Open_Date, Trx_Type, Shipment_Type, Import_Date, Transport_Mode, "
						+ " Local_Trader, Oversea_Trader) "
						+ "VALUES "
						+ " (@BranchID, @Job_No, @Open_Date, @Trx_Type, "
						+ " @Shipment_Type, @Import_Date, @Transport_Mode, "
						+ " @Local_Trader, @Oversea_Trader)";

					SetJobHeader_MSSQLDBAdapter(ref insertCmd);
					CD1DB_Adapter.InsertCommand = insertCmd;

					SqlCommand updateCmd = new SqlCommand();

					// The update rewrites all nine columns, key columns included, and finds its
					// row through the key in the WHERE clause.
					updateCmd.CommandText = "UPDATE " + DBTableName + " SET "
						+ "BranchID=@BranchID, Job_No=@Job_No, "
						+ "Open_Date=@Open_Date, Trx_Type=@Trx_Type, Shipment_Type=@Shipment_Type, "
						+ "Import_Date=@Import_Date, Transport_Mode=@Transport_Mode, "
						+ "Local_Trader=@Local_Trader, Oversea_Trader=@Oversea_Trader "
						+" WHERE ( "
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ") ";

					// Every command gets the same full parameter set; parameters that a command's
					// text does not name are sent but not used.
					SetJobHeader_MSSQLDBAdapter(ref updateCmd);
					CD1DB_Adapter.UpdateCommand = updateCmd;

					SqlCommand deleteCmd = new SqlCommand();

					// Delete names only the two Original parameters of that set.
					deleteCmd.CommandText = "DELETE FROM " + DBTableName
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ") ";

					SetJobHeader_MSSQLDBAdapter(ref deleteCmd);
					CD1DB_Adapter.DeleteCommand = deleteCmd;
					break;

				case "MYSQL":
					break;
			}
		}

		/// <summary>
		/// Clears the command's parameters, binds the command to DBAccess.MSSQLConnection, and adds
		/// one parameter per header column plus the two key parameters used in WHERE. The sizes cap
		/// what is sent for text; for example, a Job_No longer than 10 characters goes out as its
		/// first 10. DBAccess must already hold the caller's DBMethods.
		/// </summary>
		private void SetJobHeader_MSSQLDBAdapter(ref SqlCommand cmd)
		{
			// Clear ensures a repeated call on the same command starts from an empty list instead
			// of adding duplicates.
			cmd.Parameters.Clear();
			cmd.Connection = DBAccess.MSSQLConnection;
			cmd.CommandType = CommandType.Text;
					
			cmd.Parameters.Add(new SqlParameter("@BranchID",SqlDbType.Char,
				10, "BranchID"));

			cmd.Parameters.Add(new SqlParameter("@Job_No",SqlDbType.Char,
				10, "Job_No"));

			// Size is passed for the date parameters too; for fixed-size types such as DateTime,
			// it has no effect.
			cmd.Parameters.Add(new SqlParameter("@Open_Date",SqlDbType.DateTime,
				8, "Open_Date"));

			cmd.Parameters.Add(new SqlParameter("@Trx_Type",SqlDbType.Char,
				4, "Trx_Type"));

			cmd.Parameters.Add(new SqlParameter("@Shipment_Type",SqlDbType.Char,
				1, "Shipment_Type"));

			cmd.Parameters.Add(new SqlParameter("@Import_Date",SqlDbType.DateTime,
				8, "Import_Date"));

			cmd.Parameters.Add(new SqlParameter("@Transport_Mode",SqlDbType.Char,
				1, "Transport_Mode"));

			cmd.Parameters.Add(new SqlParameter("@Local_Trader",SqlDbType.Char,
				10, "Local_Trader"));

			cmd.Parameters.Add(new SqlParameter("@Oversea_Trader",SqlDbType.Char,
				10, "Oversea_Trader"));
			
			// The Original parameters read the same key columns as @Job_No and @BranchID; the
			// WHERE clauses of the update and delete commands use them to find the row.
			cmd.Parameters.Add(new SqlParameter("@OriginalJob_No",SqlDbType.Char,
				10, "Job_No"));

			cmd.Parameters.Add(new SqlParameter("@OriginalBranchID",SqlDbType.Char,
				10, "BranchID"));
		}

		/// <summary>
		/// Sends every pending change of the header table in the given dataset: rows the caller has
		/// marked deleted, and any added or modified rows as well. Unlike the Save methods, it
		/// passes JobDBDataset straight to Update and leaves the DBDataset field unchanged.
		/// DBAccess is still replaced, because the commands take their connection from it.
		/// </summary>
		public bool DeleteJobHeaderDBType(DataSet JobDBDataset, DBMethods JobDBAccess)
		{
			bool			DBUpdated = false;

			DBTableName		= TableName.CD1Table.JobHeader;
			DBAccess		= JobDBAccess;
			try
			{
				SetJobHeader_AdapterCommand(DBTableName);
							
				switch (DBPara.DBType)
				{
					case "MSSQL":
						CD1DB_Adapter.Update(JobDBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				// Returns false after this message; no row state in the dataset is changed by the
				// catch itself.
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Adapter");
			}
			return(DBUpdated);
		}

		//----------------------------------------------------------------------------------------------------------
		//																										   |
		//																										   |
		//													Cargo Invoice Related Functions							   |
		//																										   |
		//																										   |
		//----------------------------------------------------------------------------------------------------------
		private FieldName_CargoInvoice UpdateFieldName_CargoInvoice(DataRow dr)
		{
			// Copies a cargo invoice row into a new field object. Convert.ToDecimal and
			// Convert.ToDateTime throw on DBNull, so the quantity, weight, measurement, rate,
			// value and invoice date columns must hold values. DBNull in a text column becomes an
			// empty string.
			FieldName_CargoInvoice	CargoInvoice_Info = new FieldName_CargoInvoice();

			CargoInvoice_Info.BranchID		= dr["BranchID"].ToString();
			CargoInvoice_Info.Job_No		= dr["Job_No"].ToString();

			CargoInvoice_Info.CargoClass	= dr["CARGO_CLASS"].ToString().Trim();
			CargoInvoice_Info.CargoDesc1	= dr["CARGO_DESC1"].ToString().Trim();
			CargoInvoice_Info.CargoDesc2	= dr["CARGO_DESC2"].ToString().Trim();

			// PACKAGE_QTY is read as a decimal here, but the save sends it through an Int
			// parameter.
			CargoInvoice_Info.PackageNo		= Convert.ToDecimal(dr["PACKAGE_QTY"]);
			CargoInvoice_Info.PackageType	= dr["PACKAGE_TYPE"].ToString().Trim();

			CargoInvoice_Info.Grs_Weight	= Convert.ToDecimal(dr["GROSS_WEIGHT"]);
			CargoInvoice_Info.Grs_Unit		= dr["GW_UNIT"].ToString().Trim();

			CargoInvoice_Info.Volume		= Convert.ToDecimal(dr["MEASUREMENT"]);
			CargoInvoice_Info.Volume_Unit	= dr["MEASUREMENT_UNIT"].ToString().Trim();

			CargoInvoice_Info.Invoice_No	= dr["INVOICE_NO"].ToString().Trim();
			CargoInvoice_Info.Currency		= dr["INVOICE_CURR"].ToString().Trim();
			CargoInvoice_Info.Invoice_Date	= Convert.ToDateTime(dr["INVOICE_DATE"]);
			CargoInvoice_Info.Exchange_Rate = Convert.ToDecimal(dr["INVOICE_EXRATE"]);
			CargoInvoice_Info.Invoice_Value	= Convert.ToDecimal(dr["INVOICE_VALUE"]);
			CargoInvoice_Info.Incoterm		= dr["INVOICE_TERM"].ToString().Trim();
			CargoInvoice_Info.Pay_Country	= dr["PAY_COUNTRY"].ToString().Trim();

			// The read names Marking_details, while the save writes MARKING_DETAILS; DataRow
			// column lookup falls back to a case-insensitive match when only one column has that
			// name, so both reach the same column. Marking is not trimmed in either direction.
			CargoInvoice_Info.Marking		= dr["Marking_details"].ToString();

			return(CargoInvoice_Info);
		}

		/// <summary>
		/// Returns the invoice of the job in MainKey, read from the first matching row, or a new
		/// object set up by Init_FieldName when none matches. Unlike the header lookup, it takes no
		/// ref argument, so none of the caller's objects are touched.
		/// </summary>
		public FieldName_CargoInvoice GetRecord_CargoInvoiceInfo(CDS_MainKey MainKey, DataSet DBDataset)
		{
			string				sfilter		= "";
			DataRow				DtRow		= null;
			FieldName_CargoInvoice CargoInvoice_Info;

			CargoInvoice_Info = new FieldName_CargoInvoice();
			Init_FieldName.CargoInvoiceDetails(ref CargoInvoice_Info);

			string sTableName = TableName.CD1Table.CargoInvoice;

			DataRow[]			DrRowColl;
			// Uses the same key filter as the header lookup, with BranchID and Job_No trimmed and
			// quote-escaped.
			sfilter = "Job_No='" + FilterValue(MainKey.Job_No.Trim().ToString()) + "'";
			sfilter = sfilter + " and  BranchID ='" + FilterValue(MainKey.BranchID.Trim()) + "'";

			DrRowColl = DBDataset.Tables[sTableName].Select(sfilter);

			if(DrRowColl.Length>0)
			{
				DtRow = DrRowColl[0];
				CargoInvoice_Info = UpdateFieldName_CargoInvoice(DtRow);
			}

			return (CargoInvoice_Info);
		}

		/// <summary>
		/// Writes the field object into the row. Incoterm, Volume_Unit and Marking are stored
		/// untrimmed; every other text member is trimmed. A null text member throws at its ToString
		/// or Trim call.
		/// </summary>
		private void SaveTableRow_CargoInvoiceDetails(DataRow dr, FieldName_CargoInvoice CargoInvoiceFields)
		{
			dr["BranchID"]			= CargoInvoiceFields.BranchID.ToString().Trim();
			dr["Job_No"]			= CargoInvoiceFields.Job_No.ToString().Trim();

			dr["INVOICE_NO"]		= CargoInvoiceFields.Invoice_No.ToString().Trim();
			dr["INVOICE_DATE"]		= CargoInvoiceFields.Invoice_Date;
			dr["INVOICE_VALUE"]		= CargoInvoiceFields.Invoice_Value;
			dr["INVOICE_EXRATE"]	= CargoInvoiceFields.Exchange_Rate;
			dr["INVOICE_CURR"]		= CargoInvoiceFields.Currency.ToString().Trim();
			dr["INVOICE_TERM"]		= CargoInvoiceFields.Incoterm.ToString();
			dr["PAY_COUNTRY"]		= CargoInvoiceFields.Pay_Country.ToString().Trim();

			dr["CARGO_CLASS"]		= CargoInvoiceFields.CargoClass.ToString().Trim();
			dr["CARGO_DESC1"]		= CargoInvoiceFields.CargoDesc1.ToString().Trim();
			dr["CARGO_DESC2"]		= CargoInvoiceFields.CargoDesc2.ToString().Trim();

			dr["PACKAGE_QTY"]		= CargoInvoiceFields.PackageNo;
			dr["PACKAGE_TYPE"]		= CargoInvoiceFields.PackageType.ToString().Trim();

			dr["GROSS_WEIGHT"]		= CargoInvoiceFields.Grs_Weight;
			dr["GW_UNIT"]			= CargoInvoiceFields.Grs_Unit.ToString().Trim();

			dr["MEASUREMENT"]		= CargoInvoiceFields.Volume;
			dr["MEASUREMENT_UNIT"]	= CargoInvoiceFields.Volume_Unit;

			dr["MARKING_DETAILS"]	= CargoInvoiceFields.Marking;

		}

		/// <summary>
		/// Saves the cargo invoice in the same steps as SaveRecord_JobHeader: it sets the shared
		/// fields, adds or updates the row keyed by Job_No and BranchID, then writes every pending
		/// change of the invoice table. An edit changes only the first row in the dataset that
		/// matches the key.
		/// </summary>
		public bool SaveRecord_CargoInvoiceDetails(string sEntryMode, 
			ref DataSet sDBDataset, DBMethods sDBAccess, FieldName_CargoInvoice CargoInvoice_Info)
		{
			bool				ActionSuccess			= false;
			DataRow				dr						= null;

			EntryMode		= sEntryMode;
			DBDataset		= sDBDataset;
			DBAccess		= sDBAccess;
			DBTableName		= TableName.CD1Table.CargoInvoice;

			string
				filter;

			try
			{
				// NEW adds a row without looking for one with the same key.
				if(EntryMode=="NEW")
				{
					// Create a New Row
					dr = DBDataset.Tables[DBTableName].NewRow();
				
					// Update the Data Row
					SaveTableRow_CargoInvoiceDetails(dr, CargoInvoice_Info);
							
					// Add Data Row to Table
					DBDataset.Tables[DBTableName].Rows.Add(dr);
				}
				else // Edit Mode
				{
					// Edit looks up the row by trimmed, quote-escaped Job_No and BranchID; a miss
					// adds a new row, so an edit can turn into an insert.
					filter = "Job_No='" + FilterValue(CargoInvoice_Info.Job_No.Trim()) + "'";
					filter = filter + " and  BranchID ='" + FilterValue(CargoInvoice_Info.BranchID.Trim()) + "'";

					DataRow[] selectedrows = DBDataset.Tables[DBTableName].Select(filter);
					if(selectedrows.Length>0)
					{
						dr = selectedrows[0];
						SaveTableRow_CargoInvoiceDetails(dr, CargoInvoice_Info);
					}
					else
					{
						dr = DBDataset.Tables[DBTableName].NewRow();
						SaveTableRow_CargoInvoiceDetails(dr, CargoInvoice_Info);
						DBDataset.Tables[DBTableName].Rows.Add(dr);
					}
				}
				
				// The update step reads DBDataset and DBAccess from the fields set at the top of
				// this method.
				if(UpdateDBType_CargoInvoiceDetails(DBTableName)==false)
				{
					ActionSuccess = false;
				}
				else
				{
					ActionSuccess = true;
				}
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Invoice Details");
				ActionSuccess = false;
			}
			return(ActionSuccess);
		}

		/// <summary>
		/// Resets the adapter's commands for the invoice table and, for MSSQL, sends every pending
		/// change of DBTableName from the DBDataset field. Only a caught exception leaves the
		/// result false.
		/// </summary>
		private bool UpdateDBType_CargoInvoiceDetails(string DBTableName)
		{
			bool	DBUpdated = false;
			
			try
			{
				SetAdapterCommand_CargoInvoiceDetails(DBTableName);

				switch (DBPara.DBType)
				{
					case "MSSQL":
						// On a failing row, Update throws; rows already sent stay written, while
						// the failing row and any after it remain pending.
						CD1DB_Adapter.Update(DBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Invoice Details DB");
			}
			return(DBUpdated);
		}

		/// <summary>
		/// Builds the three invoice commands. Update and delete find rows only by BranchID and
		/// Job_No, so in the database they change or remove every row that carries that key.
		/// </summary>
		private void SetAdapterCommand_CargoInvoiceDetails(string DBTableName)
		{
			switch (DBPara.DBType)
			{
				case "MSSQL":
					//--------------------------- Insert Command ---------------------------------------------
					SqlCommand insertCmd = new SqlCommand();
					// Nineteen columns pair by position with the VALUES list. A new column must be
					// added here, in the SET list, in SetCmdParameter_CargoInvoiceDetails and in
					// both row copy methods.
					insertCmd.CommandText= "INSERT INTO " + DBTableName
						+ " (BranchID, Job_No, INVOICE_NO, INVOICE_DATE, "
						+ " INVOICE_VALUE, INVOICE_EXRATE, INVOICE_CURR, INVOICE_TERM, "
						+ " PAY_COUNTRY , CARGO_CLASS, CARGO_DESC1, "
						+ " CARGO_DESC2, PACKAGE_QTY, PACKAGE_TYPE, GROSS_WEIGHT, "
						+ " GW_UNIT, MEASUREMENT, MEASUREMENT_UNIT, MARKING_DETAILS "
						+ " ) "
						+ "VALUES ( "
						+ " @BranchID, @Job_No, @INVOICE_NO, @INVOICE_DATE, "
						+ " @INVOICE_VALUE, @INVOICE_EXRATE, @INVOICE_CURR, @INVOICE_TERM, "
						+ " @PAY_COUNTRY, @CARGO_CLASS, @CARGO_DESC1, "
						+ " @CARGO_DESC2, @PACKAGE_QTY, @PACKAGE_TYPE, @GROSS_WEIGHT, "
						+ " @GW_UNIT, @MEASUREMENT, @MEASUREMENT_UNIT, @MARKING_DETAILS)";
					SetCmdParameter_CargoInvoiceDetails(ref insertCmd);
					CD1DB_Adapter.InsertCommand = insertCmd;

					//---------------------------- Update Command --------------------------------------------
					SqlCommand updateCmd = new SqlCommand();
					updateCmd.CommandText = "UPDATE " + DBTableName
						+ " SET "
						+ "BranchID =@BranchID, Job_No =@Job_No, INVOICE_NO=@INVOICE_NO, "
						+ " INVOICE_DATE =@INVOICE_DATE, INVOICE_VALUE =@INVOICE_VALUE,INVOICE_EXRATE =@INVOICE_EXRATE, "
						+ " INVOICE_CURR =@INVOICE_CURR, INVOICE_TERM =@INVOICE_TERM, PAY_COUNTRY =@PAY_COUNTRY, "
						+ " CARGO_CLASS =@CARGO_CLASS, CARGO_DESC1 =@CARGO_DESC1, "
						+ " CARGO_DESC2 =@CARGO_DESC2, PACKAGE_QTY =@PACKAGE_QTY,PACKAGE_TYPE =@PACKAGE_TYPE, "
						+ " GROSS_WEIGHT =@GROSS_WEIGHT, GW_UNIT =@GW_UNIT, MEASUREMENT=@MEASUREMENT, "
						+ " MEASUREMENT_UNIT= @MEASUREMENT_UNIT, MARKING_DETAILS =@MARKING_DETAILS "
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ") ";
					SetCmdParameter_CargoInvoiceDetails(ref updateCmd);
					CD1DB_Adapter.UpdateCommand = updateCmd;

					//--------------------------- Delete Command ---------------------------------------------
					SqlCommand deleteCmd = new SqlCommand();
					deleteCmd.CommandText = "DELETE FROM " + DBTableName
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ")";
					SetCmdParameter_CargoInvoiceDetails(ref deleteCmd);
					CD1DB_Adapter.DeleteCommand = deleteCmd;

					break;

				case "MYSQL":

					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Adds the nineteen column parameters and the two Original key parameters to cmd, and
		/// binds cmd to DBAccess.MSSQLConnection. Text values are cut to their size; for example,
		/// INVOICE_CURR sends at most 3 characters.
		/// </summary>
		private void SetCmdParameter_CargoInvoiceDetails(ref SqlCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.Connection = DBAccess.MSSQLConnection;
			cmd.CommandType = CommandType.Text;
					
			cmd.Parameters.Add(new SqlParameter("@BranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@Job_No",SqlDbType.Char,
				10,"Job_No"));

			cmd.Parameters.Add(new SqlParameter("@INVOICE_NO",SqlDbType.Char,
				20,"INVOICE_NO"));

			cmd.Parameters.Add(new SqlParameter("@INVOICE_DATE",SqlDbType.DateTime,
				8, "INVOICE_DATE"));

			// The size given on a Decimal parameter does not set its precision or scale; those
			// keep their defaults.
			cmd.Parameters.Add(new SqlParameter("@INVOICE_VALUE",SqlDbType.Decimal,
				14, "INVOICE_VALUE"));

			cmd.Parameters.Add(new SqlParameter("@INVOICE_EXRATE",SqlDbType.Decimal,
				10, "INVOICE_EXRATE"));

			cmd.Parameters.Add(new SqlParameter("@INVOICE_CURR",SqlDbType.Char,
				3, "INVOICE_CURR"));

			cmd.Parameters.Add(new SqlParameter("@INVOICE_TERM",SqlDbType.Char,
				3, "INVOICE_TERM"));

			cmd.Parameters.Add(new SqlParameter("@PAY_COUNTRY",SqlDbType.Char,
				2, "PAY_COUNTRY"));

			cmd.Parameters.Add(new SqlParameter("@CARGO_CLASS",SqlDbType.Char,
				1, "CARGO_CLASS"));

			cmd.Parameters.Add(new SqlParameter("@CARGO_DESC1",SqlDbType.Char,
				70, "CARGO_DESC1"));

			cmd.Parameters.Add(new SqlParameter("@CARGO_DESC2",SqlDbType.Char,
				70, "CARGO_DESC2"));

			cmd.Parameters.Add(new SqlParameter("@PACKAGE_QTY",SqlDbType.Int,
				8, "PACKAGE_QTY"));

			cmd.Parameters.Add(new SqlParameter("@PACKAGE_TYPE",SqlDbType.Char,
				2, "PACKAGE_TYPE"));

			cmd.Parameters.Add(new SqlParameter("@GROSS_WEIGHT",SqlDbType.Decimal,
				18, "GROSS_WEIGHT"));

			cmd.Parameters.Add(new SqlParameter("@GW_UNIT",SqlDbType.Char,
				3, "GW_UNIT"));

			cmd.Parameters.Add(new SqlParameter("@MEASUREMENT",SqlDbType.Decimal,
				18, "MEASUREMENT"));

			cmd.Parameters.Add(new SqlParameter("@MEASUREMENT_UNIT",SqlDbType.Char,
				3, "MEASUREMENT_UNIT"));

			cmd.Parameters.Add(new SqlParameter("@MARKING_DETAILS",SqlDbType.Text,
				350, "MARKING_DETAILS"));
			
			// The Original parameters read the BranchID and Job_No columns; the update and delete
			// WHERE clauses use them, and the insert ignores them.
			cmd.Parameters.Add(new SqlParameter("@OriginalBranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@OriginalJob_No",SqlDbType.Char,
				10,"Job_No"));
			
		}

		//----------------------------------------------------------------------------------------------------------
		//																										   |
		//																										   |
		//													Cargo Shipment Related Functions						   |
		//																										   |
		//																										   |
		//----------------------------------------------------------------------------------------------------------
		public FieldName_Shipment UpdateFieldName_Shipment(DataRow dr)
		{
			// Copies a shipment row into a new field object. SCHDETA_DATE goes through
			// Convert.ToDateTime and throws on DBNull, while DBNull in a text column becomes an
			// empty string through ToString.
			FieldName_Shipment	Info_Shipment		= new FieldName_Shipment();

			Info_Shipment.BranchID					= dr["BranchID"].ToString();
			Info_Shipment.Job_No					= dr["Job_No"].ToString();
         
			// Column names differ from member names: T_OPERATOR fills Port_Operator, UCN_NO fills
			// UNC_No, MENIFEST_NO fills ManifestNo, and the two MFTNo columns fill the BL_AWB
			// members. Keep these pairs in step with SaveTableRow_ShipmentDetails.
			Info_Shipment.Port_Operator				= dr["T_OPERATOR"].ToString().Trim();

			Info_Shipment.SCN_No					= dr["SCN_NO"].ToString().Trim();
			Info_Shipment.SchdETA_Date				= Convert.ToDateTime(dr["SCHDETA_DATE"]);
			Info_Shipment.VesselID					= dr["VESSEL_ID"].ToString().Trim();
			Info_Shipment.VoyageNo					= dr["VOYAGE_NO"].ToString().Trim();
			Info_Shipment.UNC_No					= dr["UCN_NO"].ToString().Trim();
         
			Info_Shipment.ShippingAgent				= dr["SHIPPING_AGENT"].ToString().Trim();
			Info_Shipment.ManifestNo				= dr["MENIFEST_NO"].ToString().Trim();
         
			Info_Shipment.Master_BL_AWB				= dr["Master_MFTNo"].ToString().Trim();
			Info_Shipment.House_BL_AWB				= dr["HOUSE_MFTNo"].ToString().Trim();
         
			Info_Shipment.Discharge_Port			= dr["Discharge_PORT"].ToString().Trim();
			Info_Shipment.Load_Port					= dr["LOADING_PORT"].ToString().Trim();
			Info_Shipment.Via_Port					= dr["VIA_PORT"].ToString().Trim();

			Info_Shipment.Direct_Entry				= dr["DIRECT_ENTRY"].ToString().Trim();
			Info_Shipment.AWB_Coload				= dr["COLOAD_AWB"].ToString().Trim();
			// Marking is trimmed here, but written back untrimmed.
			Info_Shipment.Marking					= dr["Marking"].ToString().Trim();         

			return(Info_Shipment);
		}

		/// <summary>
		/// Returns the shipment details of the job in MainKey, read from the first matching row, or
		/// the Init_FieldName defaults when no row matches.
		/// </summary>
		public FieldName_Shipment GetRecord_ShipmentInfo(CDS_MainKey MainKey, DataSet DBDataset)
		{
			string					sfilter			= "";
			DataRow					DtRow			= null;
			FieldName_Shipment		Shipment_Info;

			Shipment_Info = new FieldName_Shipment();
			Init_FieldName.ShipmentDetails(ref Shipment_Info);

			string sTableName = TableName.CD1Table.Shipment;

			DataRow[]			DrRowColl;
			sfilter = "Job_No='" + FilterValue(MainKey.Job_No.Trim().ToString()) + "'";
			sfilter = sfilter + " and  BranchID ='" + FilterValue(MainKey.BranchID.Trim()) + "'";

			// Throws when the shipment table is not in the dataset, since Tables returns null for
			// an unknown name.
			DrRowColl = DBDataset.Tables[sTableName].Select(sfilter);

			if(DrRowColl.Length>0)
			{
				DtRow = DrRowColl[0];
				Shipment_Info = UpdateFieldName_Shipment(DtRow);
			}

			return (Shipment_Info);
		}

		/// <summary>
		/// Writes the field object into a shipment row. BRANCHID and JOB_NO differ in case from the
		/// BranchID and Job_No used elsewhere; the column lookup falls back to case-insensitive
		/// matching, so they reach the same columns.
		/// </summary>
		private void SaveTableRow_ShipmentDetails(DataRow dr, FieldName_Shipment ShipmentInfo)
		{
			dr["BRANCHID"]			= ShipmentInfo.BranchID.ToString().Trim();
			dr["JOB_NO"]			= ShipmentInfo.Job_No.ToString().Trim();

			dr["T_OPERATOR"]		= ShipmentInfo.Port_Operator.ToString().Trim();

			dr["SCN_NO"]			= ShipmentInfo.SCN_No.ToString().Trim();
			dr["SCHDETA_DATE"]		= ShipmentInfo.SchdETA_Date;
			dr["VESSEL_ID"]			= ShipmentInfo.VesselID.ToString().Trim();
			dr["VOYAGE_NO"]			= ShipmentInfo.VoyageNo.ToString().Trim();
			dr["UCN_NO"]			= ShipmentInfo.UNC_No.ToString().Trim();

			dr["SHIPPING_AGENT"]	= ShipmentInfo.ShippingAgent.ToString().Trim();
			dr["MENIFEST_NO"]		= ShipmentInfo.ManifestNo.ToString().Trim();

			dr["Master_MFTNo"]		= ShipmentInfo.Master_BL_AWB.ToString().Trim();
			dr["HOUSE_MFTNo"]		= ShipmentInfo.House_BL_AWB.ToString().Trim();

			dr["Discharge_PORT"]	= ShipmentInfo.Discharge_Port.ToString().Trim();
			dr["LOADING_PORT"]		= ShipmentInfo.Load_Port.ToString().Trim();
			dr["VIA_PORT"]			= ShipmentInfo.Via_Port.ToString().Trim();

			dr["DIRECT_ENTRY"]		= ShipmentInfo.Direct_Entry.ToString().Trim();
			dr["COLOAD_AWB"]		= ShipmentInfo.AWB_Coload.ToString().Trim();
			dr["Marking"]			= ShipmentInfo.Marking.ToString();
		}

		/// <summary>
		/// Saves shipment details in the same steps as the other Save methods: it stores the shared
		/// fields, adds or updates the row keyed by Job_No and BranchID, then writes every pending
		/// change of the shipment table.
		/// </summary>
		public bool SaveRecord_ShipmentDetails(string sEntryMode, 
			ref DataSet sDBDataset, DBMethods sDBAccess, FieldName_Shipment ShipmentInfo)
		{
			bool				ActionSuccess			= false;
			DataRow				dr						= null;

			EntryMode		= sEntryMode;
			DBDataset		= sDBDataset;
			DBAccess		= sDBAccess;
			DBTableName		= TableName.CD1Table.Shipment;

			string
				filter;

			try
			{
				if(EntryMode=="NEW")
				{
					// Create a New Row
					dr = DBDataset.Tables[DBTableName].NewRow();
				
					// Update the Data Row
					SaveTableRow_ShipmentDetails(dr, ShipmentInfo);
							
					// Add Data Row to Table
					DBDataset.Tables[DBTableName].Rows.Add(dr);
				}
				else // Edit Mode
				{
					// Only Job_No is trimmed in this filter; BranchID goes in as given, after
					// quote escaping.
					filter = "Job_No='" + FilterValue(ShipmentInfo.Job_No.Trim()) + "'";
					filter = filter + " and  BranchID ='" + FilterValue(ShipmentInfo.BranchID) + "'";

					DataRow[] selectedrows = DBDataset.Tables[DBTableName].Select(filter);
					if(selectedrows.Length>0)
					{
						dr = selectedrows[0];
						SaveTableRow_ShipmentDetails(dr, ShipmentInfo);
					}
					else
					{
						dr = DBDataset.Tables[DBTableName].NewRow();
						SaveTableRow_ShipmentDetails(dr, ShipmentInfo);
						DBDataset.Tables[DBTableName].Rows.Add(dr);
					}
				}
				
				// False here means the update step caught an exception and has already shown it.
				if(UpdateDBType_ShipmentDetails(DBTableName)==false)
				{
					ActionSuccess = false;
				}
				else
				{
					ActionSuccess = true;
				}
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Shipment Details");
				ActionSuccess = false;
			}
			return(ActionSuccess);
		}

		/// <summary>
		/// Rebuilds the shipment commands and, for MSSQL, writes the pending changes of DBTableName
		/// from the DBDataset field; the result is false only after a caught exception.
		/// </summary>
		private bool UpdateDBType_ShipmentDetails(string DBTableName)
		{
			bool	DBUpdated = false;
			
			try
			{
				SetAdapterCommand_ShipmentDetails(DBTableName);

				switch (DBPara.DBType)
				{
					case "MSSQL":
						CD1DB_Adapter.Update(DBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Shipment Details DB");
			}
			return(DBUpdated);
		}

		/// <summary>
		/// Builds the insert, update and delete commands for the shipment table; as with the
		/// invoice, update and delete match on BranchID and Job_No only.
		/// </summary>
		private void SetAdapterCommand_ShipmentDetails(string DBTableName)
		{
			switch (DBPara.DBType)
			{
				case "MSSQL":
					//--------------------------- Insert Command ---------------------------------------------
					SqlCommand insertCmd = new SqlCommand();
					// Eighteen columns pair by position with the VALUES list. A new column must be
					// added here, in the SET list, in SetCmdParameter_ShipmentDetails and in both
					// row copy methods.
					insertCmd.CommandText= "INSERT INTO " + DBTableName
						+ " (BranchID, Job_No, T_OPERATOR, SCN_NO, "
						+ " SCHDETA_DATE,  VESSEL_ID, VOYAGE_NO, UCN_NO, SHIPPING_AGENT, "
						+ " MENIFEST_NO , Master_MFTNo, HOUSE_MFTNo, Discharge_PORT, "
						+ " LOADING_PORT, VIA_PORT, DIRECT_ENTRY, COLOAD_AWB, "
						+ " Marking "
						+ " ) "
						+ "VALUES ( "
						+ " @BranchID, @Job_No, @T_OPERATOR, @SCN_NO, @SCHDETA_DATE, "
						+ " @VESSEL_ID, @VOYAGE_NO, @UCN_NO, @SHIPPING_AGENT, "
						+ " @MENIFEST_NO, @Master_MFTNo, @HOUSE_MFTNo, @Discharge_PORT, "
						+ " @LOADING_PORT, @VIA_PORT, @DIRECT_ENTRY, @COLOAD_AWB, "
						+ " @Marking"
						+ ")";
					SetCmdParameter_ShipmentDetails(ref insertCmd);
					CD1DB_Adapter.InsertCommand = insertCmd;

					//---------------------------- Update Command --------------------------------------------
					SqlCommand updateCmd = new SqlCommand();
					updateCmd.CommandText = "UPDATE " + DBTableName
						+ " SET "
						+ "BranchID =@BranchID, Job_No =@Job_No, T_OPERATOR=@T_OPERATOR, "
						+ " SCN_NO =@SCN_NO, SCHDETA_DATE =@SCHDETA_DATE,VESSEL_ID =@VESSEL_ID, "
						+ " VOYAGE_NO =@VOYAGE_NO, UCN_NO =@UCN_NO, SHIPPING_AGENT =@SHIPPING_AGENT, "
						+ " MENIFEST_NO=@MENIFEST_NO, Master_MFTNo =@Master_MFTNo, "
						+ " HOUSE_MFTNo =@HOUSE_MFTNo, Discharge_PORT =@Discharge_PORT,LOADING_PORT =@LOADING_PORT, "
						+ " VIA_PORT =@VIA_PORT, DIRECT_ENTRY =@DIRECT_ENTRY, COLOAD_AWB=@COLOAD_AWB, "
						+ " Marking = @Marking "
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ") ";
					SetCmdParameter_ShipmentDetails(ref updateCmd);
					CD1DB_Adapter.UpdateCommand = updateCmd;

					//--------------------------- Delete Command ---------------------------------------------
					SqlCommand deleteCmd = new SqlCommand();
					deleteCmd.CommandText = "DELETE FROM " + DBTableName
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No" + ")";
					SetCmdParameter_ShipmentDetails(ref deleteCmd);
					CD1DB_Adapter.DeleteCommand = deleteCmd;

					break;

				case "MYSQL":

					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Adds one parameter per shipment column plus the two Original key parameters, each
		/// reading its value from the DataRow column named last. Sizes cap the text sent; for
		/// example, a VESSEL_ID longer than 9 characters is cut to 9.
		/// </summary>
		private void SetCmdParameter_ShipmentDetails(ref SqlCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.Connection = DBAccess.MSSQLConnection;
			cmd.CommandType = CommandType.Text;
					
			cmd.Parameters.Add(new SqlParameter("@BranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@Job_No",SqlDbType.Char,
				10,"Job_No"));
			
			cmd.Parameters.Add(new SqlParameter("@T_OPERATOR",SqlDbType.Char,
				6, "T_OPERATOR"));

			cmd.Parameters.Add(new SqlParameter("@SCN_NO",SqlDbType.Char,
				6, "SCN_NO"));

			cmd.Parameters.Add(new SqlParameter("@SCHDETA_DATE",SqlDbType.DateTime,
				8, "SCHDETA_DATE"));

			cmd.Parameters.Add(new SqlParameter("@VESSEL_ID",SqlDbType.Char,
				9, "VESSEL_ID"));

			cmd.Parameters.Add(new SqlParameter("@VOYAGE_NO",SqlDbType.Char,
				20, "VOYAGE_NO"));

			cmd.Parameters.Add(new SqlParameter("@UCN_NO",SqlDbType.Char,
				35, "UCN_NO"));

			cmd.Parameters.Add(new SqlParameter("@SHIPPING_AGENT",SqlDbType.Char,
				6, "SHIPPING_AGENT"));

			cmd.Parameters.Add(new SqlParameter("@MENIFEST_NO",SqlDbType.Char,
				15, "MENIFEST_NO"));

			cmd.Parameters.Add(new SqlParameter("@Master_MFTNo",SqlDbType.Char,
				15, "Master_MFTNo"));

			cmd.Parameters.Add(new SqlParameter("@HOUSE_MFTNo",SqlDbType.Char,
				15, "HOUSE_MFTNo"));

			cmd.Parameters.Add(new SqlParameter("@Discharge_PORT",SqlDbType.Char,
				5, "Discharge_PORT"));

			cmd.Parameters.Add(new SqlParameter("@LOADING_PORT",SqlDbType.Char,
				5, "LOADING_PORT"));

			cmd.Parameters.Add(new SqlParameter("@VIA_PORT",SqlDbType.Char,
				5, "VIA_PORT"));

			cmd.Parameters.Add(new SqlParameter("@DIRECT_ENTRY",SqlDbType.Char,
				1, "DIRECT_ENTRY"));

			cmd.Parameters.Add(new SqlParameter("@COLOAD_AWB",SqlDbType.Char,
				15, "COLOAD_AWB"));

			cmd.Parameters.Add(new SqlParameter("@Marking",SqlDbType.Text,
				350, "Marking"));

			cmd.Parameters.Add(new SqlParameter("@OriginalBranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@OriginalJob_No",SqlDbType.Char,
				10,"Job_No"));
		}

		//----------------------------------------------------------------------------------------------------------
		//																										   |
		//																										   |
		//													Cargo Items Related Functions								   |
		//																										   |
		//																										   |
		//----------------------------------------------------------------------------------------------------------
		private FieldName_CargoItems UpdateFieldName_CargoItems(DataRow dr)
		{
			// Copies a cargo item row into a new field object. Int_LineNo goes through
			// Convert.ToInt16, so values outside -32768 to 32767 throw OverflowException, and
			// DBNull in any numeric column throws.
			FieldName_CargoItems CargoItemsFields = new FieldName_CargoItems();
            
			CargoItemsFields.BranchID			= dr["BRANCHID"].ToString();
			CargoItemsFields.Job_No				= dr["Job_No"].ToString();
			CargoItemsFields.LineNo				= dr["ITEM_NO"].ToString().Trim();
			CargoItemsFields.Int_LineNo			= Convert.ToInt16(dr["Int_LineNo"]);
			CargoItemsFields.ProductCode		= dr["PRODUCT_CODE"].ToString().Trim();
			CargoItemsFields.Description1		= dr["Item_Desc1"].ToString().Trim();
			CargoItemsFields.Description2		= dr["Item_Desc2"].ToString().Trim();
			CargoItemsFields.Origin				= dr["ORIGIN"].ToString().Trim();
			CargoItemsFields.HSType				= dr["HS_TYPE"].ToString().Trim();
			CargoItemsFields.PDKHS				= dr["PDK_CODE"].ToString().Trim();
			CargoItemsFields.AHTNHS				= dr["AHTN_CODE"].ToString().Trim();
			CargoItemsFields.StatQty			= Convert.ToDecimal(dr["STAT_QTY"]);
			CargoItemsFields.StatUnit			= dr["STAT_UNIT"].ToString().Trim();
			CargoItemsFields.DeclQty			= Convert.ToDecimal(dr["DECLARE_QTY"]);
			CargoItemsFields.DeclUnit			= dr["DECLARE_UNIT"].ToString().Trim();
			CargoItemsFields.ItemAmount			= Convert.ToDecimal(dr["Item_AMOUNT"]);

			// Import Duty
			CargoItemsFields.Import_DutyType	= dr["Import_DutyType"].ToString().Trim();
			CargoItemsFields.Import_ExptMethod	= dr["Import_ExptMethod"].ToString().Trim();
			// The Import_ExptDuty column fills the Import_ExptRate member; the save writes it back
			// to that same column.
			CargoItemsFields.Import_ExptRate	= Convert.ToDecimal(dr["Import_ExptDuty"]);
			CargoItemsFields.Import_ExptSpecDuty = Convert.ToDecimal(dr["Import_ExptSpecDuty"]);

			CargoItemsFields.ST_DutyType		= dr["ST_DutyType"].ToString().Trim();
			CargoItemsFields.ST_ExptMethod		= dr["ST_ExptMethod"].ToString().Trim();
			CargoItemsFields.ST_ExptRate		= Convert.ToDecimal(dr["ST_ExptRate"]);
			CargoItemsFields.ST_ExptSpecDuty	= Convert.ToDecimal(dr["ST_ExptSpecDuty"]);

			return(CargoItemsFields);
		}

		/// <summary>
		/// Returns the item line named by the key's Job_No, BranchID and Int_LineNo, read from the
		/// first matching row, or the Init_FieldName defaults when none matches. It always reads
		/// TableName.CD1Table.CD1_Items, while the save and delete methods take the table name as
		/// an argument.
		/// </summary>
		public FieldName_CargoItems GetRecord_CargoItemsInfo(CDS_ItemKey MainKey, DataSet DBDataset)
		{
			string				sfilter	= "";
			DataRow				DtRow	= null;
			FieldName_CargoItems		CargoItems_Info;

			CargoItems_Info = new FieldName_CargoItems();
			Init_FieldName.CargoItemsDetail(ref CargoItems_Info);

			string sTableName = TableName.CD1Table.CD1_Items;

			DataRow[]			DrRowColl;
			sfilter = "Job_No='" + FilterValue(MainKey.Job_No.Trim().ToString()) + "'";
			sfilter = sfilter + " and  BranchID ='" + FilterValue(MainKey.BranchID.Trim()) + "'";
			// Int_LineNo is compared as a quoted literal; for example, 3 gives Int_LineNo ='3'.
			// Unlike the other two values, it is neither trimmed nor quote-escaped.
			sfilter = sfilter + " and  Int_LineNo ='" + MainKey.Int_LineNo.ToString() + "'";

			DrRowColl = DBDataset.Tables[sTableName].Select(sfilter);

			if(DrRowColl.Length>0)
			{
				DtRow = DrRowColl[0];
				CargoItems_Info = UpdateFieldName_CargoItems(DtRow);
			}

			return (CargoItems_Info);
		}

		/// <summary>
		/// Writes the field object into an item row. Int_LineNo is not written here, so a found row
		/// keeps its own value, which the update and delete commands use to find it, and a new row
		/// keeps whatever the DataTable gives that column.
		/// </summary>
		private void SaveTableRow_CargoItemsDetails(DataRow dr, FieldName_CargoItems CargoItemsFields)
		{
			dr["BranchID"]				= CargoItemsFields.BranchID.ToString().Trim();
			dr["Job_No"]				= CargoItemsFields.Job_No.ToString().Trim();
			dr["ITEM_NO"]				= CargoItemsFields.LineNo.ToString().Trim();
			dr["PRODUCT_CODE"]			= CargoItemsFields.ProductCode.Trim();
			dr["ORIGIN"]				= CargoItemsFields.Origin.Trim();
			dr["HS_TYPE"]				= CargoItemsFields.HSType.Trim();
			dr["PDK_CODE"]				= CargoItemsFields.PDKHS.Trim();
			dr["AHTN_CODE"]				= CargoItemsFields.AHTNHS.Trim();
			dr["Item_Desc1"]			= CargoItemsFields.Description1.Trim();
			dr["Item_Desc2"]			= CargoItemsFields.Description2.Trim();
			dr["STAT_QTY"]				= CargoItemsFields.StatQty;
			dr["STAT_UNIT"]				= CargoItemsFields.StatUnit.Trim();
			dr["DECLARE_QTY"]			= CargoItemsFields.DeclQty;
			dr["DECLARE_UNIT"]			= CargoItemsFields.DeclUnit.Trim();
			dr["Item_AMOUNT"]			= CargoItemsFields.ItemAmount;

			// Import Duty
			dr["Import_DutyType"]		= CargoItemsFields.Import_DutyType.Trim();
			dr["Import_ExptMethod"]		= CargoItemsFields.Import_ExptMethod.Trim();
			dr["Import_ExptDuty"]		= CargoItemsFields.Import_ExptRate;
			dr["Import_ExptSpecDuty"]	= CargoItemsFields.Import_ExptSpecDuty;

			dr["ST_DutyType"]			= CargoItemsFields.ST_DutyType.Trim();
			// ST_ExptMethod is stored untrimmed, unlike Import_ExptMethod.
			dr["ST_ExptMethod"]			= CargoItemsFields.ST_ExptMethod;
			dr["ST_ExptRate"]			= CargoItemsFields.ST_ExptRate;
			dr["ST_ExptSpecDuty"]		= CargoItemsFields.ST_ExptSpecDuty;
		}

		/// <summary>
		/// Saves one cargo item line into pTableName, not a fixed table, then writes every pending
		/// change of that table. The key is Job_No, BranchID and Int_LineNo, so several lines of
		/// one job can sit side by side.
		/// </summary>
		public bool SaveRecord_CargoItemsDetails(string sEntryMode, 
			ref DataSet sDBDataset, DBMethods sDBAccess, string pTableName, FieldName_CargoItems CargoItems_Info)
		{
			bool				ActionSuccess			= false;
			DataRow				dr						= null;

			EntryMode		= sEntryMode;
			DBDataset		= sDBDataset;
			DBAccess		= sDBAccess;
			// pTableName is used for the lookup, the new row and the commands, so it must name a
			// table in the dataset that has the item columns.
			DBTableName		= pTableName;

			string
				filter;

			try
			{
				if(EntryMode=="NEW")
				{
					// Create a New Row
					dr = DBDataset.Tables[DBTableName].NewRow();
				
					// Update the Data Row
					SaveTableRow_CargoItemsDetails(dr, CargoItems_Info);
							
					// Add Data Row to Table
					DBDataset.Tables[DBTableName].Rows.Add(dr);
				}
				else // Edit Mode
				{
					// Edit looks up the row by Job_No, BranchID and Int_LineNo; a miss adds a new
					// row instead.
					filter = "Job_No='" + FilterValue(CargoItems_Info.Job_No.Trim()) + "'";
					filter = filter + " and  BranchID ='" + FilterValue(CargoItems_Info.BranchID.Trim()) + "'";
					filter = filter + " and  Int_LineNo ='" + CargoItems_Info.Int_LineNo.ToString() + " '";

					DataRow[] selectedrows = DBDataset.Tables[DBTableName].Select(filter);
					if(selectedrows.Length>0)
					{
						dr = selectedrows[0];
						SaveTableRow_CargoItemsDetails(dr, CargoItems_Info);
					}
					else
					{
						dr = DBDataset.Tables[DBTableName].NewRow();
						SaveTableRow_CargoItemsDetails(dr, CargoItems_Info);
						DBDataset.Tables[DBTableName].Rows.Add(dr);
					}
				}
				
				if(UpdateDBType_CargoItemsDetails(DBTableName)==false)
				{
					ActionSuccess = false;
				}
				else
				{
					ActionSuccess = true;
				}
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Cargo Item Details");
				ActionSuccess = false;
			}
			return(ActionSuccess);
		}

		/// <summary>
		/// Rebuilds the item commands for DBTableName and, for MSSQL, sends that table's pending
		/// changes from the DBDataset field; the result is false only after a caught exception.
		/// </summary>
		private bool UpdateDBType_CargoItemsDetails(string DBTableName)
		{
			bool	DBUpdated = false;
			
			try
			{
				SetAdapterCommand_CargoItemsDetails(DBTableName);

				switch (DBPara.DBType)
				{
					case "MSSQL":
						CD1DB_Adapter.Update(DBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Adpater Cargo Items Details DB");
			}
			return(DBUpdated);
		}

		/// <summary>
		/// Builds the item commands. Int_LineNo is not in the insert column list, so the insert
		/// sends no value for it, while update and delete find a row by BranchID, Job_No and
		/// Int_LineNo.
		/// </summary>
		private void SetAdapterCommand_CargoItemsDetails(string DBTableName)
		{
			switch (DBPara.DBType)
			{
				case "MSSQL":
					//--------------------------- Insert Command ---------------------------------------------
					SqlCommand insertCmd = new SqlCommand();
					// Twenty-three columns pair by position with the VALUES list. A new column
					// must be added here, in the SET list, in SetCmdParameter_CargoItemsDetails
					// and in both row copy methods.
					insertCmd.CommandText= "INSERT INTO " + DBTableName
						+ " (BranchID, Job_No, ITEM_NO, PRODUCT_CODE, "
						+ " ORIGIN, HS_TYPE, PDK_CODE, AHTN_CODE, "
						+ " Item_Desc1 , Item_Desc2, STAT_QTY, STAT_UNIT, "
						+ " DECLARE_QTY, DECLARE_UNIT, Item_AMOUNT, "
						+ " Import_DutyType, Import_ExptMethod, Import_ExptDuty, Import_ExptSpecDuty, "
						+ " ST_DutyType, ST_ExptMethod , ST_ExptRate, ST_ExptSpecDuty "
						+ " ) "
						+ "VALUES ( "
						+ " @BranchID, @Job_No, @ITEM_NO, @PRODUCT_CODE, "
						+ " @ORIGIN, @HS_TYPE, @PDK_CODE, @AHTN_CODE, "
						+ " @Item_Desc1, @Item_Desc2, @STAT_QTY, @STAT_UNIT, "
						+ " @DECLARE_QTY, @DECLARE_UNIT, @Item_AMOUNT, "
						+ " @Import_DutyType, @Import_ExptMethod, @Import_ExptDuty, @Import_ExptSpecDuty, "
						+ " @ST_DutyType, @ST_ExptMethod , @ST_ExptRate, @ST_ExptSpecDuty "
						+ ")";
					SetCmdParameter_CargoItemsDetails(ref insertCmd);
					CD1DB_Adapter.InsertCommand = insertCmd;

					//---------------------------- Update Command --------------------------------------------
					SqlCommand updateCmd = new SqlCommand();
					// The SET list leaves Int_LineNo out, so an update never changes a line
					// number; the WHERE clause needs that number to pick one line of the job.
					updateCmd.CommandText = "UPDATE " + DBTableName
						+ " SET "
						+ "BranchID =@BranchID, Job_No =@Job_No, ITEM_NO=@ITEM_NO, "
						+ " PRODUCT_CODE =@PRODUCT_CODE, ORIGIN =@ORIGIN,HS_TYPE =@HS_TYPE, "
						+ " PDK_CODE =@PDK_CODE, AHTN_CODE =@AHTN_CODE, Item_Desc1 =@Item_Desc1, "
						+ " Item_Desc2 =@Item_Desc2, STAT_QTY =@STAT_QTY,STAT_UNIT =@STAT_UNIT, "
						+ " DECLARE_QTY =@DECLARE_QTY,DECLARE_UNIT =@DECLARE_UNIT,Item_AMOUNT =@Item_AMOUNT, "
						+ " Import_DutyType =@Import_DutyType, Import_ExptMethod =@Import_ExptMethod, "
						+ " Import_ExptDuty =@Import_ExptDuty, Import_ExptSpecDuty =@Import_ExptSpecDuty, "
						+ " ST_DutyType =@ST_DutyType, ST_ExptMethod =@ST_ExptMethod, "
						+ " ST_ExptRate =@ST_ExptRate, ST_ExptSpecDuty =@ST_ExptSpecDuty "
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No and "
						+ "Int_LineNo = @OriginalInt_LineNo" + " ) ";
					SetCmdParameter_CargoItemsDetails(ref updateCmd);
					CD1DB_Adapter.UpdateCommand = updateCmd;

					//--------------------------- Delete Command ---------------------------------------------
					SqlCommand deleteCmd = new SqlCommand();
					deleteCmd.CommandText = "DELETE FROM " + DBTableName
						+" WHERE ("
						+ "BranchID = @OriginalBranchID and "
						+ "Job_No = @OriginalJob_No and "
						+ "Int_LineNo = @OriginalInt_LineNo" + " ) ";
					SetCmdParameter_CargoItemsDetails(ref deleteCmd);
					CD1DB_Adapter.DeleteCommand = deleteCmd;
					break;

				case "MYSQL":

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Adds one parameter per item column plus three Original key parameters, Int_LineNo among
		/// them, each reading the DataRow column named last. Sizes cap the text sent; for example,
		/// PRODUCT_CODE goes out as at most 40 characters.
		/// </summary>
		private void SetCmdParameter_CargoItemsDetails(ref SqlCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.Connection = DBAccess.MSSQLConnection;
			cmd.CommandType = CommandType.Text;

            //Set the command parameters			
			cmd.Parameters.Add(new SqlParameter("@BranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@Job_No",SqlDbType.Char,
				10,"Job_No"));

			cmd.Parameters.Add(new SqlParameter("@ITEM_NO",SqlDbType.Char,
				4,"ITEM_NO"));

			cmd.Parameters.Add(new SqlParameter("@PRODUCT_CODE",SqlDbType.Char,
				40, "PRODUCT_CODE"));

			cmd.Parameters.Add(new SqlParameter("@ORIGIN",SqlDbType.Char,
				2, "ORIGIN"));

			cmd.Parameters.Add(new SqlParameter("@HS_TYPE",SqlDbType.Char,
				1, "HS_TYPE"));

			cmd.Parameters.Add(new SqlParameter("@PDK_CODE",SqlDbType.Char,
				11, "PDK_CODE"));

			cmd.Parameters.Add(new SqlParameter("@AHTN_CODE",SqlDbType.Char,
				13, "AHTN_CODE"));

			cmd.Parameters.Add(new SqlParameter("@Item_Desc1",SqlDbType.Char,
				35, "Item_Desc1"));

			cmd.Parameters.Add(new SqlParameter("@Item_Desc2",SqlDbType.Char,
				35, "Item_Desc2"));

			cmd.Parameters.Add(new SqlParameter("@STAT_QTY",SqlDbType.Decimal,
				14, "STAT_QTY"));

			cmd.Parameters.Add(new SqlParameter("@STAT_UNIT",SqlDbType.Char,
				3, "STAT_UNIT"));

			cmd.Parameters.Add(new SqlParameter("@DECLARE_QTY",SqlDbType.Decimal,
				14, "DECLARE_QTY"));

			cmd.Parameters.Add(new SqlParameter("@DECLARE_UNIT",SqlDbType.Char,
				3, "DECLARE_UNIT"));

			cmd.Parameters.Add(new SqlParameter("@Item_AMOUNT",SqlDbType.Decimal,
				18, "Item_AMOUNT"));

			// Import Duty
			cmd.Parameters.Add(new SqlParameter("@Import_DutyType",SqlDbType.Char,
				1, "Import_DutyType"));

			cmd.Parameters.Add(new SqlParameter("@Import_ExptMethod",SqlDbType.Char,
				1, "Import_ExptMethod"));

			cmd.Parameters.Add(new SqlParameter("@Import_ExptDuty",SqlDbType.Decimal,
				10, "Import_ExptDuty"));

			cmd.Parameters.Add(new SqlParameter("@Import_ExptSpecDuty",SqlDbType.Decimal,
				10, "Import_ExptSpecDuty"));

			cmd.Parameters.Add(new SqlParameter("@ST_DutyType",SqlDbType.Char,
				1, "ST_DutyType"));

			cmd.Parameters.Add(new SqlParameter("@ST_ExptMethod",SqlDbType.Char,
				1, "ST_ExptMethod"));

			cmd.Parameters.Add(new SqlParameter("@ST_ExptRate",SqlDbType.Decimal,
				10, "ST_ExptRate"));

			cmd.Parameters.Add(new SqlParameter("@ST_ExptSpecDuty",SqlDbType.Decimal,
				10, "ST_ExptSpecDuty"));

			// Only the update and delete commands name @OriginalInt_LineNo; the insert receives it
			// unused.
			cmd.Parameters.Add(new SqlParameter("@OriginalInt_LineNo",SqlDbType.Int,
				10,"Int_LineNo"));
			
			cmd.Parameters.Add(new SqlParameter("@OriginalBranchID",SqlDbType.Char,
				10,"BranchID"));

			cmd.Parameters.Add(new SqlParameter("@OriginalJob_No",SqlDbType.Char,
				10,"Job_No"));
			
		}

		/// <summary>
		/// Sends every pending change of pTableName in the given dataset: rows the caller has
		/// marked deleted, along with any added or modified rows. Like the Save methods, it sets
		/// all three shared fields, then rebuilds the item commands before Update. Returns true
		/// unless an exception was caught and shown.
		/// </summary>
		public bool DBDelete_CargoItems(ref DataSet sDBDataset, string pTableName, DBMethods sDBAccess)
		{
			bool	DBUpdated = false;

			DBTableName		= pTableName;
			DBAccess		= sDBAccess;
			DBDataset		= sDBDataset;

			try
			{
				SetAdapterCommand_CargoItemsDetails(DBTableName);
							
				switch (DBPara.DBType)
				{
					case "MSSQL":
						// Deleted rows are matched by BranchID, Job_No and Int_LineNo through the
						// delete command built just above.
						CD1DB_Adapter.Update(DBDataset,DBTableName);
						break;
					case "MYSQL":
						break;
				}
				DBUpdated = true;
			}
			catch (Exception error)
			{
				MessageBox.Show(error.Source+"\n"+error.Message,"Update Adapter");

			}
			return(DBUpdated);
		}
	}
}
