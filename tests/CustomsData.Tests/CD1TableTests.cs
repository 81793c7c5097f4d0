using System;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.IXNEDEX.CDSuite.DBUpdate;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CustomsData.Tests
{
    [Collection("database")]
    public class CD1TableTests
    {
        [Fact]
        public void Listings_ReadJobsWithTheirLocalTrader_AndTheTradersByType()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DataSet ds = new DataSet();
                Update_CDS1Table cd1 = new Update_CDS1Table();
                CDS_DBUpdate update = new CDS_DBUpdate();
                // Loads the CD1 tables into ds first, because every save below works on that
                // DataSet, which is passed by ref.
                cd1.OpenffTables_CD1(ref ds, db);
                FieldName_JobHeader job = new FieldName_JobHeader();
                Init_FieldName.JobHeaderDetails(ref job);
                job.BranchID = "B1";
                job.Job_No = "LST1";
                Assert.True(cd1.SaveRecord_JobHeader("NEW", ref ds, db, job));
                // Two passes save one trader each for the same job, so the listings below have a
                // local and an overseas trader to tell apart.
                foreach (BPartner_Type type in new[] { BPartner_Type.LocalTrader, BPartner_Type.OverseaTrader })
                {
                    FieldName_TPartner trader = new FieldName_TPartner();
                    Init_FieldName.TPartnerDetail(ref trader);
                    trader.BranchID = "B1";
                    trader.Job_No = "LST1";
                    // BP_Type holds the enum's integer as text, which is the code the listings and
                    // GetRecord_TPartnerInfo match on.
                    trader.BP_Type = ((int)type).ToString();
                    // Adding the enum value to a string gives its name, so the names become
                    // "LocalTrader of LST1" and "OverseaTrader of LST1", as asserted below.
                    trader.Name = type + " of LST1";
                    Assert.True(update.SaveRecord_BusinessPartner("NEW", ref ds, db, TableName.CD1Table.JobTrader, trader));
                }

                // A separate DataSet, so the listing tables cannot be confused with the tables the
                // saves filled.
                DataSet listing = new DataSet();
                Assert.True(CD1Table.LoadRecords.CD1_RecordDetails(ref listing, db));
                Assert.True(CD1Table.LoadRecords.CD1_LocalTrader(ref listing, db));
                Assert.True(CD1Table.LoadRecords.CD1_OverseaTrader(ref listing, db));

                // Exactly one listing row is expected for the job even though it has two traders,
                // and that row's Name column must be the local trader's.
                DataRow[] jobs = listing.Tables[TableName.StdTable.RecordListingDetails].Select("Job_No = 'LST1'");
                Assert.Single(jobs);
                Assert.Equal("LocalTrader of LST1", jobs[0]["Name"]);
                Assert.Equal(new object[] { "LocalTrader of LST1" }, Names(listing.Tables[TableName.StdTable.LocalTrader]));
                Assert.Equal(new object[] { "OverseaTrader of LST1" }, Names(listing.Tables[TableName.StdTable.OverseaTrader]));
            });
        }

        /// <summary>
        /// Returns the Name values of the LST1 rows of one trader table, in row order, so a whole
        /// table can be compared with a one-element array.
        /// </summary>
        static object[] Names(DataTable traders)
        {
            return Array.ConvertAll(traders.Select("Job_No = 'LST1'"), row => row["Name"]);
        }
    }
}
