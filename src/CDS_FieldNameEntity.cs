/*
 * Declares a logic-free struct for one vehicle line of a job: identifiers, make, model, engine and
 * chassis numbers, engine size and manufacture date.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public class CDS_FieldNameEntity
    {
        public struct Vehicle
        {
            public string BranchID;
            public string Job_No;
            public string Line_No;
            public string Brand_Name;
            public string Model_Type;
            public string Engine_No;
            public string Chasis_No;
            public short CC;
            public DateTime Mft_Date;
        }
    }
}
