/*
 * Holds declaration type settings for GE, ST and Asean exemptions and a claimant. Every field is
 * static, so the whole program shares one set of values. Writing them for one declaration
 * overwrites the values of the previous one.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    /// <summary>
    /// No field belongs to an instance, so a new FieldNane_DeclarationType() holds nothing; the
    /// fields are read and written through the type name.
    /// </summary>
    public struct FieldNane_DeclarationType
    {        
        // GE
        public static string With_GEExemp;
        public static string GE_Type;
        public static string GE_RefNo;

        // ST
        public static string With_STExemp;
        public static string ST_Type;
        public static string ST_RefNo;
        public static string ST_Station;
        /// <summary>
        /// Stays DateTime.MinValue until it is assigned, while the string fields start out null.
        /// </summary>
        public static DateTime ST_Reg_Date;  // with DateTime Type.

        // Asean
        public static string With_AseanExemp;
        public static string Asean_Type;
        public static string Asean_RefNo;
        
        // Claiment
        public static string With_Claiment;
        public static string Claiment_Name;
        public static string Claiment_Company;
        public static string Claiment_Status;
        public static string Claiment_NRIC_No;        
    }
}
