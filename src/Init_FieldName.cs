/*
 * Resets the entry structs used across the suite to a known blank state, one method per struct.
 * Each method takes its argument by ref and assigns through it, so afterwards the caller's own
 * variable holds the blank values. Strings become empty rather than null, so later Trim or
 * concatenation on an untouched field never meets null. The methods share no state and can be
 * called in any order.
 */
using SolvoRio.Library;

namespace SolvoRio.IXNEDEX.CDSuite
{
    /// <summary>
    /// Static helpers that blank each entry struct. Strings become empty, numbers zero and dates
    /// GlobalParameter.DefaultDate.
    /// </summary>
    public class Init_FieldName
    {
        /********************** Initialized Shipment Info ***********/
        /* 
            this method will  clear the data in the struct Shipment 
        */

        
        public static void ShipmentDetails(ref FieldName_Shipment ShipmentFieldName)
        {
            // Every shipment field here is text, including ports, vessel, voyage and bill numbers,
            // and is cleared to an empty string. Only the scheduled ETA is a date.
            ShipmentFieldName.BranchID = "";
            ShipmentFieldName.Job_No = "";
            ShipmentFieldName.Load_Port = "";
            ShipmentFieldName.Discharge_Port = "";
            ShipmentFieldName.Port_Operator = "";
            ShipmentFieldName.Via_Port = "";
            ShipmentFieldName.UNC_No = "";
            ShipmentFieldName.Submission_Station = "";
            ShipmentFieldName.SCN_No = "";
            ShipmentFieldName.VesselID = "";
            ShipmentFieldName.VoyageNo = "";
            ShipmentFieldName.ShippingAgent = "";
            // DefaultDate rather than DateTime.MinValue marks an unset date, matching FieldName in
            // DeclarationType_BaseClass.
            ShipmentFieldName.SchdETA_Date = GlobalParameter.DefaultDate;
            ShipmentFieldName.Master_BL_AWB = "";
            ShipmentFieldName.House_BL_AWB = "";
            ShipmentFieldName.ManifestNo = "";
            ShipmentFieldName.AWB_Coload = "";
            // Direct_Entry is text, so it is blanked to an empty string rather than reset as a
            // flag.
            ShipmentFieldName.Direct_Entry = "";  
            ShipmentFieldName.Marking = "";

        }

        /********************** Initialized JobHeader Info ***********/
        /* 
            this method will  clear the data in the struct JobHeader_Details 
        */
        public static void JobHeaderDetails(ref FieldName_JobHeader JobHeader_Details)
        {
            JobHeader_Details.BranchID = "";
            JobHeader_Details.Job_No = "";
            // Both Open_Date and Import_Date take GlobalParameter.DefaultDate, and the trader
            // codes LT_Code and OT_Code are cleared like the other strings.
            JobHeader_Details.Open_Date = GlobalParameter.DefaultDate;
            JobHeader_Details.Trx_Type = "";
            JobHeader_Details.Transport_Mode = "";
            JobHeader_Details.Shipment_Type = "";
            JobHeader_Details.Import_Date = GlobalParameter.DefaultDate;
            JobHeader_Details.LT_Code = "";
            JobHeader_Details.OT_Code = "";
        }

        /*********************** Init Cargo Invoice ***************************/

        public static void CargoInvoiceDetails(ref FieldName_CargoInvoice CargoInvoiceDetails)
        {
            CargoInvoiceDetails.BranchID = "";
            CargoInvoiceDetails.Job_No = "";
            CargoInvoiceDetails.CargoClass = "";
            CargoInvoiceDetails.CargoDesc1 = "";
            CargoInvoiceDetails.CargoDesc2 = "";
            CargoInvoiceDetails.PackageNo = 0;
            CargoInvoiceDetails.PackageType = "";
            // Grs_Weight, Volume, Exchange_Rate and Invoice_Value are cleared with the decimal
            // literal 0.00m, while PackageNo takes a plain 0.
            CargoInvoiceDetails.Grs_Weight = 0.00m;
            CargoInvoiceDetails.Grs_Unit = "";
            CargoInvoiceDetails.Volume = 0.00m;
            CargoInvoiceDetails.Volume_Unit = "";
            CargoInvoiceDetails.Invoice_Date = GlobalParameter.DefaultDate;
            CargoInvoiceDetails.Invoice_No = "";
            CargoInvoiceDetails.Currency = "";
            CargoInvoiceDetails.Exchange_Rate = 0.00m;
            CargoInvoiceDetails.Invoice_Value = 0.00m;
            CargoInvoiceDetails.Incoterm = "";
            CargoInvoiceDetails.Pay_Country = "";
            CargoInvoiceDetails.Marking = "";
            // The Receive_ amount, exchange rate and currency are text fields, so even the amount
            // and rate clear to an empty string, unlike Invoice_Value and Exchange_Rate above.
            CargoInvoiceDetails.Receive_Amount = "";
            CargoInvoiceDetails.Receive_Exchange_Rate = "";
            CargoInvoiceDetails.Receive_Currency = "";
        }

        /*********************** Init Working Note ***************************/

        public static void WorkNoteDetails(ref FieldName_WorkingNote WorkNoteDetails)
        {
            WorkNoteDetails.BranchID = "";
            WorkNoteDetails.Job_No = "";
            // Each charge group (port, freight, insurance, other) clears its amount and exchange
            // rate to 0.00m and its currency to empty. Freight and insurance also clear their Use
            // and Type text.
            WorkNoteDetails.WN_Port_Amount = 0.00m ;
            WorkNoteDetails.WN_Port_Currency="";
            WorkNoteDetails.WN_Port_ExRate=0.00m;
            WorkNoteDetails.WN_Freight_Amount=0.00m;
            WorkNoteDetails.WN_Freight_Use="";
            WorkNoteDetails.WN_Freight_Currency="";
            WorkNoteDetails.WN_Freight_ExRate=0.00m;
            WorkNoteDetails.WN_Freight_Type="";
            WorkNoteDetails.WN_Insurance_Amount=0.00m;
            WorkNoteDetails.WN_Insurance_Currency="";
            WorkNoteDetails.WN_Insurance_Use="";
            WorkNoteDetails.WN_Insurance_ExRate=0.00m;
            WorkNoteDetails.WN_Insurance_Type="";
            WorkNoteDetails.WN_Other_Amount=0.00m;
            WorkNoteDetails.WN_Other_Currency="";
            WorkNoteDetails.WN_Other_ExRate=0.00m;
        }

        /*********************** Init Container ***************************/

        public static void ContainerDetail(ref FieldName_Container ContainerDetail)
        {
            // Container number, type, size and status are all text and cleared to empty strings.
            ContainerDetail.BranchID = "";
            ContainerDetail.Job_No = "";
            ContainerDetail.CTNo = "";
            ContainerDetail.CTType = "";
            ContainerDetail.CTSize = "";
            ContainerDetail.CTStatus = "";
        }
/*********************** Init TPartnerName ***************************/

        public static void TPartnerDetail(ref FieldName_TPartner TPartnerDetail)
        {
            // Job_No and BranchID are blanked together with the partner's name, three address
            // lines and codes. The order of these assignments has no effect.
            TPartnerDetail.Job_No = "";
            TPartnerDetail.BranchID = "";
            TPartnerDetail.Name = "";
            TPartnerDetail.BP_Type = "";
            TPartnerDetail.Address1 = "";
            TPartnerDetail.Address2 = "";
            TPartnerDetail.Address3 = "";
            TPartnerDetail.ROC_No = "";
            TPartnerDetail.Org_Type = "";
            TPartnerDetail.Agent_Code = "";
        }

        /*********************** Init Supportive Document ***************************/
        public static void SDocumentDetail(ref FieldName_SDocument SDocumentDetail)
        {

            SDocumentDetail.BranchID = "";
            SDocumentDetail.Job_No = "";
            SDocumentDetail.Code = "";
            SDocumentDetail.ReferenceNo = "";
            SDocumentDetail.Station = "";
            SDocumentDetail.DateType = "";
            // Only Date takes the default date. DateType and EDI_Type are text and clear to empty.
            SDocumentDetail.Date = GlobalParameter.DefaultDate;
            SDocumentDetail.EDI_Type = "";
        }

        /*********************** Init Cargo Items Detail  ***************************/
        public static void CargoItemsDetail(ref FieldName_CargoItems CargoItemsDetail)
        {
            CargoItemsDetail.BranchID = "";
            CargoItemsDetail.Job_No = "";
            // The numeric Int_LineNo resets to 0, and the separate LineNo text field resets to an
            // empty string.
            CargoItemsDetail.Int_LineNo = 0;
            CargoItemsDetail.LineNo = "";
            CargoItemsDetail.ProductCode = "";
            CargoItemsDetail.HSType = "";
            CargoItemsDetail.Origin = "";
            CargoItemsDetail.PDKHS = "";
            CargoItemsDetail.AHTNHS = "";
            CargoItemsDetail.Description1 = "";
            CargoItemsDetail.Description2 = "";
            // Quantities, ItemAmount and the exemption rates and specific duties clear to numeric
            // zero. Import_DutyRate, Import_SpecDuty and Import_SpecUnit below are text and clear
            // to empty.
            CargoItemsDetail.StatQty = 0;
            CargoItemsDetail.StatUnit = "";
            CargoItemsDetail.DeclQty = 0;
            CargoItemsDetail.DeclUnit = "";
            CargoItemsDetail.ItemAmount = 0;
            CargoItemsDetail.Import_DutyType = "";
            CargoItemsDetail.Import_ExptMethod = "";
            CargoItemsDetail.ST_DutyType = "";
            CargoItemsDetail.ST_ExptMethod = "";
            CargoItemsDetail.Import_ExptRate = 0;
            CargoItemsDetail.Import_ExptSpecDuty = 0;
            CargoItemsDetail.ST_ExptRate = 0;
            CargoItemsDetail.ST_ExptSpecDuty = 0;
            CargoItemsDetail.Import_DutyRate = "";
            CargoItemsDetail.Import_SpecDuty = "";
            CargoItemsDetail.Import_SpecUnit = "";
            CargoItemsDetail.STax_DutyType = "";
            CargoItemsDetail.STax_DutyRate = "";
            // The excise exemption and CEPT fields, including CEPT_AseanDutyRate, are all text and
            // cleared to empty strings.
            CargoItemsDetail.Excise_Exemption_Method = "";
            CargoItemsDetail.Excise_Exemption_DutyRate = "";
            CargoItemsDetail.Excise_Exemption_SpecDuty = "";
            CargoItemsDetail.WithCEPT = "";
            CargoItemsDetail.WithCEPT_PreferenceDuty = "";
            CargoItemsDetail.WithCEPT_AseanDuty = "";
            CargoItemsDetail.CEPT_AseanDutyRate = "";
        }

    }

    
}
