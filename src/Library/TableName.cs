namespace SolvoRio.Library.DBComponents
{
    /// <summary>
    /// Names of the database tables (CD1Table) and of the DataSet tables that the listings fill
    /// (StdTable).
    /// </summary>
    public static class TableName
    {
        public static class CD1Table
        {
            public const string JobHeader = "ffCD1_JobHeader";
            public const string JobTrader = "ffCD1_JobTrader";
            public const string Container = "ffCD1_Container";
            public const string CargoInvoice = "ffCD1_CargoInvoice";
            public const string Shipment = "ffCD1_Shipment";
            public const string CD1_Items = "ffCD1_Items";
        }

        public static class StdTable
        {
            public const string RecordListingDetails = "RecordListingDetails";
            public const string OverseaTrader = "OverseaTrader";
            public const string LocalTrader = "LocalTrader";
        }
    }
}
