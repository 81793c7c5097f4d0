/*
 * Tests DeclarationType_DBAccess through its base class against ffCD1_DeclarationType: existence
 * checks, saves, fetching into a record and sending deletes. Every key carries EntryMode "NEW",
 * yet a second save for the same job must update the one row. The tests therefore expect the
 * database to decide whether a save inserts or edits, not the mode. The last test loads a DataSet
 * before the job exists and saves through it afterwards, and expects that save to fail with one
 * message box.
 */
using System;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.Library;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CustomsData.Tests
{
    [Collection("database")]
    public class DeclarationTypeTests
    {
        const string Table = "ffCD1_DeclarationType";

        /// <summary>
        /// EntryMode stays "NEW" on every call, including repeat saves of the same job.
        /// </summary>
        static Appl_MainKey Key(string jobNo)
        {
            return new Appl_MainKey { TableName = Table, BranchID = "B1", Job_No = jobNo, EntryMode = "NEW" };
        }

        /// <summary>
        /// Init_FieldName gives the blank record. Only GE fields and the register date are set, so
        /// With_SP keeps its initial value, which the fetch expects to be false.
        /// </summary>
        static DeclarationType_BaseClass.FieldName Exemption(DeclarationType_BaseClass declaration, string jobNo, string geRefNo)
        {
            DeclarationType_BaseClass.FieldName info = declaration.Init_FieldName();
            info.BranchID = "B1";
            info.Job_No = jobNo;
            info.With_GE = true;
            info.GE_RefNo = geRefNo;
            info.STax_RegisterDate = new DateTime(2023, 12, 31);
            return info;
        }

        [Fact]
        public void Exemption_SavedAsNewThenAsEdit_ByTheDatabase_IsFetched_AndDeleted()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DeclarationType_BaseClass declaration = new DeclarationType_DBAccess();
                DataSet ds = StandIn.Load(db, Table);
                // CheckRecordExist asks the database, so it flips from false to true once the
                // first save has gone through.
                Assert.False(declaration.CheckRecordExist(Key("DT1"), db));
                Assert.True(declaration.SaveRecord_DBAdapter(Key("DT1"), ref ds, db, Exemption(declaration, "DT1", "GE-1")));
                Assert.True(declaration.CheckRecordExist(Key("DT1"), db));

                // Reloaded so the DataSet holds DT1 before the second save, unlike the stale
                // DataSet in the last test.
                ds = StandIn.Load(db, Table);
                Assert.True(declaration.SaveRecord_DBAdapter(Key("DT1"), ref ds, db, Exemption(declaration, "DT1", "GE-2")));
                // One row after two saves shows that the second save edited DT1 rather than
                // inserting again.
                Assert.Equal(1, StandIn.Count(Table, "Job_No = 'DT1'"));

                DataSet reread = StandIn.Load(db, Table);
                // FetchRecord reads from the DataSet it is given, here a fresh load, so GE-2 must
                // have reached the database.
                DeclarationType_BaseClass.FieldName back = declaration.FetchRecord(Key("DT1"), reread);
                Assert.Equal("GE-2", back.GE_RefNo);
                Assert.True(back.With_GE);
                Assert.False(back.With_SP);
                Assert.Equal(new DateTime(2023, 12, 31), back.STax_RegisterDate);

                reread.Tables[Table].Select("Job_No = 'DT1'")[0].Delete();
                // The delete is made in reread, and DeleteRecords is expected to send it, after
                // which the database no longer has the job.
                Assert.True(declaration.DeleteRecords(Key("DT1"), reread, db));
                Assert.False(declaration.CheckRecordExist(Key("DT1"), db));

                Assert.True(declaration.SaveRecord_DBAdapter(Key("DT'3"), ref ds, db, Exemption(declaration, "DT'3", "GE-1")));
                // This ds has been through the first save of DT'3. Unlike the stale DataSet below,
                // it is expected to let the second save succeed, and the fetch must then see GE-3.
                Assert.True(declaration.SaveRecord_DBAdapter(Key("DT'3"), ref ds, db, Exemption(declaration, "DT'3", "GE-3")));
                Assert.Equal("GE-3", declaration.FetchRecord(Key("DT'3"), StandIn.Load(db, Table)).GE_RefNo);
            });
        }

        [Fact]
        public void FetchRecord_WithNoRow_ReturnsTheBlankRecord()
        {
            DataSet ds = StandIn.Load(new DBMethods(), Table);

            // No row has job NONE, so the blank record is expected: an empty GE_RefNo and a
            // register date of 1900-01-01.
            DeclarationType_BaseClass.FieldName blank = new DeclarationType_DBAccess().FetchRecord(Key("NONE"), ds);

            Assert.Equal("", blank.GE_RefNo);
            Assert.Equal(new DateTime(1900, 1, 1), blank.STax_RegisterDate);
        }

        [Fact]
        public void ASaveTheDatabaseRefuses_ShowsItsMessageBox_AndReturnsFalse()
        {
            DBMethods db = new DBMethods();
            DeclarationType_BaseClass declaration = new DeclarationType_DBAccess();
            // Loaded before DT2 exists, so this DataSet never holds that job.
            DataSet stale = StandIn.Load(db, Table);
            DataSet ds = StandIn.Load(db, Table);
            MessageBoxes.None(() => Assert.True(declaration.SaveRecord_DBAdapter(Key("DT2"), ref ds, db, Exemption(declaration, "DT2", "GE-1"))));
            bool saved = true;

            // The database has the job, the DataSet loaded before it does not: the edit becomes an insert.
            Assert.Equal(new[] { "Update Warehouse Adapter" },
                MessageBoxes.Closed(() => saved = declaration.SaveRecord_DBAdapter(Key("DT2"), ref stale, db, Exemption(declaration, "DT2", "GE-2"))));
            // The refused save returns false instead of throwing.
            Assert.False(saved);
        }
    }
}
