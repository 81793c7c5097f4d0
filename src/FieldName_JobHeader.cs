/*
 * Job header per branch and job; Open_Date and Import_Date stay DateTime.MinValue until assigned,
 * never null.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_JobHeader
    {
        public string BranchID;
        public string Job_No;
        public DateTime Open_Date;
        public string Trx_Type;
        public string Transport_Mode;
        public string Shipment_Type;
        public DateTime Import_Date;
        public string LT_Code;
        public string OT_Code;
    }
}
