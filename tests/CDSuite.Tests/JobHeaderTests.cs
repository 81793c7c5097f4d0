using System;
using System.Data;
using SolvoRio.IXNEDEX.CDSuite;
using SolvoRio.IXNEDEX.CDSuite.DBUpdate;
using SolvoRio.Library.DBComponents;
using Xunit;

namespace CDSuite.Tests
{
    public class JobHeaderTests
    {
        [Fact]
        public void GetRecord_JobHeader_WithNoMatchingRow_ReturnsBlankRecord()
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add(TableName.CD1Table.JobHeader);
            table.Columns.Add("BranchID");
            table.Columns.Add("Job_No");
            table.Rows.Add("B1", "J1");
            CDS_MainKey key = new CDS_MainKey { BranchID = "B1", Job_No = "J2" };
            FieldName_JobHeader info = new FieldName_JobHeader { Job_No = "stale" };

            FieldName_JobHeader result = new Update_CDS1Table().GetRecord_JobHeader(key, ds, ref info);

            Assert.Equal("", result.Job_No);
            Assert.Equal("", result.LT_Code);
            Assert.Equal(new DateTime(1900, 1, 1), result.Open_Date);
            Assert.Equal(new DateTime(1900, 1, 1), result.Import_Date);
        }
    }
}
