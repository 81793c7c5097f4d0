/*
 * Item key: BranchID and Job_No plus a line number and NoOfItem.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct CDS_ItemKey
    {
        public string BranchID;
        public string Job_No;
        public int Int_LineNo;
        public int NoOfItem;
    }
}
