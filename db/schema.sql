-- SQL Server schema of the tables the library reads and writes.

CREATE TABLE ffCD1_JobHeader (
    BranchID        CHAR(10) NOT NULL,
    Job_No          CHAR(10) NOT NULL,
    Open_Date       DATETIME NULL,
    Trx_Type        CHAR(4) NULL,
    Shipment_Type   CHAR(1) NULL,
    Import_Date     DATETIME NULL,
    Transport_Mode  CHAR(1) NULL,
    Local_Trader    CHAR(10) NULL,
    Oversea_Trader  CHAR(10) NULL,
    PRIMARY KEY (BranchID, Job_No)
);

CREATE TABLE ffCD1_JobTrader (
    BranchID    CHAR(5) NOT NULL,
    Job_No      CHAR(10) NOT NULL,
    Type        CHAR(1) NOT NULL,
    Name        CHAR(35) NULL,
    Address1    CHAR(35) NULL,
    Address2    CHAR(35) NULL,
    Address3    CHAR(35) NULL,
    Org_Type    CHAR(1) NULL,
    ROC_No      CHAR(17) NULL,
    Agent_Code  CHAR(6) NULL,
    PRIMARY KEY (BranchID, Job_No, Type)
);

CREATE TABLE ffCD1_Container (
    BranchID    CHAR(5) NOT NULL,
    Job_No      CHAR(10) NOT NULL,
    CT_NO       CHAR(17) NOT NULL,
    CT_TYPE     CHAR(1) NULL,
    CT_SIZE     CHAR(4) NULL,
    CT_STATUS   CHAR(4) NULL,
    PRIMARY KEY (BranchID, Job_No, CT_NO)
);

CREATE TABLE ffCD1_CargoInvoice (
    BranchID          CHAR(10) NOT NULL,
    Job_No            CHAR(10) NOT NULL,
    INVOICE_NO        CHAR(20) NULL,
    INVOICE_DATE      DATETIME NULL,
    INVOICE_VALUE     DECIMAL(14,2) NULL,
    INVOICE_EXRATE    DECIMAL(10,4) NULL,
    INVOICE_CURR      CHAR(3) NULL,
    INVOICE_TERM      CHAR(3) NULL,
    PAY_COUNTRY       CHAR(2) NULL,
    CARGO_CLASS       CHAR(1) NULL,
    CARGO_DESC1       CHAR(70) NULL,
    CARGO_DESC2       CHAR(70) NULL,
    PACKAGE_QTY       INT NULL,
    PACKAGE_TYPE      CHAR(2) NULL,
    GROSS_WEIGHT      DECIMAL(18,3) NULL,
    GW_UNIT           CHAR(3) NULL,
    MEASUREMENT       DECIMAL(18,3) NULL,
    MEASUREMENT_UNIT  CHAR(3) NULL,
    MARKING_DETAILS   TEXT NULL,
    PRIMARY KEY (BranchID, Job_No)
);

CREATE TABLE ffCD1_Shipment (
    BranchID        CHAR(10) NOT NULL,
    Job_No          CHAR(10) NOT NULL,
    T_OPERATOR      CHAR(6) NULL,
    SCN_NO          CHAR(6) NULL,
    SCHDETA_DATE    DATETIME NULL,
    VESSEL_ID       CHAR(9) NULL,
    VOYAGE_NO       CHAR(20) NULL,
    UCN_NO          CHAR(35) NULL,
    SHIPPING_AGENT  CHAR(6) NULL,
    MENIFEST_NO     CHAR(15) NULL,
    Master_MFTNo    CHAR(15) NULL,
    HOUSE_MFTNo     CHAR(15) NULL,
    Discharge_PORT  CHAR(5) NULL,
    LOADING_PORT    CHAR(5) NULL,
    VIA_PORT        CHAR(5) NULL,
    DIRECT_ENTRY    CHAR(1) NULL,
    COLOAD_AWB      CHAR(15) NULL,
    Marking         TEXT NULL,
    PRIMARY KEY (BranchID, Job_No)
);

-- Int_LineNo is numbered by the database, and it alone keeps the rows apart.
CREATE TABLE ffCD1_Items (
    Int_LineNo           INT IDENTITY(1,1) PRIMARY KEY,
    BranchID             CHAR(10) NOT NULL,
    Job_No               CHAR(10) NOT NULL,
    ITEM_NO              CHAR(4) NULL,
    PRODUCT_CODE         CHAR(40) NULL,
    ORIGIN               CHAR(2) NULL,
    HS_TYPE              CHAR(1) NULL,
    PDK_CODE             CHAR(11) NULL,
    AHTN_CODE            CHAR(13) NULL,
    Item_Desc1           CHAR(35) NULL,
    Item_Desc2           CHAR(35) NULL,
    STAT_QTY             DECIMAL(14,3) NULL,
    STAT_UNIT            CHAR(3) NULL,
    DECLARE_QTY          DECIMAL(14,3) NULL,
    DECLARE_UNIT         CHAR(3) NULL,
    Item_AMOUNT          DECIMAL(18,2) NULL,
    Import_DutyType      CHAR(1) NULL,
    Import_ExptMethod    CHAR(1) NULL,
    Import_ExptDuty      DECIMAL(10,2) NULL,
    Import_ExptSpecDuty  DECIMAL(10,2) NULL,
    ST_DutyType          CHAR(1) NULL,
    ST_ExptMethod        CHAR(1) NULL,
    ST_ExptRate          DECIMAL(10,2) NULL,
    ST_ExptSpecDuty      DECIMAL(10,2) NULL
);

CREATE TABLE ffCD1_WorkingNote (
    BranchID            CHAR(5) NOT NULL,
    Job_No              CHAR(10) NOT NULL,
    Port_Amout          DECIMAL(18,2) NULL,
    PORT_CURR           CHAR(3) NULL,
    PORT_EXRATE         DECIMAL(18,4) NULL,
    FREIGHT_AMOUNT      DECIMAL(18,2) NULL,
    FREIGHT_CURR        CHAR(3) NULL,
    FREIGHT_EXRATE      DECIMAL(18,4) NULL,
    FREIGHT_USE         CHAR(1) NULL,
    FREIGHT_INCOTERM    CHAR(3) NULL,
    INSURANCE_AMOUNT    DECIMAL(18,2) NULL,
    INSURANCE_CURR      CHAR(3) NULL,
    INSURANCE_EXRATE    DECIMAL(18,4) NULL,
    INSURANCE_USE       CHAR(1) NULL,
    INSURANCE_INCOTERM  CHAR(3) NULL,
    OTHERS_AMOUNT       DECIMAL(18,2) NULL,
    OTHERS_CURR         CHAR(3) NULL,
    OTHERS_EXRATE       DECIMAL(18,4) NULL,
    PRIMARY KEY (BranchID, Job_No)
);

CREATE TABLE ffCD1_SDocument (
    BranchID    CHAR(5) NOT NULL,
    Job_No      CHAR(10) NOT NULL,
    CODE        CHAR(3) NOT NULL,
    REF_NO      CHAR(35) NOT NULL,
    STATION     CHAR(3) NULL,
    DATE_TYPE   CHAR(1) NULL,
    DATE_Value  DATETIME NULL,
    PRIMARY KEY (BranchID, Job_No, CODE, REF_NO)
);

CREATE TABLE ffCD1_ItemCode (
    BranchID  CHAR(5) NOT NULL,
    Job_No    CHAR(10) NOT NULL,
    Line_No   CHAR(4) NOT NULL,
    IC1_Type  CHAR(2) NULL,
    IC1_HS    CHAR(10) NULL,
    IC2_Type  CHAR(2) NULL,
    IC2_HS    CHAR(10) NULL,
    IC3_Type  CHAR(2) NULL,
    IC3_HS    CHAR(10) NULL,
    IC4_Type  CHAR(2) NULL,
    IC4_HS    CHAR(10) NULL,
    IC5_Type  CHAR(2) NULL,
    IC5_HS    CHAR(10) NULL,
    PRIMARY KEY (BranchID, Job_No, Line_No)
);

CREATE TABLE ffCD1_Vehicle (
    BranchID   CHAR(5) NOT NULL,
    Job_No     CHAR(10) NOT NULL,
    Line_No    CHAR(4) NOT NULL,
    Brand      CHAR(35) NULL,
    Model      CHAR(20) NULL,
    Engine_No  CHAR(20) NULL,
    Chasis_No  CHAR(20) NULL,
    CC         INT NULL,
    Mft_Date   DATETIME NULL,
    PRIMARY KEY (BranchID, Job_No, Line_No)
);

CREATE TABLE ffCD1_DeclarationType (
    BranchID           CHAR(5) NOT NULL,
    Job_No             CHAR(10) NOT NULL,
    With_GE            BIT NULL,
    GE_ExptType        CHAR(3) NULL,
    GE_RefNo           CHAR(35) NULL,
    With_SP            BIT NULL,
    SP_ExptType        CHAR(3) NULL,
    SP_RefNo           CHAR(35) NULL,
    With_STax          BIT NULL,
    STax_ExptType      CHAR(3) NULL,
    STax_RefNo         CHAR(35) NULL,
    STax_Station       CHAR(3) NULL,
    STax_RegisterDate  DATETIME NULL,
    PRIMARY KEY (BranchID, Job_No)
);
