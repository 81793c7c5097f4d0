/*
 * Partner record; BP_Type is a string, not the BPartner_Type enum, so any conversion between them
 * happens outside this struct.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_TPartner
    {
        public string Job_No;
        public string BranchID;
        public string Name;
        public string BP_Type;
        public string Address1;
        public string Address2;
        public string Address3;
        public string ROC_No;
        public string Org_Type;
        public string Agent_Code;
    }
}
