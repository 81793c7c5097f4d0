/*
 * Two-field key; a default instance leaves both strings null.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct CDS_MainKey
    {
        public string BranchID;
        public string Job_No;
    }
}
