/*
 * Exercises Update_CDS1Table against a real database: it opens the CD1 tables, saves job headers,
 * cargo invoices, shipments and cargo items as NEW or EDIT, reads them back and deletes them. Most
 * tests save through one DataSet and DBMethods, then load a fresh DataSet and read it through the
 * GetRecord_* methods or the CDS_DBUpdate row readers. Checking the fresh copy proves the values
 * reached the database and not just the in-memory rows. Rows are found by BranchID and Job_No,
 * plus Int_LineNo for cargo items. Each test uses its own job numbers so rows left in the shared
 * database do not collide.
 */
using System;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.IXNEDEX.CDSuite.DBUpdate;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CustomsData.Tests
{
    /// <summary>
    /// Every test class in the "database" collection runs one at a time under xUnit, because all of
    /// them write to the same tables.
    /// </summary>
    [Collection("database")]
    public class Update_CDS1TableTests
    {
        /// <summary>
        /// Builds a job header with fixed values. Open_Date 2024-03-01 is the value later asserts
        /// expect to survive an edit and to stay on the untouched branch.
        /// </summary>
        static FieldName_JobHeader Job(string branch, string jobNo)
        {
            FieldName_JobHeader job = new FieldName_JobHeader();
            // Runs before the assignments below, so any field not set here keeps whatever
            // JobHeaderDetails gives it.
            Init_FieldName.JobHeaderDetails(ref job);
            job.BranchID = branch;
            job.Job_No = jobNo;
            job.Open_Date = new DateTime(2024, 3, 1);
            job.Trx_Type = "IMP";
            job.Shipment_Type = "S";
            job.Transport_Mode = "1";
            job.LT_Code = "LT1";
            job.OT_Code = "OT1";
            return job;
        }

        /// <summary>
        /// The BranchID plus Job_No key that the GetRecord_* readers match on.
        /// </summary>
        static CDS_MainKey Key(string branch, string jobNo)
        {
            return new CDS_MainKey { BranchID = branch, Job_No = jobNo };
        }

        [Fact]
        public void OpenffTables_CD1_LoadsTheThreeTables_AndAReloadReplacesTheirRows()
        {
            StandIn.Scalar("INSERT INTO ffCD1_JobHeader (BranchID, Job_No) VALUES ('B1', 'OPEN1')");
            DataSet ds = new DataSet();
            MessageBoxes.None(() =>
            {
                new Update_CDS1Table().OpenffTables_CD1(ref ds, new DBMethods());
                // A second open into the same DataSet must replace the rows, not append them.
                // Assert.Single below fails if OPEN1 appears twice.
                new Update_CDS1Table().OpenffTables_CD1(ref ds, new DBMethods());
            });

            // JobTrader and Container are loaded as well as JobHeader, even though this test
            // inserts only into JobHeader.
            Assert.True(ds.Tables.Contains(TableName.CD1Table.JobTrader));
            Assert.True(ds.Tables.Contains(TableName.CD1Table.Container));
            Assert.Single(ds.Tables[TableName.CD1Table.JobHeader].Select("Job_No = 'OPEN1'"));
        }

        [Fact]
        public void JobHeader_SavedNewThenEdited_ReadsBackEveryField_AndIsDeletedWithItsRow()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DataSet ds = new DataSet();
                Update_CDS1Table cd1 = new Update_CDS1Table();
                cd1.OpenffTables_CD1(ref ds, db);
                FieldName_JobHeader job = Job("B1", "JH1");
                // NEW then EDIT on the same DataSet. The edit changes every field except
                // Open_Date.
                Assert.True(cd1.SaveRecord_JobHeader("NEW", ref ds, db, job));
                job.Trx_Type = "EXP";
                job.Shipment_Type = "A";
                job.Transport_Mode = "4";
                job.Import_Date = new DateTime(2024, 4, 2);
                job.LT_Code = "LT2";
                job.OT_Code = "OT2";
                Assert.True(cd1.SaveRecord_JobHeader("EDIT", ref ds, db, job));

                // A fresh DataSet, so the values below come from the database rather than from the
                // rows the saves changed.
                DataSet reread = new DataSet();
                cd1.OpenffTables_CD1(ref reread, new DBMethods());
                FieldName_JobHeader back = new FieldName_JobHeader();
                cd1.GetRecord_JobHeader(Key("B1", "JH1"), reread, ref back);
                // The last element checks that Open_Date still holds the NEW value after the EDIT.
                Assert.Equal(new object[] { "EXP", "A", "4", new DateTime(2024, 4, 2), "LT2", "OT2", new DateTime(2024, 3, 1) },
                    new object[] { back.Trx_Type, back.Shipment_Type, back.Transport_Mode, back.Import_Date, back.LT_Code, back.OT_Code, back.Open_Date });
                DataRow row = reread.Tables[TableName.CD1Table.JobHeader].Select("Job_No = 'JH1'")[0];
                // A second reader, SetValue_IJobHeader, maps the raw row and must agree with
                // GetRecord_JobHeader.
                Assert.Equal("LT2", new CDS_DBUpdate().SetValue_IJobHeader(row).LT_Code);

                // DataRow.Delete only marks the row as Deleted. DeleteJobHeaderDBType must send
                // that deletion to the database, which the count of 0 confirms.
                row.Delete();
                Assert.True(cd1.DeleteJobHeaderDBType(reread, new DBMethods()));
                Assert.Equal(0, StandIn.Count(TableName.CD1Table.JobHeader, "Job_No = 'JH1'"));

                // A job with no import date in the database reads with the blank date.
                StandIn.Scalar("INSERT INTO ffCD1_JobHeader (BranchID, Job_No, Open_Date) VALUES ('B1', 'JH3', '2024-03-01')");
                // The row inserted by SQL leaves Import_Date unset. Both readers must turn it into
                // 1900-01-01.
                cd1.OpenffTables_CD1(ref reread, new DBMethods());
                Assert.Equal(new DateTime(1900, 1, 1), cd1.GetRecord_JobHeader(Key("B1", "JH3"), reread, ref back).Import_Date);
                row = reread.Tables[TableName.CD1Table.JobHeader].Select("Job_No = 'JH3'")[0];
                Assert.Equal(new DateTime(1900, 1, 1), new CDS_DBUpdate().SetValue_IJobHeader(row).Import_Date);
            });
        }

        [Fact]
        public void JobHeader_EditAndDelete_LeaveTheSameJobNumberInAnotherBranch()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DataSet ds = new DataSet();
                Update_CDS1Table cd1 = new Update_CDS1Table();
                cd1.OpenffTables_CD1(ref ds, db);
                // The same job number is saved under two branches, so the edit and the delete
                // below must match on BranchID as well as Job_No.
                Assert.True(cd1.SaveRecord_JobHeader("NEW", ref ds, db, Job("B1", "JH2")));
                Assert.True(cd1.SaveRecord_JobHeader("NEW", ref ds, db, Job("B2", "JH2")));
                FieldName_JobHeader edit = Job("B1", "JH2");
                edit.Open_Date = new DateTime(2025, 1, 1);
                Assert.True(cd1.SaveRecord_JobHeader("EDIT", ref ds, db, edit));
                ds.Tables[TableName.CD1Table.JobHeader].Select("Job_No = 'JH2' and BranchID = 'B1'")[0].Delete();
                Assert.True(cd1.DeleteJobHeaderDBType(ds, db));
            });

            // B2 still has the 2024-03-01 Open_Date, so the B1 edit to 2025 did not touch it. The
            // next assert shows that only B1 was deleted.
            Assert.Equal(1, StandIn.Count(TableName.CD1Table.JobHeader, "Job_No = 'JH2' and BranchID = 'B2' and Open_Date = '2024-03-01 00:00:00.000'"));
            Assert.Equal(0, StandIn.Count(TableName.CD1Table.JobHeader, "Job_No = 'JH2' and BranchID = 'B1'"));
        }

        [Fact]
        public void GetRecord_JobHeader_WithNoMatchingRow_ReturnsBlankRecord()
        {
            // No database is used here. The table is built in memory with just the two key
            // columns, and its only row is key J1.
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add(TableName.CD1Table.JobHeader);
            table.Columns.Add("BranchID");
            table.Columns.Add("Job_No");
            table.Rows.Add("B1", "J1");
            // The Job_No passed in holds "stale". The blank result shows a key with no match does
            // not keep the value passed in.
            FieldName_JobHeader info = new FieldName_JobHeader { Job_No = "stale" };

            FieldName_JobHeader result = new Update_CDS1Table().GetRecord_JobHeader(Key("B1", "J2"), ds, ref info);

            Assert.Equal("", result.Job_No);
            Assert.Equal("", result.LT_Code);
            Assert.Equal(new DateTime(1900, 1, 1), result.Open_Date);
            Assert.Equal(new DateTime(1900, 1, 1), result.Import_Date);
        }

        [Fact]
        public void CargoInvoice_Saved_ReadsBackThroughBothReaders()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DataSet ds = StandIn.Load(db, TableName.CD1Table.CargoInvoice);
                FieldName_CargoInvoice invoice = new FieldName_CargoInvoice();
                Init_FieldName.CargoInvoiceDetails(ref invoice);
                invoice.BranchID = "B1";
                invoice.Job_No = "INV1";
                invoice.Invoice_No = "INV-77";
                invoice.Invoice_Date = new DateTime(2024, 2, 3);
                // A value with two decimals and a rate with four check that the save keeps decimal
                // precision.
                invoice.Invoice_Value = 1234.56m;
                invoice.Exchange_Rate = 4.1234m;
                invoice.PackageNo = 12;
                // A line break and leading spaces check that Marking is stored and read back
                // without trimming.
                invoice.Marking = "N/M\r\n  fragile";
                Assert.True(new Update_CDS1Table().SaveRecord_CargoInvoiceDetails("NEW", ref ds, db, invoice));

                DataSet reread = StandIn.Load(new DBMethods(), TableName.CD1Table.CargoInvoice);
                FieldName_CargoInvoice back = new Update_CDS1Table().GetRecord_CargoInvoiceInfo(Key("B1", "INV1"), reread);
                Assert.Equal("INV-77", back.Invoice_No);
                Assert.Equal(1234.56m, back.Invoice_Value);
                Assert.Equal(4.1234m, back.Exchange_Rate);
                Assert.Equal(12m, back.PackageNo);
                Assert.Equal(new DateTime(2024, 2, 3), back.Invoice_Date);
                DataRow row = reread.Tables[TableName.CD1Table.CargoInvoice].Select("Job_No = 'INV1'")[0];
                // Marking is checked through the CDS_DBUpdate row reader, not
                // GetRecord_CargoInvoiceInfo.
                Assert.Equal("N/M\r\n  fragile", new CDS_DBUpdate().UpdateFieldName_CargoInvoice(row).Marking);

                // The three Receive_* strings are set to "1" first, so the assert proves that
                // CargoInvoiceDetails resets them to "".
                invoice.Receive_Amount = invoice.Receive_Exchange_Rate = invoice.Receive_Currency = "1";
                Init_FieldName.CargoInvoiceDetails(ref invoice);
                Assert.Equal(new[] { "", "", "" }, new[] { invoice.Receive_Amount, invoice.Receive_Exchange_Rate, invoice.Receive_Currency });
            });
        }

        [Fact]
        public void Shipment_Saved_ReadsBack()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                DataSet ds = StandIn.Load(db, TableName.CD1Table.Shipment);
                FieldName_Shipment shipment = new FieldName_Shipment();
                Init_FieldName.ShipmentDetails(ref shipment);
                shipment.BranchID = "B1";
                shipment.Job_No = "SHP1";
                shipment.VesselID = "9V1234";
                shipment.Load_Port = "SGSIN";
                // The ETA includes a time of 08:00, so the read-back also checks that the time of
                // day survives.
                shipment.SchdETA_Date = new DateTime(2024, 6, 7, 8, 0, 0);
                Assert.True(new Update_CDS1Table().SaveRecord_ShipmentDetails("NEW", ref ds, db, shipment));

                DataSet reread = StandIn.Load(new DBMethods(), TableName.CD1Table.Shipment);
                FieldName_Shipment back = new Update_CDS1Table().GetRecord_ShipmentInfo(Key("B1", "SHP1"), reread);
                Assert.Equal("9V1234", back.VesselID);
                Assert.Equal("SGSIN", back.Load_Port);
                Assert.Equal(new DateTime(2024, 6, 7, 8, 0, 0), back.SchdETA_Date);
            });
        }

        [Fact]
        public void CargoItem_SavedNew_IsNumberedByTheDatabase_EditedAfterAReload_AndDeleted()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                Update_CDS1Table cd1 = new Update_CDS1Table();
                DataSet ds = StandIn.Load(db, TableName.CD1Table.CD1_Items);
                // A line that is not there comes back blank, and that blank record saves.
                FieldName_CargoItems item = cd1.GetRecord_CargoItemsInfo(new CDS_ItemKey { BranchID = "B1", Job_No = "ITM1", Int_LineNo = 999 }, ds);
                item.BranchID = "B1";
                item.Job_No = "ITM1";
                item.LineNo = "1";
                item.ProductCode = "P-1";
                item.DeclQty = 2.5m;
                // Int_LineNo is never set here. The database assigns it, so the test reads it back
                // by SQL after reloading.
                Assert.True(cd1.SaveRecord_CargoItemsDetails("NEW", ref ds, db, TableName.CD1Table.CD1_Items, item));

                // Reloads so the DataSet holds the row with its generated Int_LineNo, which the
                // EDIT below needs to find it.
                ds = StandIn.Load(db, TableName.CD1Table.CD1_Items);
                int lineNo = Convert.ToInt32(StandIn.Scalar("SELECT Int_LineNo FROM ffCD1_Items WHERE Job_No = 'ITM1'"));
                CDS_ItemKey key = new CDS_ItemKey { BranchID = "B1", Job_No = "ITM1", Int_LineNo = lineNo };
                FieldName_CargoItems back = cd1.GetRecord_CargoItemsInfo(key, ds);
                Assert.Equal("P-1", back.ProductCode);
                Assert.Equal(2.5m, back.DeclQty);
                back.ProductCode = "P-2";
                back.Import_ExptRate = 5m;
                // An EDIT with the real key updates in place. The two counts show the product
                // changed and no second row appeared.
                Assert.True(cd1.SaveRecord_CargoItemsDetails("EDIT", ref ds, db, TableName.CD1Table.CD1_Items, back));
                // The counts query database columns, such as PRODUCT_CODE, ITEM_NO and
                // Import_ExptDuty, that ProductCode, LineNo and Import_ExptRate are expected to be
                // saved into.
                Assert.Equal(1, StandIn.Count(TableName.CD1Table.CD1_Items, "Job_No = 'ITM1' and PRODUCT_CODE = 'P-2'"));
                Assert.Equal(1, StandIn.Count(TableName.CD1Table.CD1_Items, "Job_No = 'ITM1'"));

                // The struct reset for the next line keeps neither the line number nor the duties.
                Init_FieldName.CargoItemsDetail(ref back);
                back.BranchID = "B1";
                back.Job_No = "ITM1";
                back.LineNo = "2";
                // After the reset, this EDIT is expected to leave the first row as it was (P-2,
                // duty 5) and to add a second row with ITEM_NO 2 and duty 0.
                Assert.True(cd1.SaveRecord_CargoItemsDetails("EDIT", ref ds, db, TableName.CD1Table.CD1_Items, back));
                Assert.Equal(1, StandIn.Count(TableName.CD1Table.CD1_Items, "Job_No = 'ITM1' and PRODUCT_CODE = 'P-2' and Import_ExptDuty = 5"));
                Assert.Equal(1, StandIn.Count(TableName.CD1Table.CD1_Items, "Job_No = 'ITM1' and ITEM_NO = '2' and Import_ExptDuty = 0"));

                // Reloads so that both item rows are present before they are marked deleted and
                // written through DBDelete_CargoItems.
                ds = StandIn.Load(db, TableName.CD1Table.CD1_Items);
                foreach (DataRow row in ds.Tables[TableName.CD1Table.CD1_Items].Select("Job_No = 'ITM1'"))
                    row.Delete();
                Assert.True(cd1.DBDelete_CargoItems(ref ds, TableName.CD1Table.CD1_Items, db));
                Assert.Equal(0, StandIn.Count(TableName.CD1Table.CD1_Items, "Job_No = 'ITM1'"));
            });
        }

        [Fact]
        public void ASaveTheDatabaseRefuses_ShowsItsMessageBox_AndReturnsFalse()
        {
            // The setup runs outside MessageBoxes so that the later block can collect the boxes
            // that the failing saves show.
            DBMethods db = new DBMethods();
            Update_CDS1Table cd1 = new Update_CDS1Table();
            DataSet ds = StandIn.Load(db, TableName.CD1Table.JobHeader, TableName.CD1Table.CargoInvoice, TableName.CD1Table.Shipment, TableName.CD1Table.CD1_Items);
            FieldName_CargoInvoice invoice = new FieldName_CargoInvoice();
            Init_FieldName.CargoInvoiceDetails(ref invoice);
            invoice.BranchID = "B1";
            invoice.Job_No = "REF1";
            FieldName_Shipment shipment = new FieldName_Shipment();
            Init_FieldName.ShipmentDetails(ref shipment);
            shipment.BranchID = "B1";
            shipment.Job_No = "REF1";
            FieldName_CargoItems item = new FieldName_CargoItems();
            Init_FieldName.CargoItemsDetail(ref item);
            item.BranchID = "B1";
            item.Job_No = "REF1";
            MessageBoxes.None(() =>
            {
                // This first round must succeed, creating REF1 rows in all four tables for the
                // second round to run into.
                Assert.True(cd1.SaveRecord_JobHeader("NEW", ref ds, db, Job("B1", "REF1")));
                Assert.True(cd1.SaveRecord_CargoInvoiceDetails("NEW", ref ds, db, invoice));
                Assert.True(cd1.SaveRecord_ShipmentDetails("NEW", ref ds, db, shipment));
                Assert.True(cd1.SaveRecord_CargoItemsDetails("NEW", ref ds, db, TableName.CD1Table.CD1_Items, item));
            });
            // Reloads after the first round so the DataSet matches the database before the refused
            // saves.
            ds = StandIn.Load(db, TableName.CD1Table.JobHeader, TableName.CD1Table.CargoInvoice, TableName.CD1Table.Shipment, TableName.CD1Table.CD1_Items);
            // Takes the database-assigned line number so the later item EDIT targets the row the
            // next statement deletes.
            item.Int_LineNo = Convert.ToInt32(StandIn.Scalar("SELECT Int_LineNo FROM ffCD1_Items WHERE Job_No = 'REF1'"));
            // The item's row is gone from the database, so its edit updates nothing.
            StandIn.Scalar("DELETE FROM ffCD1_Items WHERE Job_No = 'REF1'");
            bool[] saved = new bool[4];

            // One expected box text per save, in the order the four calls run.
            Assert.Equal(new[] { "Update Job Header Adapter", "Update Invoice Details DB", "Update Shipment Details DB", "Update Adpater Cargo Items Details DB" },
                MessageBoxes.Closed(() =>
                {
                    // The header, invoice and shipment are saved as NEW again with keys already
                    // stored, and the test expects each save to be refused.
                    saved[0] = cd1.SaveRecord_JobHeader("NEW", ref ds, db, Job("B1", "REF1"));
                    saved[1] = cd1.SaveRecord_CargoInvoiceDetails("NEW", ref ds, db, invoice);
                    saved[2] = cd1.SaveRecord_ShipmentDetails("NEW", ref ds, db, shipment);
                    saved[3] = cd1.SaveRecord_CargoItemsDetails("EDIT", ref ds, db, TableName.CD1Table.CD1_Items, item);
                }));
            // Each refused save must report false, in addition to showing its box.
            Assert.Equal(new[] { false, false, false, false }, saved);
        }
    }
}
