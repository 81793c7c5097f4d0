/*
 * One container row for a branch and job; every field is a string.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_Container
    {
        public string BranchID;
        public string Job_No;
        public string CTNo;
        public string CTType;
        public string CTSize;
        public string CTStatus;
    }
}
