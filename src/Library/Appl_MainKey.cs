namespace SolvoRio.Library
{
    /// <summary>
    /// Names the table and the job (BranchID, Job_No) a declaration-type call works on.
    /// </summary>
    public struct Appl_MainKey
    {
        public string TableName;
        public string BranchID;
        public string Job_No;
        public string EntryMode;
    }
}
