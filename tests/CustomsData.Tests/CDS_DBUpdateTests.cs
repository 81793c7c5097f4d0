using System;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CustomsData.Tests
{
    [Collection("database")]
    public class CDS_DBUpdateTests
    {
        /// <summary>
        /// Table names for the tables that these tests name directly; the container and trader
        /// tables come from TableName.CD1Table instead.
        /// </summary>
        const string WorkingNote = "ffCD1_WorkingNote", SDocument = "ffCD1_SDocument", ItemCode = "ffCD1_ItemCode", Vehicle = "ffCD1_Vehicle";

        /// <summary>
        /// Only the job, container number and size vary, so an edit or delete is aimed at one
        /// container by its job and number.
        /// </summary>
        static FieldName_Container Container(string jobNo, string ctNo, string size)
        {
            return new FieldName_Container { BranchID = "B1", Job_No = jobNo, CTNo = ctNo, CTType = "G", CTSize = size, CTStatus = "FCL" };
        }

        /// <summary>
        /// Init_FieldName.WorkNoteDetails fills the defaults first, then the port amount varies,
        /// while the exchange rate 4.25 and "Y" stay fixed so the read-back can check them.
        /// </summary>
        static FieldName_WorkingNote WorkNote(string jobNo, decimal portAmount)
        {
            FieldName_WorkingNote note = new FieldName_WorkingNote();
            Init_FieldName.WorkNoteDetails(ref note);
            note.BranchID = "B1";
            note.Job_No = jobNo;
            note.WN_Port_Amount = portAmount;
            note.WN_Freight_ExRate = 4.25m;
            note.WN_Freight_Use = "Y";
            return note;
        }

        /// <summary>
        /// BP_Type is the enum's integer as text; the test below expects LocalTrader to be found by
        /// code "1" and OverseaTrader by code "2".
        /// </summary>
        static FieldName_TPartner Partner(string jobNo, BPartner_Type type, string name)
        {
            FieldName_TPartner partner = new FieldName_TPartner();
            Init_FieldName.TPartnerDetail(ref partner);
            partner.BranchID = "B1";
            partner.Job_No = jobNo;
            partner.BP_Type = ((int)type).ToString();
            partner.Name = name;
            return partner;
        }

        /// <summary>
        /// Only the job and station vary, so the edit test can see the station change from KLA to
        /// PKG.
        /// </summary>
        static FieldName_SDocument Document(string jobNo, string station)
        {
            return new FieldName_SDocument { BranchID = "B1", Job_No = jobNo, Code = "INV", ReferenceNo = "R-1", Station = station, DateType = "1", Date = new DateTime(2024, 1, 2), EDI_Type = "" };
        }

        /// <summary>
        /// Line_No is always "1", so a NEW and an EDIT for the same job touch the same line, and
        /// only IC1_HS changes between them.
        /// </summary>
        static CDS_DBUpdate.ItemCode_Class.FieldName_ItemCode Codes(string jobNo, string firstHS)
        {
            CDS_DBUpdate.ItemCode_Class.FieldName_ItemCode codes = new CDS_DBUpdate.ItemCode_Class.FieldName_ItemCode();
            CDS_DBUpdate.ItemCode_Class.InitFieldName(ref codes);
            codes.BranchID = "B1";
            codes.Job_No = jobNo;
            codes.Line_No = "1";
            codes.IC1_Type = "01";
            codes.IC1_HS = firstHS;
            return codes;
        }

        /// <summary>
        /// CC is a short, and the read-back compares it after a change from 1300 to 1600.
        /// </summary>
        static CDS_FieldNameEntity.Vehicle Car(string jobNo, short cc)
        {
            return new CDS_FieldNameEntity.Vehicle { BranchID = "B1", Job_No = jobNo, Line_No = "1", Brand_Name = "Proton", Model_Type = "Saga", Engine_No = "E1", Chasis_No = "C1", CC = cc, Mft_Date = new DateTime(2019, 9, 1) };
        }

        [Fact]
        public void Containers_SavedNewAndEdited_ReadBack_DeleteModeAddsNone_AndCallerDeletesAreSent()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate update = new CDS_DBUpdate();
                string table = TableName.CD1Table.Container;
                // StandIn.Load gives a DataSet holding the table as a caller would load it, and
                // the saves then work on it by ref.
                DataSet ds = StandIn.Load(db, table);
                Assert.True(update.SaveRecord_ContainerInfo("NEW", ref ds, db, table, Container("CT1", "MSKU1", "20")));
                // The lowercase "edit" is expected to work as an edit: the read-back below must
                // find a single CT1 row with size 40.
                Assert.True(update.SaveRecord_ContainerInfo("edit", ref ds, db, table, Container("CT1", "MSKU1", "40")));
                // A DELETE for a container the job does not have (NONE1) must still return true
                // and add no row, since only one CT1 row is found later.
                Assert.True(update.SaveRecord_ContainerInfo("DELETE", ref ds, db, table, Container("CT1", "NONE1", "20")));
                Assert.True(update.SaveRecord_ContainerInfo("NEW", ref ds, db, table, Container("CT'2", "MSKU2", "20")));
                Assert.True(update.SaveRecord_ContainerInfo("DELETE", ref ds, db, table, Container("CT'2", "MSKU2", "20")));
                // The filter doubles the apostrophe of CT'2 because Count pastes the condition
                // into SQL text.
                Assert.Equal(0, StandIn.Count(table, "Job_No = 'CT''2'"));

                // Reloaded from the database rather than taken from ds, so the size checked is the
                // one the server stored.
                DataSet reread = StandIn.Load(db, table);
                DataRow[] rows = reread.Tables[table].Select("Job_No = 'CT1'");
                Assert.Single(rows);
                Assert.Equal("40", update.UpdateFieldName_ContainerInfo(rows[0]).CTSize);

                // The row is deleted only in ds, the DataSet the saves used.
                // UpdateDBFS_ContainerInfo gets nothing but the table name, and the count of zero
                // shows that this delete still reached the database.
                ds.Tables[table].Select("Job_No = 'CT1'")[0].Delete();
                Assert.True(update.UpdateDBFS_ContainerInfo(table));
                Assert.Equal(0, StandIn.Count(table, "Job_No = 'CT1'"));
            });
        }

        [Fact]
        public void WorkingNote_SavedNewAndEdited_ReadsBack()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate update = new CDS_DBUpdate();
                DataSet ds = StandIn.Load(db, WorkingNote);
                Assert.True(update.SaveRecord_WorkNoteDetails("NEW", ref ds, db, WorkingNote, WorkNote("WN1", 10m)));
                // The edit moves the port amount from 10 to 250.75. The single row and the value
                // read back show that the row was updated in place, with no second row inserted.
                Assert.True(update.SaveRecord_WorkNoteDetails("EDIT", ref ds, db, WorkingNote, WorkNote("WN1", 250.75m)));

                DataRow[] rows = StandIn.Load(db, WorkingNote).Tables[WorkingNote].Select("Job_No = 'WN1'");
                Assert.Single(rows);
                FieldName_WorkingNote back = update.UpdateFieldName_WorkNote(rows[0]);
                Assert.Equal(250.75m, back.WN_Port_Amount);
                Assert.Equal(4.25m, back.WN_Freight_ExRate);
                Assert.Equal("Y", back.WN_Freight_Use);

                Assert.True(update.SaveRecord_WorkNoteDetails("NEW", ref ds, db, WorkingNote, WorkNote("WN'2", 1m)));
                // The second DELETE finds no row left and is still expected to return true.
                for (int i = 0; i < 2; i++)
                    Assert.True(update.SaveRecord_WorkNoteDetails("DELETE", ref ds, db, WorkingNote, WorkNote("WN'2", 1m)));
                Assert.Equal(0, StandIn.Count(WorkingNote, "Job_No = 'WN''2'"));
            });
        }

        [Fact]
        public void TradingPartner_Saved_IsFoundByItsTypeCode_AndDeleted()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate update = new CDS_DBUpdate();
                string table = TableName.CD1Table.JobTrader;
                DataSet ds = StandIn.Load(db, table);
                Assert.True(update.SaveRecord_BusinessPartner("NEW", ref ds, db, table, Partner("TP1", BPartner_Type.LocalTrader, "Local Sdn Bhd")));
                // Same job but another branch, so the later delete can be checked to remove only
                // branch B1's row.
                FieldName_TPartner otherBranch = Partner("TP1", BPartner_Type.LocalTrader, "Branch Two");
                otherBranch.BranchID = "B2";
                Assert.True(update.SaveRecord_BusinessPartner("NEW", ref ds, db, table, otherBranch));

                DataSet reread = StandIn.Load(db, table);
                CDS_MainKey key = new CDS_MainKey { BranchID = "B1", Job_No = "TP1" };
                Assert.Equal("Local Sdn Bhd", update.GetRecord_TPartnerInfo("1", key, reread, table).Name);
                // Code "2" matches no trader of TP1 in B1, and the result is expected to be a
                // blank record with empty strings, not null.
                FieldName_TPartner none = update.GetRecord_TPartnerInfo("2", key, reread, table);
                Assert.Equal("", none.Name);
                Assert.Equal("", none.BP_Type);

                reread.Tables[table].Select("Job_No = 'TP1' and BranchID = 'B1'")[0].Delete();
                // DeleteBPType_BusinessPartner is given the reread DataSet holding the deleted row
                // and sends that delete. The B2 row of the same job must survive it.
                Assert.True(update.DeleteBPType_BusinessPartner(reread, db, table));
                Assert.Equal(0, StandIn.Count(table, "Job_No = 'TP1' and BranchID = 'B1'"));
                Assert.Equal(1, StandIn.Count(table, "Job_No = 'TP1' and BranchID = 'B2'"));

                Assert.True(update.SaveRecord_BusinessPartner("NEW", ref ds, db, table, Partner("TP'2", BPartner_Type.OverseaTrader, "Quay")));
                // The lookup reads ds, not a reload, so the save is expected to have added the new
                // row to the caller's DataSet as well.
                Assert.Equal("Quay", update.GetRecord_TPartnerInfo("2", new CDS_MainKey { BranchID = "B1", Job_No = "TP'2" }, ds, table).Name);
                for (int i = 0; i < 2; i++)
                    Assert.True(update.SaveRecord_BusinessPartner("DELETE", ref ds, db, table, Partner("TP'2", BPartner_Type.OverseaTrader, "Quay")));
                Assert.Equal(0, StandIn.Count(table, "Job_No = 'TP''2'"));
            });
        }

        [Fact]
        public void SupportingDocument_SavedNewAndEdited_AndCallerDeletesAreSent()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate update = new CDS_DBUpdate();
                DataSet ds = StandIn.Load(db, SDocument);
                Assert.True(update.UpdateDBRecord_SDocumentInfo("NEW", ref ds, db, SDocument, Document("SD1", "KLA")));
                Assert.True(update.UpdateDBRecord_SDocumentInfo("EDIT", ref ds, db, SDocument, Document("SD1", "PKG")));
                // Scalar reads the station straight from the database, and the count of one shows
                // that the EDIT replaced the KLA row instead of adding a second one.
                Assert.Equal("PKG", StandIn.Scalar("SELECT STATION FROM ffCD1_SDocument WHERE Job_No = 'SD1'"));
                Assert.Equal(1, StandIn.Count(SDocument, "Job_No = 'SD1'"));
                Assert.True(update.UpdateDBRecord_SDocumentInfo("NEW", ref ds, db, SDocument, Document("SD'2", "KLA")));
                for (int i = 0; i < 2; i++)
                    Assert.True(update.UpdateDBRecord_SDocumentInfo("DELETE", ref ds, db, SDocument, Document("SD'2", "KLA")));
                Assert.Equal(0, StandIn.Count(SDocument, "Job_No = 'SD''2'"));

                // As with containers, the delete is made in the saves' DataSet, and
                // UpdateDBFS_SDocumentInfo is expected to send it from the table name alone.
                ds.Tables[SDocument].Select("Job_No = 'SD1'")[0].Delete();
                Assert.True(update.UpdateDBFS_SDocumentInfo(SDocument));
                Assert.Equal(0, StandIn.Count(SDocument, "Job_No = 'SD1'"));
            });
        }

        [Fact]
        public void ItemCodes_SavedNewAndEdited_DeleteModeAddsNone_AndCallerDeletesAreSent()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate.ItemCode_Class itemCodes = new CDS_DBUpdate.ItemCode_Class();
                DataSet ds = StandIn.Load(db, ItemCode);
                Assert.True(itemCodes.SaveRecord_ItemCode("NEW", ref ds, db, ItemCode, Codes("IC1", "8703.21")));
                Assert.True(itemCodes.SaveRecord_ItemCode("EDIT", ref ds, db, ItemCode, Codes("IC1", "8703.22")));
                CDS_DBUpdate.ItemCode_Class.FieldName_ItemCode other = Codes("IC1", "1");
                other.Line_No = "9";
                Assert.True(itemCodes.SaveRecord_ItemCode("DELETE", ref ds, db, ItemCode, other));
                Assert.Equal("8703.22", StandIn.Scalar("SELECT IC1_HS FROM ffCD1_ItemCode WHERE Job_No = 'IC1'"));
                Assert.Equal(1, StandIn.Count(ItemCode, "Job_No = 'IC1'"));
                Assert.True(itemCodes.SaveRecord_ItemCode("NEW", ref ds, db, ItemCode, Codes("IC'2", "1")));
                Assert.True(itemCodes.SaveRecord_ItemCode("DELETE", ref ds, db, ItemCode, Codes("IC'2", "1")));
                Assert.Equal(0, StandIn.Count(ItemCode, "Job_No = 'IC''2'"));

                ds.Tables[ItemCode].Select("Job_No = 'IC1'")[0].Delete();
                Assert.True(itemCodes.UpdateDBFS_ItemCode(ItemCode));
                Assert.Equal(0, StandIn.Count(ItemCode, "Job_No = 'IC1'"));
            });
        }

        [Fact]
        public void Vehicle_SavedNewAndEdited_ReadsBack()
        {
            MessageBoxes.None(() =>
            {
                DBMethods db = new DBMethods();
                CDS_DBUpdate.Vehicle_DBAccess vehicles = new CDS_DBUpdate.Vehicle_DBAccess();
                DataSet ds = StandIn.Load(db, Vehicle);
                Assert.True(vehicles.SaveRecord_VehicleInfo("NEW", ref ds, db, Vehicle, Car("VH1", 1300)));
                Assert.True(vehicles.SaveRecord_VehicleInfo("EDIT", ref ds, db, Vehicle, Car("VH1", 1600)));

                // A fresh load, so CC, the model and the manufacture date are the values the
                // database stored after the edit.
                DataRow[] rows = StandIn.Load(db, Vehicle).Tables[Vehicle].Select("Job_No = 'VH1'");
                Assert.Single(rows);
                CDS_FieldNameEntity.Vehicle back = vehicles.UpdateFieldName_VehicleInfo(rows[0]);
                Assert.Equal(1600, back.CC);
                Assert.Equal("Saga", back.Model_Type);
                Assert.Equal(new DateTime(2019, 9, 1), back.Mft_Date);

                Assert.True(vehicles.SaveRecord_VehicleInfo("NEW", ref ds, db, Vehicle, Car("VH'2", 1300)));
                Assert.True(vehicles.SaveRecord_VehicleInfo("DELETE", ref ds, db, Vehicle, Car("VH'2", 1300)));
                Assert.Equal(0, StandIn.Count(Vehicle, "Job_No = 'VH''2'"));

                // A vehicle row with no CC and no manufacture date reads as 0 and the blank date.
                StandIn.Scalar("INSERT INTO ffCD1_Vehicle (BranchID, Job_No, Line_No) VALUES ('B1', 'VH3', '1')");
                // The row is inserted through Scalar, outside the library, so its CC and Mft_Date
                // columns stay NULL. The return value of the INSERT is ignored.
                back = vehicles.UpdateFieldName_VehicleInfo(StandIn.Load(db, Vehicle).Tables[Vehicle].Select("Job_No = 'VH3'")[0]);
                Assert.Equal(0, back.CC);
                Assert.Equal(new DateTime(1900, 1, 1), back.Mft_Date);
            });
        }

        [Fact]
        public void ADuplicateSave_ShowsThatPartsMessageBox_AndReturnsFalse()
        {
            // No MessageBoxes.None wrapper here, because the second round of saves is meant to
            // show message boxes.
            DBMethods db = new DBMethods();
            CDS_DBUpdate update = new CDS_DBUpdate();
            CDS_DBUpdate.ItemCode_Class itemCodes = new CDS_DBUpdate.ItemCode_Class();
            CDS_DBUpdate.Vehicle_DBAccess vehicles = new CDS_DBUpdate.Vehicle_DBAccess();
            string container = TableName.CD1Table.Container, trader = TableName.CD1Table.JobTrader;
            // One DataSet holds all six tables, and every save below shares it.
            DataSet ds = StandIn.Load(db, container, WorkingNote, trader, SDocument, ItemCode, Vehicle);
            // The saves are kept as delegates so the same NEW calls with the same keys can be run
            // a second time.
            Func<bool>[] saves =
            {
                () => update.SaveRecord_ContainerInfo("NEW", ref ds, db, container, Container("DUP1", "MSKU1", "20")),
                () => update.SaveRecord_WorkNoteDetails("NEW", ref ds, db, WorkingNote, WorkNote("DUP1", 1m)),
                () => update.SaveRecord_BusinessPartner("NEW", ref ds, db, trader, Partner("DUP1", BPartner_Type.OverseaTrader, "X")),
                () => update.UpdateDBRecord_SDocumentInfo("NEW", ref ds, db, SDocument, Document("DUP1", "KLA")),
                () => itemCodes.SaveRecord_ItemCode("NEW", ref ds, db, ItemCode, Codes("DUP1", "1")),
                () => vehicles.SaveRecord_VehicleInfo("NEW", ref ds, db, Vehicle, Car("DUP1", 1000)),
            };
            // The first round must succeed without any message box.
            MessageBoxes.None(() => { foreach (Func<bool> save in saves) Assert.True(save()); });
            bool[] saved = new bool[saves.Length];

            // Each repeated NEW must show exactly one box, and the titles are expected in the
            // order of the saves. The item-code and vehicle saves are expected to show the
            // container title.
            Assert.Equal(new[] { "Update Container Adapter", "Update Invoice Details DB", "Update BP Adapter",
                                 "Update Supporting Documents Adapter", "Update Container Adapter", "Update Container Adapter" },
                MessageBoxes.Closed(() => { for (int i = 0; i < saves.Length; i++) saved[i] = saves[i](); }));
            // None of the repeated saves may report success.
            Assert.DoesNotContain(true, saved);
        }
    }
}
