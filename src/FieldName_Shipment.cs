/*
 * Shipment record for a branch and job: load, discharge and via ports, operator and station,
 * vessel and voyage, agent, BL/AWB numbers, manifest and marking.
 */
using System;

namespace SolvoRio.IXNEDEX.CDSuite
{
    public struct FieldName_Shipment
    {
        public string BranchID;
        public string Job_No;
        public string Load_Port;
        public string Discharge_Port;
        public string Via_Port;
        public string UNC_No;
        public string Port_Operator;
        public string Submission_Station;
        public string SCN_No;
        public string VesselID;
        public string VoyageNo;
        public string ShippingAgent;
        /// <summary>
        /// SchdETA_Date is the only non-string field; a default instance leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime SchdETA_Date;
        public string Master_BL_AWB;
        public string House_BL_AWB;
        public string AWB_Coload;
        public string ManifestNo;
        public string Direct_Entry;
        /// <summary>
        /// Marking here is unrelated to Marking in FieldName_CargoInvoice; the two are never
        /// synchronized.
        /// </summary>
        public string Marking;
    }
}
