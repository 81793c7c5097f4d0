/*
 * Holds one cargo invoice record for a branch and job: cargo class and descriptions, package,
 * weight and volume with units, invoice details, and the receive fields. Copying the struct copies
 * every field value. A default instance leaves Invoice_Date at DateTime.MinValue.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_CargoInvoice
    {
        public string BranchID;
        public string Job_No;
        public string CargoClass;
        public string CargoDesc1;
        public string CargoDesc2;
        public decimal PackageNo; // with Decimal Type
        public string PackageType;
        public decimal Grs_Weight; // with Decimal Type
        public string Grs_Unit;
        public decimal Volume; // with Decimal Type
        public string Volume_Unit;
        public DateTime Invoice_Date;
        public string Invoice_No;
        public string Currency;
        public decimal Exchange_Rate; // with Decimal Type
        public decimal Invoice_Value; // with Decimal Type
        public string Incoterm;
        public string Pay_Country;
        public string Marking;
        /// <summary>
        /// The receive amount and rate are strings, unlike the decimal Invoice_Value and
        /// Exchange_Rate, so any parsing happens outside this struct.
        /// </summary>
        public string Receive_Amount;
        public string Receive_Exchange_Rate;
        public string Receive_Currency;
    }
}
