/*
 * Working-note charges for a branch and job: port, freight, insurance and other amounts, each with
 * its own currency string and a decimal exchange rate.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_WorkingNote
    {
        public string BranchID;
        public string Job_No;
        public decimal WN_Port_Amount;
        public string WN_Port_Currency;
        public decimal WN_Port_ExRate;
        public decimal WN_Freight_Amount;
        /// <summary>
        /// Freight and insurance also carry Use and Type strings, which the port and other charges
        /// lack.
        /// </summary>
        public string WN_Freight_Use;
        public string WN_Freight_Currency;
        public decimal WN_Freight_ExRate;
        public string WN_Freight_Type;
        public decimal WN_Insurance_Amount;
        public string WN_Insurance_Currency;
        public string WN_Insurance_Use;
        public decimal WN_Insurance_ExRate;
        public string WN_Insurance_Type;
        public decimal WN_Other_Amount;
        public string WN_Other_Currency;
        public decimal WN_Other_ExRate;
    }
}
