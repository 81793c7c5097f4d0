/*
 * Converts one job's declaration-type record between a DataRow, the base class's FieldName and SQL
 * Server adapter commands. Update_FieldName reads a row into a new FieldName, and SaveTableRow
 * writes a FieldName into a row, both trimming every string. Set_MSSQLString puts the insert,
 * update and delete text for a given table into the static SQLCmd_String fields.
 * SetSQLParameter_DBAdapter ties a command to the DBMethods connection, with parameters that take
 * their values from those same row columns. Because the SQL text sits in shared static fields, any
 * command built from them targets the table named in the last Set_MSSQLString call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using SolvoRio.Library.DBComponents;
using SolvoRio.Library_Resources;

namespace SolvoRio.IXNEDEX.CDSuite
{
    /// <summary>
    /// The declaration-type table: GE, SP and sales tax exemptions of one job, keyed by BranchID
    /// and Job_No. Column names are those of DeclarationType_BaseClass.FieldName.
    /// </summary>
    public class DeclarationType_DBAccess : DeclarationType_BaseClass
    {
        /// <summary>
        /// Convert.ToBoolean and Convert.ToDateTime throw InvalidCastException on DBNull, so a row
        /// with a null With_GE, With_SP, With_STax or STax_RegisterDate fails here rather than
        /// giving a default; trimming turns a padded char value such as "HQ   " into "HQ".
        /// </summary>
        public override FieldName Update_FieldName(DataRow dr)
        {
            return new FieldName
            {
                BranchID = dr["BranchID"].ToString().Trim(),
                Job_No = dr["Job_No"].ToString().Trim(),
                With_GE = Convert.ToBoolean(dr["With_GE"]),
                GE_ExptType = dr["GE_ExptType"].ToString().Trim(),
                GE_RefNo = dr["GE_RefNo"].ToString().Trim(),
                With_SP = Convert.ToBoolean(dr["With_SP"]),
                SP_ExptType = dr["SP_ExptType"].ToString().Trim(),
                SP_RefNo = dr["SP_RefNo"].ToString().Trim(),
                With_STax = Convert.ToBoolean(dr["With_STax"]),
                STax_ExptType = dr["STax_ExptType"].ToString().Trim(),
                STax_RefNo = dr["STax_RefNo"].ToString().Trim(),
                STax_Station = dr["STax_Station"].ToString().Trim(),
                STax_RegisterDate = Convert.ToDateTime(dr["STax_RegisterDate"])
            };
        }

        /// <summary>
        /// DBTableName is joined into the text as it is, while every value goes in through an @
        /// parameter that SetSQLParameter_DBAdapter declares.
        /// </summary>
        public override void Set_MSSQLString(string DBTableName)
        {
            SQLCmd_String.Insert_SQLString = "INSERT INTO " + DBTableName + " (BranchID, Job_No, " +
                " With_GE, GE_ExptType, GE_RefNo, With_SP, SP_ExptType, SP_RefNo, " +
                " With_STax, STax_ExptType, STax_RefNo, STax_Station, STax_RegisterDate) VALUES (@BranchID, @Job_No, " +
                " @With_GE, @GE_ExptType, @GE_RefNo, @With_SP, @SP_ExptType, @SP_RefNo, " +
                " @With_STax, @STax_ExptType, @STax_RefNo, @STax_Station, @STax_RegisterDate)";

            // The row is found by @OriginalBranchID and @OriginalJob_No, which
            // SetSQLParameter_DBAdapter fills from the same BranchID and Job_No columns as
            // @BranchID and @Job_No.
            SQLCmd_String.Update_SQLString = "UPDATE " + DBTableName + " SET BranchID=@BranchID, Job_No=@Job_No, " +
                " With_GE=@With_GE, GE_ExptType=@GE_ExptType, GE_RefNo=@GE_RefNo, " +
                " With_SP=@With_SP, SP_ExptType=@SP_ExptType, SP_RefNo=@SP_RefNo, " +
                " With_STax=@With_STax, STax_ExptType=@STax_ExptType, STax_RefNo=@STax_RefNo, " +
                " STax_Station=@STax_Station, STax_RegisterDate=@STax_RegisterDate " +
                " WHERE (BranchID = @OriginalBranchID and Job_No = @OriginalJob_No) ";

            SQLCmd_String.Delete_SQLString = "DELETE FROM " + DBTableName +
                " WHERE (BranchID = @OriginalBranchID and Job_No = @OriginalJob_No) ";
        }

        /// <summary>
        /// Calls ToString().Trim() on each string member, so a null member throws
        /// NullReferenceException; every string must be set before this is called.
        /// </summary>
        public override void SaveTableRow(DataRow dr, FieldName DeclarationType_Info)
        {
            dr["BranchID"] = DeclarationType_Info.BranchID.ToString().Trim();
            dr["Job_No"] = DeclarationType_Info.Job_No.ToString().Trim();
            dr["With_GE"] = DeclarationType_Info.With_GE;
            dr["GE_ExptType"] = DeclarationType_Info.GE_ExptType.ToString().Trim();
            dr["GE_RefNo"] = DeclarationType_Info.GE_RefNo.ToString().Trim();
            dr["With_SP"] = DeclarationType_Info.With_SP;
            dr["SP_ExptType"] = DeclarationType_Info.SP_ExptType.ToString().Trim();
            dr["SP_RefNo"] = DeclarationType_Info.SP_RefNo.ToString().Trim();
            dr["With_STax"] = DeclarationType_Info.With_STax;
            dr["STax_ExptType"] = DeclarationType_Info.STax_ExptType.ToString().Trim();
            dr["STax_RefNo"] = DeclarationType_Info.STax_RefNo.ToString().Trim();
            dr["STax_Station"] = DeclarationType_Info.STax_Station.ToString().Trim();
            dr["STax_RegisterDate"] = DeclarationType_Info.STax_RegisterDate;
        }

        public override void SetSQLParameter_DBAdapter(ref SqlCommand cmd, DBMethods DBAccess)
        {
            // Set Database Command ----------------------------------------------
            cmd.Parameters.Clear();
            // Clearing first lets the same command be set up again without duplicate parameter
            // names; the connection is the one DBMethods built from DBPara.ConnectionString.
            cmd.Connection = DBAccess.MSSQLConnection;
            cmd.CommandType = CommandType.Text;
            // The last argument is the source column, from which an adapter writing a row fills
            // each parameter; the sizes give char(5) for the branch, char(10) for the job, char(3)
            // for exemption types and station, and char(35) for reference numbers.
            cmd.Parameters.Add(new SqlParameter("@BranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@Job_No", SqlDbType.Char, 10, "Job_No"));
            cmd.Parameters.Add(new SqlParameter("@With_GE", SqlDbType.Bit, 1, "With_GE"));
            cmd.Parameters.Add(new SqlParameter("@GE_ExptType", SqlDbType.Char, 3, "GE_ExptType"));
            cmd.Parameters.Add(new SqlParameter("@GE_RefNo", SqlDbType.Char, 35, "GE_RefNo"));
            cmd.Parameters.Add(new SqlParameter("@With_SP", SqlDbType.Bit, 1, "With_SP"));
            cmd.Parameters.Add(new SqlParameter("@SP_ExptType", SqlDbType.Char, 3, "SP_ExptType"));
            cmd.Parameters.Add(new SqlParameter("@SP_RefNo", SqlDbType.Char, 35, "SP_RefNo"));
            cmd.Parameters.Add(new SqlParameter("@With_STax", SqlDbType.Bit, 1, "With_STax"));
            cmd.Parameters.Add(new SqlParameter("@STax_ExptType", SqlDbType.Char, 3, "STax_ExptType"));
            cmd.Parameters.Add(new SqlParameter("@STax_RefNo", SqlDbType.Char, 35, "STax_RefNo"));
            cmd.Parameters.Add(new SqlParameter("@STax_Station", SqlDbType.Char, 3, "STax_Station"));
            cmd.Parameters.Add(new SqlParameter("@STax_RegisterDate", SqlDbType.DateTime, 8, "STax_RegisterDate"));
            cmd.Parameters.Add(new SqlParameter("@OriginalBranchID", SqlDbType.Char, 5, "BranchID"));
            cmd.Parameters.Add(new SqlParameter("@OriginalJob_No", SqlDbType.Char, 10, "Job_No"));
        }
    }
}
