/*
 * Holds one cargo line item under a branch and job: product and classification codes, origin,
 * descriptions, quantities with units, item amount, and duty, exemption and WithCEPT fields.
 * Values are plain fields with no checks, so every rule on them is applied wherever the struct is
 * filled or read. A default instance has zero decimals and null strings.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_CargoItems
    {
        public string BranchID;
        public string Job_No;            
        /// <summary>
        /// Int_LineNo and LineNo are separate fields; nothing in the struct keeps the int and the
        /// string consistent.
        /// </summary>
        public int Int_LineNo;  // with int Type. 
        public string LineNo;    // with String Type.
        public string ProductCode;
        public string HSType;
        public string Origin;
        public string PDKHS;
        public string AHTNHS;
        public string Description1;
        public string Description2;
        public decimal StatQty;  // with Decimal Type
        public string StatUnit;  
        public decimal DeclQty;  // with Decimal Type            
        public string DeclUnit;
        public decimal ItemAmount; // with Decimal Type

        /// <summary>
        /// The Import_Expt and ST_Expt rates and specific duties are decimals, while the Import_
        /// and STax_ duty rate fields below are strings.
        /// </summary>
        public string Import_ExptMethod;
        public decimal Import_ExptRate;       // with Decimal Type
        public decimal Import_ExptSpecDuty;   // with Decimal Type
        public string ST_DutyType;
        public string ST_ExptMethod;
        public decimal ST_ExptRate; // with Decimal Type
        public decimal ST_ExptSpecDuty; // with Decimal Type
        public string Import_DutyType;
        public string Import_DutyRate;
        public string Import_SpecDuty;    // with String Type.
        public string Import_SpecUnit;
        public string STax_DutyType;
        public string STax_DutyRate;
        /// <summary>
        /// All excise exemption and WithCEPT fields are strings, so numbers in them are not parsed
        /// here.
        /// </summary>
        public string Excise_Exemption_Method;
        public string Excise_Exemption_DutyRate;
        public string Excise_Exemption_SpecDuty;
        public string WithCEPT;
        public string WithCEPT_PreferenceDuty;
        public string WithCEPT_AseanDuty;
        public string CEPT_AseanDutyRate;
    }
}
