// Runs what a caller of the library does: saves a job header and its local trader, reads the job
// back from the database and lists the local traders.
using System;
using System.Configuration;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.IXNEDEX.CDSuite.DBUpdate;
using SolvoRio.Library.DBComponents;

namespace CustomsData.Example
{
    public static class Program
    {
        /// <summary>
        /// Takes an optional connection string as its first argument, else the ConnectionString app
        /// setting, and returns 0 on success or 1 when a save or the local-trader load returns
        /// false.
        /// </summary>
        public static int Main(string[] args)
        {
            // DBMethods reads DBPara.ConnectionString in its constructor, so both settings must be
            // set before the first DBMethods is made.
            DBPara.DBType = "MSSQL";
            DBPara.ConnectionString = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["ConnectionString"];
            DBMethods db = new DBMethods();
            DataSet ds = new DataSet();
            Update_CDS1Table cd1 = new Update_CDS1Table();
            // ds and db are the DataSet and connection that both saves below work through.
            cd1.OpenffTables_CD1(ref ds, db);

            FieldName_JobHeader job = new FieldName_JobHeader();
            // Fields not set below keep whatever Init_FieldName gives them.
            Init_FieldName.JobHeaderDetails(ref job);
            job.BranchID = "HQ";
            job.Job_No = "JOB0001";
            job.Open_Date = DateTime.Today;
            job.Trx_Type = "IMP";
            job.LT_Code = "LT001";

            FieldName_TPartner trader = new FieldName_TPartner();
            Init_FieldName.TPartnerDetail(ref trader);
            trader.BranchID = job.BranchID;
            trader.Job_No = job.Job_No;
            // BP_Type holds the enum's number as text, not its name.
            trader.BP_Type = ((int)BPartner_Type.LocalTrader).ToString();
            trader.Name = "Harbour Trading Sdn Bhd";
            trader.Address1 = "12 Jalan Pelabuhan";

            // EDIT adds the job and trader the first time and updates them on later runs.
            if (!cd1.SaveRecord_JobHeader("EDIT", ref ds, db, job)
                || !new CDS_DBUpdate().SaveRecord_BusinessPartner("EDIT", ref ds, db, TableName.CD1Table.JobTrader, trader))
                return 1;

            // A new DataSet and DBMethods, so what is printed comes from what OpenffTables_CD1
            // loads, not from rows still held in ds.
            DataSet reread = new DataSet();
            cd1.OpenffTables_CD1(ref reread, new DBMethods());
            FieldName_JobHeader back = new FieldName_JobHeader();
            cd1.GetRecord_JobHeader(new CDS_MainKey { BranchID = "HQ", Job_No = "JOB0001" }, reread, ref back);
            Console.WriteLine("Job {0}/{1} opened {2:yyyy-MM-dd}, {3}, local trader {4}",
                back.BranchID, back.Job_No, back.Open_Date, back.Trx_Type, back.LT_Code);

            if (!CD1Table.LoadRecords.CD1_LocalTrader(ref reread, db))
                return 1;
            // Each row must have BranchID, Job_No, Name and Address1 columns; a missing one makes
            // the DataRow indexer throw.
            foreach (DataRow row in reread.Tables[TableName.StdTable.LocalTrader].Rows)
                Console.WriteLine("Local trader of {0}/{1}: {2}, {3}", row["BranchID"], row["Job_No"], row["Name"], row["Address1"]);
            return 0;
        }
    }
}
