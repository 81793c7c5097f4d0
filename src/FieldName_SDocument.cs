/*
 * One document row per branch and job; Date is a DateTime, while DateType is a separate string.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_SDocument
    {
        public string BranchID;
        public string Job_No;
        public string Code;
        public string ReferenceNo;
        public string Station;
        public string DateType;
        public DateTime Date;
        public string EDI_Type;
    }
}
