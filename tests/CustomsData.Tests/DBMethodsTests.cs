using System;
using System.Data;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CustomsData.Tests
{
    [Collection("database")]
    public class DBMethodsTests
    {
        [Fact]
        public void GetTableRecords_LoadsTypedRows_AndAReloadReplacesThem()
        {
            // The values travel as parameters @p0 to @p2, so the int and the DateTime reach their
            // columns typed, and the asserts below compare them as such.
            StandIn.Scalar("INSERT INTO ffCD1_Vehicle (BranchID, Job_No, Line_No, Brand, CC, Mft_Date) VALUES (@p0, 'DBM1', '1', 'Kancil', @p1, @p2)",
                "B1", 660, new DateTime(2020, 5, 6, 7, 8, 9));
            StandIn.Scalar("INSERT INTO ffCD1_DeclarationType (BranchID, Job_No, With_GE, STax_RegisterDate) VALUES ('B1', 'DBM1', @p0, NULL)", true);
            DataSet ds = new DataSet();
            DBMethods db = new DBMethods();
            bool loaded = false, reloaded = false;

            Assert.Empty(MessageBoxes.Closed(() =>
            {
                loaded = db.GetTableRecords("Vehicle", "SELECT * FROM ffCD1_Vehicle WHERE Job_No = 'DBM1'", ref ds);
                // The same query into the same table name; the single row expected below shows
                // that this reload replaced the first load's row.
                reloaded = db.GetTableRecords("Vehicle", "SELECT * FROM ffCD1_Vehicle WHERE Job_No = 'DBM1'", ref ds);
                db.GetTableRecords("Declaration", "SELECT * FROM ffCD1_DeclarationType WHERE Job_No = 'DBM1'", ref ds);
            }));

            Assert.True(loaded && reloaded);
            DataTable vehicles = ds.Tables["Vehicle"];
            Assert.Single(vehicles.Rows);
            Assert.Equal("Kancil", vehicles.Rows[0]["Brand"]);
            Assert.Equal(660, vehicles.Rows[0]["CC"]);
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), vehicles.Rows[0]["Mft_Date"]);
            // The bit column comes back as a bool, and the NULL date as DBNull.Value, not as a
            // blank date.
            Assert.Equal(true, ds.Tables["Declaration"].Rows[0]["With_GE"]);
            Assert.Equal(DBNull.Value, ds.Tables["Declaration"].Rows[0]["STax_RegisterDate"]);
        }

        [Fact]
        public void FetchRecord_IsTrueForACountAboveZero_AndFalseForZero()
        {
            StandIn.Scalar("INSERT INTO ffCD1_Container (BranchID, Job_No, CT_NO) VALUES ('B1', 'DBM2', 'C1')");
            DBMethods db = new DBMethods();

            Assert.True(db.FetchRecord("SELECT COUNT(Job_No) FROM ffCD1_Container WHERE Job_No = 'DBM2'"));
            // No container has job NONE, so the count of zero must give false.
            Assert.False(db.FetchRecord("SELECT COUNT(Job_No) FROM ffCD1_Container WHERE Job_No = 'NONE'"));
        }

        [Fact]
        public void AQueryOnAMissingTable_ShowsItsMessageBox_AndReturnsFalse()
        {
            DataSet ds = new DataSet();
            DBMethods db = new DBMethods();
            bool loaded = true, fetched = true;

            // One box per failing call, in call order, each titled after the method that failed.
            Assert.Equal(new[] { "Get Table Records", "Fetch Record" }, MessageBoxes.Closed(() =>
            {
                loaded = db.GetTableRecords("Missing", "SELECT * FROM NoSuchTable", ref ds);
                fetched = db.FetchRecord("SELECT COUNT(*) FROM NoSuchTable");
            }));
            Assert.False(loaded);
            Assert.False(fetched);
        }
    }
}
