-- VelviNex database for SQL Server 2016 or later: the tables of the EF6 model in
-- VelviNexDbContext, the view and the stored procedures the repositories call.
-- Run it once in an empty database (see README, Database). It needs compatibility level 130 or
-- higher (OPENJSON) and a case-insensitive server collation, the default: some callers name a
-- parameter @jobID or recid and pass it as @jobId or @recId.
-- Tables follow EF6's mapping: the class name in dbo, the configured key as int IDENTITY, one
-- column per mapped property; string is nvarchar(max) NULL, int int, bool bit, decimal
-- decimal(18,2), DateTime datetime, and nullable value types are NULL. There are no foreign
-- keys and no indexes beyond the keys.

SET ANSI_NULLS ON;
SET QUOTED_IDENTIFIER ON;
GO

CREATE TABLE dbo.Account (
    AccountId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Account PRIMARY KEY,
    UserName nvarchar(max) NULL,
    AccountNumber nvarchar(max) NULL
);

CREATE TABLE dbo.Field (
    FieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Field PRIMARY KEY,
    FieldName nvarchar(max) NULL,
    FieldTitle nvarchar(max) NULL,
    FieldActive bit NOT NULL,
    Retain bit NOT NULL,
    Retainable bit NOT NULL,
    ControlWidth nvarchar(max) NULL,
    [Order] int NOT NULL,
    Event bit NOT NULL,
    Underclass bit NOT NULL,
    Sports bit NOT NULL
);

CREATE TABLE dbo.Folder (
    FolderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Folder PRIMARY KEY,
    JobId int NOT NULL,
    FolderPath nvarchar(max) NULL,
    IsImported bit NOT NULL,
    AccountId int NOT NULL
);

-- Job.JobFields is ignored by the model and has no column.
CREATE TABLE dbo.Job (
    JobId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Job PRIMARY KEY,
    SchoolId int NOT NULL,
    AccountId int NOT NULL,
    ProgramId int NOT NULL,
    FilmId int NOT NULL,
    JobTypeId int NOT NULL,
    JobName nvarchar(max) NULL,
    IsRetakes bit NOT NULL,
    EventText1 nvarchar(max) NULL,
    EventText2 nvarchar(max) NULL,
    EventDate nvarchar(max) NULL,
    League nvarchar(max) NULL,
    DataEntry bit NOT NULL,
    LabJobId int NOT NULL,
    ImageFolder nvarchar(max) NULL,
    School nvarchar(max) NULL,
    HasImages bit NOT NULL,
    SchoolYear nvarchar(max) NULL,
    DefaultBlankRecord nvarchar(max) NULL,
    DefaultGreenScreen nvarchar(max) NULL,
    ChargeForGreenScreen bit NOT NULL,
    StaffOptionType nvarchar(max) NULL,
    StaffOptionValue nvarchar(max) NULL,
    SeniorOptionValue nvarchar(max) NULL
);

CREATE TABLE dbo.JobsField (
    JobFieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_JobsField PRIMARY KEY,
    JobId int NOT NULL,
    FieldId int NOT NULL,
    Active bit NOT NULL,
    Retain bit NOT NULL
);

CREATE TABLE dbo.JobType (
    JobTypeId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_JobType PRIMARY KEY,
    JobTypeDesc nvarchar(max) NULL,
    JobTypeDP2Code nvarchar(max) NULL,
    JobFieldTableName nvarchar(max) NULL,
    JobFieldUpdate nvarchar(max) NULL,
    JobWebForm nvarchar(max) NULL,
    Status bit NOT NULL,
    StatusChangedDate datetime NOT NULL,
    ET1Label nvarchar(max) NULL,
    EventText1 bit NOT NULL,
    ET2Label nvarchar(max) NULL,
    EventText2 bit NOT NULL,
    EDLabel nvarchar(max) NULL,
    EventDate bit NOT NULL,
    LLabel nvarchar(max) NULL,
    League bit NOT NULL,
    SLabel nvarchar(max) NULL,
    School bit NOT NULL,
    ET1Desc nvarchar(max) NULL,
    ET2Desc nvarchar(max) NULL,
    EDDesc nvarchar(max) NULL,
    SDesc nvarchar(max) NULL,
    LDesc nvarchar(max) NULL
);

-- One image slot of a job. RecId is the SubjectInfoId of its subject (0 when it has none);
-- RecId, Slate and the P/Q package slots are its "info", the rest belongs to the image.
CREATE TABLE dbo.[Order] (
    OrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Order PRIMARY KEY,
    JobId int NOT NULL,
    RecId int NOT NULL,
    Sequence int NOT NULL,
    Roll nvarchar(max) NULL,
    Frame nvarchar(max) NULL,
    Q1 int NOT NULL,
    P1 nvarchar(max) NULL,
    Q2 int NOT NULL,
    P2 nvarchar(max) NULL,
    Q3 int NOT NULL,
    P3 nvarchar(max) NULL,
    Q4 int NOT NULL,
    P4 nvarchar(max) NULL,
    Q5 int NOT NULL,
    P5 nvarchar(max) NULL,
    Q6 int NOT NULL,
    P6 nvarchar(max) NULL,
    Q7 int NOT NULL,
    P7 nvarchar(max) NULL,
    Q8 int NOT NULL,
    P8 nvarchar(max) NULL,
    Q9 int NOT NULL,
    P9 nvarchar(max) NULL,
    Q10 int NOT NULL,
    P10 nvarchar(max) NULL,
    ImageName nvarchar(max) NULL,
    CropX decimal(18,2) NOT NULL,
    CropY decimal(18,2) NOT NULL,
    CropW decimal(18,2) NOT NULL,
    CropH decimal(18,2) NOT NULL,
    Rotation int NOT NULL,
    Slate bit NOT NULL,
    AccountId int NOT NULL
);

CREATE TABLE dbo.OrderService (
    JobOrderServicesId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_OrderService PRIMARY KEY,
    JobId int NOT NULL,
    OrderId int NOT NULL,
    ServiceId int NOT NULL,
    ServiceValueText nvarchar(max) NULL
);

CREATE TABLE dbo.Package (
    PackagesId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Package PRIMARY KEY,
    ProgramId int NOT NULL,
    PackageName nvarchar(max) NULL,
    S10x13 int NOT NULL,
    S8x10 int NOT NULL,
    S5x7 int NOT NULL,
    S4x5 int NOT NULL,
    S3x5 int NOT NULL,
    Wallet int NOT NULL,
    Minis int NOT NULL,
    MM8x10 int NOT NULL,
    MM5x7 int NOT NULL,
    ProductId int NOT NULL,
    PackageId int NOT NULL
);

CREATE TABLE dbo.PreOrder (
    PreOrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrder PRIMARY KEY,
    SchoolName nvarchar(max) NULL,
    SchoolId int NULL,
    Password nvarchar(max) NULL,
    PriceSheetId int NOT NULL,
    ShootDate datetime NOT NULL,
    LastDateToOrder datetime NOT NULL,
    GreenScreen bit NOT NULL,
    AccountNumber nvarchar(max) NULL,
    Active bit NOT NULL,
    OfferRetouching bit NULL,
    OfferSpray bit NULL,
    HasDatabase bit NOT NULL,
    JobName nvarchar(max) NULL,
    OrderType nvarchar(max) NULL,
    IsArchived bit NOT NULL,
    IsDeleted bit NOT NULL,
    ShowInfoPage bit NOT NULL,
    OfferDigitalDownload bit NOT NULL,
    Town nvarchar(max) NULL,
    League nvarchar(max) NULL,
    NumberOfSiblings int NULL,
    PercentageOff int NULL,
    LastShootDate datetime NULL,
    ShippingFee decimal(18,2) NOT NULL,
    IsStaffDiscount bit NULL,
    IsUnderclassOnly bit NULL,
    IsRetake bit NULL
);

CREATE TABLE dbo.PrinterOffset (
    PrinterOffsetId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PrinterOffset PRIMARY KEY,
    PrinterName nvarchar(max) NULL,
    LeftOffset int NOT NULL,
    TopOffset int NOT NULL
);

CREATE TABLE dbo.PrintSize (
    PrintSizeId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PrintSize PRIMARY KEY,
    PrintSizeName nvarchar(max) NULL,
    UnitCount decimal(18,2) NOT NULL,
    MinCount int NOT NULL,
    GPCode nvarchar(max) NULL,
    EventTypeId int NOT NULL
);

CREATE TABLE dbo.Program (
    ProgramId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Program PRIMARY KEY,
    ProgramNumber nvarchar(max) NULL,
    ProgramDesc nvarchar(max) NULL,
    EventTypeId int NOT NULL,
    Comments nvarchar(max) NULL,
    AccountId int NOT NULL
);

CREATE TABLE dbo.Report (
    ReportId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Report PRIMARY KEY,
    ReportName nvarchar(max) NULL,
    [Left] decimal(18,2) NOT NULL,
    [Top] decimal(18,2) NOT NULL,
    Width decimal(18,2) NOT NULL,
    Height decimal(18,2) NOT NULL,
    DataFontSize int NOT NULL,
    HeaderFontSize int NOT NULL,
    TitleFontSize int NOT NULL,
    ReportCategoryId int NOT NULL,
    Editable bit NOT NULL,
    Type nvarchar(max) NULL,
    HeaderLines int NOT NULL,
    AccountId int NOT NULL
);

CREATE TABLE dbo.ReportCategory (
    ReportCategoryId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_ReportCategory PRIMARY KEY,
    ReportCategoryName nvarchar(max) NULL
);

-- The key of ReportField is FieldId, as VelviNexDbContext configures it.
CREATE TABLE dbo.ReportField (
    FieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_ReportField PRIMARY KEY,
    ReportId int NOT NULL,
    FieldName nvarchar(max) NULL,
    FieldHeader nvarchar(max) NULL,
    FieldOrder int NOT NULL,
    FieldTable nvarchar(max) NULL,
    Width decimal(18,2) NOT NULL,
    Sort int NOT NULL,
    Centered bit NOT NULL,
    CardX decimal(18,2) NOT NULL,
    CardY decimal(18,2) NOT NULL,
    HeaderField bit NOT NULL,
    RightAligned bit NOT NULL,
    MultiRowField bit NOT NULL
);

CREATE TABLE dbo.School (
    SchoolId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_School PRIMARY KEY,
    SchoolName nvarchar(max) NULL,
    IsFirstShoot bit NOT NULL,
    Status bit NOT NULL,
    StatusChangedDate datetime NULL,
    AccountId int NOT NULL,
    IsSeniorOnly bit NULL
);

CREATE TABLE dbo.Service (
    ServiceId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Service PRIMARY KEY,
    ServiceDesc nvarchar(max) NULL,
    ServiceValue bit NOT NULL,
    ValueDesc nvarchar(max) NULL,
    PullField nvarchar(max) NULL,
    Status bit NOT NULL,
    StatusChangedDate datetime NOT NULL
);

CREATE TABLE dbo.ServiceToJobTypeJoin (
    ServiceJobTypeId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_ServiceToJobTypeJoin PRIMARY KEY,
    ServiceId int NOT NULL,
    JobTypeId int NOT NULL
);

-- A subject of a school database. Its SubjectInfoId is the "VelviNex id" that Order.RecId holds;
-- the RecId column here is a separate legacy value.
CREATE TABLE dbo.SubjectData (
    SubjectInfoId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_SubjectData PRIMARY KEY,
    RecId int NOT NULL,
    SchoolId int NOT NULL,
    Pose int NOT NULL,
    FirstName nvarchar(max) NULL,
    LastName nvarchar(max) NULL,
    Address nvarchar(max) NULL,
    City nvarchar(max) NULL,
    State nvarchar(max) NULL,
    Zip nvarchar(max) NULL,
    Phone1 nvarchar(max) NULL,
    Phone2 nvarchar(max) NULL,
    Parent1 nvarchar(max) NULL,
    Parent2 nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    StudentId nvarchar(max) NULL,
    Grade nvarchar(max) NULL,
    Birthdate nvarchar(max) NULL,
    Teacher nvarchar(max) NULL,
    Homeroom nvarchar(max) NULL,
    Team nvarchar(max) NULL,
    Coach nvarchar(max) NULL,
    Uniform nvarchar(max) NULL,
    Age nvarchar(max) NULL,
    Height nvarchar(max) NULL,
    Weight nvarchar(max) NULL,
    Bats nvarchar(max) NULL,
    Throws nvarchar(max) NULL,
    PosPlayed nvarchar(max) NULL,
    Town nvarchar(max) NULL,
    League nvarchar(max) NULL,
    Custom1 nvarchar(max) NULL,
    Custom2 nvarchar(max) NULL,
    Custom3 nvarchar(max) NULL,
    Custom4 nvarchar(max) NULL,
    Title nvarchar(max) NULL,
    GroupShot nvarchar(max) NULL,
    GSBR nvarchar(max) NULL,
    Highlights nvarchar(max) NULL,
    LastField nvarchar(max) NULL,
    GalleryCode nvarchar(max) NULL,
    PersonalPin nvarchar(max) NULL,
    StudioRef nvarchar(max) NULL
);

CREATE TABLE dbo.SchoolField (
    SchoolFieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_SchoolField PRIMARY KEY,
    SchoolId int NOT NULL,
    FieldId int NOT NULL,
    Active bit NOT NULL,
    Retain bit NOT NULL
);

CREATE TABLE dbo.PreOrderCount (
    PreOrderCountId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderCount PRIMARY KEY,
    [Count] int NOT NULL,
    JobId int NOT NULL
);

CREATE TABLE dbo.JobOpen (
    JobOpenId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_JobOpen PRIMARY KEY,
    JobId int NOT NULL,
    IsOpen bit NOT NULL,
    OpenDate datetime NOT NULL,
    CloseDate datetime NULL,
    Computer nvarchar(max) NULL
);

-- PreOrderJobField.IsSelected and IsRetained are ignored by the model and have no column.
CREATE TABLE dbo.PreOrderJobField (
    PreOrderJobFieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderJobField PRIMARY KEY,
    PreOrderId int NOT NULL,
    PreOrderJobType nvarchar(max) NULL,
    DisplayName nvarchar(max) NULL,
    PropertyName nvarchar(max) NULL,
    IsRequired bit NOT NULL
);

CREATE TABLE dbo.PreOrderSportsField (
    PreOrderSportFieldId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderSportsField PRIMARY KEY,
    DisplayValue nvarchar(max) NULL,
    PropertyName nvarchar(max) NULL,
    IsActive bit NOT NULL
);

CREATE TABLE dbo.PreOrderFieldValue (
    PreOrderFieldValueId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderFieldValue PRIMARY KEY,
    PreOrderId int NOT NULL,
    FieldName nvarchar(max) NULL,
    FieldValue nvarchar(max) NULL
);

-- Not in the EF model. The pre-orders parents placed online, one row per subject order, with the
-- columns of the entity class PreOrderHeader. CountPreorders, PreOrderDataBySchool and
-- UpdateOrderWithPreOrders read it; SubjectDataId is the subject's SubjectInfoId.
CREATE TABLE dbo.PreOrderHeader (
    PreOrderHeaderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderHeader PRIMARY KEY,
    CustomerId int NOT NULL,
    StudioId int NOT NULL,
    PhotographerId int NULL,
    OrderStatus nvarchar(max) NULL,
    OrderSubTotal decimal(18,2) NOT NULL,
    OrderTax decimal(18,2) NULL,
    OrderShipping decimal(18,2) NULL,
    OrderTotal decimal(18,2) NOT NULL,
    OrderDateTime datetime NULL,
    PaymentKey nvarchar(max) NULL,
    SubjectDataId int NOT NULL,
    IsGreenScreen bit NOT NULL,
    GreenScreen nvarchar(max) NULL,
    SchoolId int NOT NULL,
    PreOrderId int NULL,
    Retouching bit NULL,
    Spray bit NULL,
    IncludesDownload bit NOT NULL,
    DiscountAmt decimal(18,2) NULL
);

-- Not in the EF model. The products of a PreOrderHeader, one row each: the ProductName and
-- Quantity of PreOrderData. UpdateOrderWithPreOrders writes them into an order's package slots.
CREATE TABLE dbo.PreOrderLine (
    PreOrderLineId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_PreOrderLine PRIMARY KEY,
    PreOrderHeaderId int NOT NULL,
    ProductName nvarchar(max) NULL,
    Quantity int NOT NULL
);
GO

-- Lookup rows whose ids the code hard-codes (VelviNex.Business.HardcodedLookups, and
-- JobFactoryService of VelviNex.Facotry.Services): the procedures and services look them up by these ids.

SET IDENTITY_INSERT dbo.Service ON;
INSERT INTO dbo.Service (ServiceId, ServiceDesc, ServiceValue, ValueDesc, Status, StatusChangedDate) VALUES
    (1002, N'Facial _Retouching', 0, NULL, 1, '20160322'),
    (1003, N'Personalized _Wallets', 1, N'Name on Wallet', 1, '20160322'),
    (1005, N'Green Screen', 1, N'Green Screen', 1, '20160322'),
    (1006, N'Remove Glass Glare', 0, NULL, 1, '20160322'),
    (1007, N'Remove Stray Hairs', 0, NULL, 1, '20160322'),
    (1008, N'_Spray', 0, NULL, 1, '20160322');
SET IDENTITY_INSERT dbo.Service OFF;

SET IDENTITY_INSERT dbo.JobType ON;
INSERT INTO dbo.JobType (JobTypeId, JobTypeDesc, Status, StatusChangedDate, EventText1, EventText2, EventDate, League, School) VALUES
    (1006, N'Underclass', 1, '20160322', 0, 0, 0, 0, 0),
    (1007, N'Sport', 1, '20160322', 0, 0, 0, 0, 0),
    (1008, N'Event', 1, '20160322', 0, 0, 0, 0, 0);
SET IDENTITY_INSERT dbo.JobType OFF;

-- JobsField rows carry these ids; JobFieldListGetByJobId reads the names from here, as Fields.cs
-- lists them.
SET IDENTITY_INSERT dbo.Field ON;
INSERT INTO dbo.Field (FieldId, FieldName, FieldTitle, FieldActive, Retain, Retainable, [Order], Event, Underclass, Sports) VALUES
    (1003, N'FirstName', N'First Name', 0, 0, 0, 0, 1, 1, 1),
    (1004, N'LastName', N'Last Name', 0, 0, 0, 1, 1, 1, 1),
    (1005, N'Address', N'Address', 0, 0, 0, 2, 0, 1, 0),
    (1006, N'City', N'City', 0, 0, 0, 3, 0, 1, 0),
    (1007, N'State', N'State', 0, 0, 0, 4, 0, 1, 0),
    (1008, N'Zip', N'Zip', 0, 0, 0, 5, 0, 1, 0),
    (1009, N'Phone1', N'Phone 1', 0, 0, 0, 6, 0, 1, 0),
    (1010, N'Phone2', N'Phone 2', 0, 0, 0, 7, 0, 1, 0),
    (1011, N'Parent1', N'Parent 1', 0, 0, 0, 8, 0, 1, 0),
    (1012, N'Parent2', N'Parent 2', 0, 0, 0, 9, 0, 1, 0),
    (1013, N'Email', N'Email', 0, 0, 0, 10, 0, 1, 0),
    (1014, N'StudentId', N'Student ID', 0, 0, 0, 11, 0, 1, 0),
    (1015, N'Grade', N'Grade', 0, 0, 0, 12, 0, 1, 0),
    (1016, N'DateOfBirth', N'Date Of Birth', 0, 0, 0, 13, 0, 1, 0),
    (1017, N'Teacher', N'Teacher', 0, 0, 0, 14, 0, 1, 0),
    (1018, N'Homeroom', N'Home Room', 0, 0, 0, 15, 0, 1, 0),
    (1019, N'Team', N'Team', 0, 0, 0, 16, 0, 0, 1),
    (1020, N'Coach', N'Coach', 0, 0, 0, 17, 0, 0, 1),
    (1021, N'Uniform', N'Uniform', 0, 0, 0, 18, 0, 0, 1),
    (1022, N'Age', N'Age', 0, 0, 0, 19, 0, 0, 1),
    (1023, N'Height', N'Height', 0, 0, 0, 20, 0, 0, 1),
    (1024, N'Bats', N'Bats', 0, 0, 0, 21, 0, 0, 1),
    (1025, N'Throws', N'Throws', 0, 0, 0, 22, 0, 0, 1),
    (1026, N'Position', N'Position', 0, 0, 0, 23, 0, 0, 1),
    (1027, N'Town', N'Town', 0, 0, 0, 24, 0, 0, 1),
    (1028, N'League', N'League', 0, 0, 0, 25, 0, 0, 1),
    (1029, N'Custom1', N'Custom1', 0, 0, 0, 26, 1, 1, 1),
    (1030, N'Custom2', N'Custom2', 0, 0, 0, 27, 1, 1, 1),
    (1031, N'Custom3', N'Custom3', 0, 0, 0, 28, 1, 1, 1),
    (1032, N'Custom4', N'Custom4', 0, 0, 0, 29, 1, 1, 1),
    (1033, N'Pose', N'Pose', 0, 0, 0, 30, 1, 1, 1),
    (1034, N'Title', N'Title', 0, 0, 0, 31, 1, 1, 1),
    (1043, N'GalleryCode', N'Gallery Code', 0, 0, 0, 32, 1, 1, 1),
    (1044, N'PersonalPin', N'Personal Pin', 0, 0, 0, 33, 1, 1, 1),
    (1045, N'StudioRef', N'Studio Ref', 0, 0, 0, 34, 1, 1, 1);
SET IDENTITY_INSERT dbo.Field OFF;

-- The fields a youth sports pre-order offers (GET api/PreOrderSportField): one active row per
-- sports field of Fields.cs, its title as DisplayValue and its name as PropertyName.
INSERT INTO dbo.PreOrderSportsField (DisplayValue, PropertyName, IsActive) VALUES
    (N'First Name', N'FirstName', 1),
    (N'Last Name', N'LastName', 1),
    (N'Team', N'Team', 1),
    (N'Coach', N'Coach', 1),
    (N'Uniform', N'Uniform', 1),
    (N'Age', N'Age', 1),
    (N'Height', N'Height', 1),
    (N'Bats', N'Bats', 1),
    (N'Throws', N'Throws', 1),
    (N'Position', N'Position', 1),
    (N'Town', N'Town', 1),
    (N'League', N'League', 1),
    (N'Custom1', N'Custom1', 1),
    (N'Custom2', N'Custom2', 1),
    (N'Custom3', N'Custom3', 1),
    (N'Custom4', N'Custom4', 1),
    (N'Pose', N'Pose', 1),
    (N'Title', N'Title', 1),
    (N'Gallery Code', N'GalleryCode', 1),
    (N'Personal Pin', N'PersonalPin', 1),
    (N'Studio Ref', N'StudioRef', 1);
GO

-- The sports fields a youth sports pre-order can ask for, in the shape of PreOrderJobField
-- (PreOrderJobFieldRepository.GetSportFields). IsSelected is the field's IsActive flag.
CREATE VIEW dbo.PreOrderSportFieldInfo
AS
SELECT f.PreOrderSportFieldId AS PreOrderJobFieldId,
       0 AS PreOrderId,
       N'Sport' AS PreOrderJobType,
       f.DisplayValue AS DisplayName,
       f.PropertyName,
       f.IsActive AS IsSelected,
       CAST(0 AS bit) AS IsRequired
FROM dbo.PreOrderSportsField f;
GO

-- The orders of a job that pass filter @filter, numbered 1..n (FilterSeq) in sequence order
-- within filter set @filterSet. @filter is a VelviNex.Business.Enums.OrderFilterTypes value:
-- 0 Nothing (every order), 1 SameRecord (orders whose subject is on more than one order; set n
-- is the n-th such subject), 2 Slate, 3 UniqueNameNumberWithScans (the first order of each
-- scanned subject), 5 PackageExistWithoutScans (a package but no subject). Only SameRecord has
-- more than one set. Used by OrderGetWithFilterV2 and OrderImagePreviewFilteredV2.
CREATE FUNCTION dbo.FilteredOrders (@jobId int, @filter int, @filterSet int)
RETURNS TABLE
AS
RETURN
WITH JobOrders AS (
    SELECT o.OrderId, o.Sequence, o.RecId, o.Slate, o.P1, o.Q1,
           COUNT(*) OVER (PARTITION BY o.RecId) AS RecIdCount,
           MIN(o.Sequence) OVER (PARTITION BY o.RecId) AS RecIdFirstSequence
    FROM dbo.[Order] o
    WHERE o.JobId = @jobId
), Filtered AS (
    SELECT OrderId, Sequence,
           CASE WHEN @filter = 1 THEN DENSE_RANK() OVER (ORDER BY RecIdFirstSequence, RecId) ELSE 1 END AS FilterSet
    FROM JobOrders
    WHERE @filter = 0
       OR (@filter = 1 AND RecId > 0 AND RecIdCount > 1)
       OR (@filter = 2 AND Slate = 1)
       OR (@filter = 3 AND RecId > 0 AND Slate = 0 AND Sequence = RecIdFirstSequence)
       OR (@filter = 5 AND RecId = 0 AND (Q1 > 0 OR ISNULL(P1, N'') <> N''))
)
SELECT OrderId,
       CAST(ROW_NUMBER() OVER (ORDER BY Sequence, OrderId) AS int) AS FilterSeq,
       COUNT(*) OVER () AS FilterCount
FROM Filtered
WHERE FilterSet = @filterSet;
GO

-- JobRepository.DeleteStoredProc: deletes the job, if it belongs to the account, with its
-- orders, their services, its job fields, folders, open records and pre-order counts.
CREATE PROCEDURE dbo.JobDelete
    @JobId int,
    @AccountId int
AS
BEGIN
    SET NOCOUNT ON;

    IF NOT EXISTS (SELECT 1 FROM dbo.Job WHERE JobId = @JobId AND AccountId = @AccountId)
        RETURN;

    DELETE FROM dbo.OrderService
    WHERE JobId = @JobId OR OrderId IN (SELECT OrderId FROM dbo.[Order] WHERE JobId = @JobId);
    DELETE FROM dbo.[Order] WHERE JobId = @JobId;
    DELETE FROM dbo.JobsField WHERE JobId = @JobId;
    DELETE FROM dbo.Folder WHERE JobId = @JobId;
    DELETE FROM dbo.JobOpen WHERE JobId = @JobId;
    DELETE FROM dbo.PreOrderCount WHERE JobId = @JobId;
    DELETE FROM dbo.Job WHERE JobId = @JobId;
END
GO

-- JobRepository.GetJobInfoById: the job (JobInfo) with its program number and account number.
CREATE PROCEDURE dbo.JobInfoGetByID
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT j.JobId, j.SchoolId, j.AccountId, j.ProgramId, p.ProgramNumber, j.FilmId, j.JobTypeId,
           j.JobName, j.IsRetakes, j.EventText1, j.EventText2, j.EventDate, j.League, j.DataEntry,
           j.LabJobId, j.ImageFolder, j.School, j.HasImages, j.SchoolYear, a.AccountNumber
    FROM dbo.Job j
    LEFT JOIN dbo.Program p ON p.ProgramId = j.ProgramId
    LEFT JOIN dbo.Account a ON a.AccountId = j.AccountId
    WHERE j.JobId = @JobID;
END
GO

-- JobRepository.GetJobDetailReport: one JobDetail row per order of the job that has a subject
-- (slates left out), in sequence order, with the first four package slots.
CREATE PROCEDURE dbo.OrderDetails
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT s.FirstName, s.LastName, o.Sequence, s.Grade, s.Teacher,
           o.Q1, o.P1, o.Q2, o.P2, o.Q3, o.P3, o.Q4, o.P4,
           s.Custom1, s.Custom2, s.Team, s.Coach
    FROM dbo.[Order] o
    JOIN dbo.SubjectData s ON s.SubjectInfoId = o.RecId
    WHERE o.JobId = @JobID AND o.Slate = 0
    ORDER BY o.Sequence;
END
GO

-- JobRepository.BarCodeImport: @barCodes is the client's scanned VelviNex ids joined by commas.
-- The n-th id becomes the RecId of the n-th order of the job from sequence @startPosition on;
-- ids beyond the last order are dropped.
CREATE PROCEDURE dbo.ImportRecIdFromBarCodeFile
    @jobId int,
    @barCodes nvarchar(max),
    @startPosition int
AS
BEGIN
    SET NOCOUNT ON;

    WITH Scans AS (
        SELECT CAST([key] AS int) + 1 AS Position, CAST([value] AS int) AS RecId
        FROM OPENJSON(N'[' + @barCodes + N']')
    ), Slots AS (
        SELECT OrderId, ROW_NUMBER() OVER (ORDER BY Sequence, OrderId) AS Position
        FROM dbo.[Order]
        WHERE JobId = @jobId AND Sequence >= @startPosition
    )
    UPDATE o
    SET RecId = sc.RecId
    FROM dbo.[Order] o
    JOIN Slots sl ON sl.OrderId = o.OrderId
    JOIN Scans sc ON sc.Position = sl.Position;
END
GO

-- JobsFieldRepository.GetJobFieldList: the job's fields (JobFieldInfo) by name. RetainValue is
-- filled in by the client.
CREATE PROCEDURE dbo.JobFieldListGetByJobId
    @JobId int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT jf.JobId, f.FieldName, jf.Active AS IsActive, jf.Retain AS IsRetain,
           CAST(NULL AS nvarchar(max)) AS RetainValue
    FROM dbo.JobsField jf
    JOIN dbo.Field f ON f.FieldId = jf.FieldId
    WHERE jf.JobId = @JobId
    ORDER BY f.[Order];
END
GO

-- OrderRepository.DeleteOrderInfo (client: Delete): removes the info (subject, slate, packages
-- and services) at sequence @SequenceStart; the info of each later order moves back one order,
-- so the last order is left blank. A last order without an image only held info and is deleted.
-- The images stay where they are.
CREATE PROCEDURE dbo.OrdersDeleteInfo
    @JobId int,
    @SequenceStart int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT OrderId, ROW_NUMBER() OVER (ORDER BY Sequence, OrderId) AS Position
    INTO #slots
    FROM dbo.[Order]
    WHERE JobId = @JobId AND Sequence >= @SequenceStart;

    DELETE s
    FROM dbo.OrderService s
    JOIN #slots t ON t.OrderId = s.OrderId
    WHERE t.Position = 1;

    UPDATE o
    SET RecId = ISNULL(n.RecId, 0), Slate = ISNULL(n.Slate, 0),
        Q1 = ISNULL(n.Q1, 0), P1 = n.P1, Q2 = ISNULL(n.Q2, 0), P2 = n.P2,
        Q3 = ISNULL(n.Q3, 0), P3 = n.P3, Q4 = ISNULL(n.Q4, 0), P4 = n.P4,
        Q5 = ISNULL(n.Q5, 0), P5 = n.P5, Q6 = ISNULL(n.Q6, 0), P6 = n.P6,
        Q7 = ISNULL(n.Q7, 0), P7 = n.P7, Q8 = ISNULL(n.Q8, 0), P8 = n.P8,
        Q9 = ISNULL(n.Q9, 0), P9 = n.P9, Q10 = ISNULL(n.Q10, 0), P10 = n.P10
    FROM dbo.[Order] o
    JOIN #slots t ON t.OrderId = o.OrderId
    LEFT JOIN #slots nt ON nt.Position = t.Position + 1
    LEFT JOIN dbo.[Order] n ON n.OrderId = nt.OrderId;

    UPDATE s
    SET OrderId = pt.OrderId
    FROM dbo.OrderService s
    JOIN #slots t ON t.OrderId = s.OrderId
    JOIN #slots pt ON pt.Position = t.Position - 1;

    DELETE o
    FROM dbo.[Order] o
    JOIN #slots t ON t.OrderId = o.OrderId
    WHERE t.Position = (SELECT MAX(Position) FROM #slots) AND o.ImageName IS NULL;
END
GO

-- OrderRepository.InsertOrderInfo_v4 (client: Insert, "Inserting info..."): opens a blank info
-- slot at sequence @SequenceStop. The info (subject, slate, packages and services) of that order
-- and each later one moves forward one order; when the last order has info, a new order without
-- an image is added after it to take it. Returns the order at the blank slot (every Order column).
CREATE PROCEDURE dbo.OrdersInsertInfo_v4
    @SequenceStop int,
    @JobId int
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    BEGIN TRANSACTION;

    DECLARE @lastOrderId int;
    SELECT TOP (1) @lastOrderId = OrderId
    FROM dbo.[Order]
    WHERE JobId = @JobId AND Sequence >= @SequenceStop
    ORDER BY Sequence DESC, OrderId DESC;

    IF EXISTS (SELECT 1 FROM dbo.[Order] o
               WHERE o.OrderId = @lastOrderId
                 AND (o.RecId <> 0 OR o.Slate = 1 OR ISNULL(o.P1, N'') <> N''
                      OR EXISTS (SELECT 1 FROM dbo.OrderService s WHERE s.OrderId = o.OrderId)))
        INSERT INTO dbo.[Order] (JobId, RecId, Sequence, Q1, Q2, Q3, Q4, Q5, Q6, Q7, Q8, Q9, Q10,
                                 CropX, CropY, CropW, CropH, Rotation, Slate, AccountId)
        SELECT JobId, 0, Sequence + 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, AccountId
        FROM dbo.[Order]
        WHERE OrderId = @lastOrderId;

    SELECT OrderId, ROW_NUMBER() OVER (ORDER BY Sequence, OrderId) AS Position
    INTO #slots
    FROM dbo.[Order]
    WHERE JobId = @JobId AND Sequence >= @SequenceStop;

    UPDATE s
    SET OrderId = nt.OrderId
    FROM dbo.OrderService s
    JOIN #slots t ON t.OrderId = s.OrderId
    JOIN #slots nt ON nt.Position = t.Position + 1;

    UPDATE o
    SET RecId = ISNULL(p.RecId, 0), Slate = ISNULL(p.Slate, 0),
        Q1 = ISNULL(p.Q1, 0), P1 = p.P1, Q2 = ISNULL(p.Q2, 0), P2 = p.P2,
        Q3 = ISNULL(p.Q3, 0), P3 = p.P3, Q4 = ISNULL(p.Q4, 0), P4 = p.P4,
        Q5 = ISNULL(p.Q5, 0), P5 = p.P5, Q6 = ISNULL(p.Q6, 0), P6 = p.P6,
        Q7 = ISNULL(p.Q7, 0), P7 = p.P7, Q8 = ISNULL(p.Q8, 0), P8 = p.P8,
        Q9 = ISNULL(p.Q9, 0), P9 = p.P9, Q10 = ISNULL(p.Q10, 0), P10 = p.P10
    FROM dbo.[Order] o
    JOIN #slots t ON t.OrderId = o.OrderId
    LEFT JOIN #slots pt ON pt.Position = t.Position - 1
    LEFT JOIN dbo.[Order] p ON p.OrderId = pt.OrderId;

    COMMIT TRANSACTION;

    SELECT o.OrderId, o.JobId, o.RecId, o.Sequence, o.Roll, o.Frame,
           o.Q1, o.P1, o.Q2, o.P2, o.Q3, o.P3, o.Q4, o.P4, o.Q5, o.P5,
           o.Q6, o.P6, o.Q7, o.P7, o.Q8, o.P8, o.Q9, o.P9, o.Q10, o.P10,
           o.ImageName, o.CropX, o.CropY, o.CropW, o.CropH, o.Rotation, o.Slate, o.AccountId
    FROM dbo.[Order] o
    JOIN #slots t ON t.OrderId = o.OrderId
    WHERE t.Position = 1;
END
GO

-- OrderRepository.InsertOrderInfo: does the same as OrdersInsertInfo_v4.
CREATE PROCEDURE dbo.OrdersInsertInfo
    @SequenceStop int,
    @JobId int
AS
BEGIN
    SET NOCOUNT ON;

    EXEC dbo.OrdersInsertInfo_v4 @SequenceStop, @JobId;
END
GO

-- OrderRepository.UpdateWithPreOrder: merges the school's pre-orders (PreOrderHeader and its
-- PreOrderLine rows) into the job. For each pre-ordered subject its first order in the job gets
-- the pre-ordered products in package slots 1-10 (in line order; the other slots are cleared)
-- and the Green Screen (1005), Facial Retouching (1002) and Spray (1008) services the pre-order
-- asks for. Without @refresh only orders that have no package yet are merged; @refresh = 1
-- merges again over what the orders hold.
CREATE PROCEDURE dbo.UpdateOrderWithPreOrders
    @schoolId int,
    @jobId int,
    @refresh int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT o.OrderId, o.RecId
    INTO #target
    FROM dbo.[Order] o
    WHERE o.JobId = @jobId AND o.RecId > 0
      AND o.Sequence = (SELECT MIN(f.Sequence) FROM dbo.[Order] f WHERE f.JobId = @jobId AND f.RecId = o.RecId)
      AND EXISTS (SELECT 1 FROM dbo.PreOrderHeader h WHERE h.SchoolId = @schoolId AND h.SubjectDataId = o.RecId)
      AND (@refresh = 1 OR (ISNULL(o.P1, N'') = N'' AND o.Q1 = 0));

    WITH Lines AS (
        SELECT t.OrderId, l.ProductName, l.Quantity,
               ROW_NUMBER() OVER (PARTITION BY t.OrderId ORDER BY h.PreOrderHeaderId, l.PreOrderLineId) AS Slot
        FROM #target t
        JOIN dbo.PreOrderHeader h ON h.SchoolId = @schoolId AND h.SubjectDataId = t.RecId
        JOIN dbo.PreOrderLine l ON l.PreOrderHeaderId = h.PreOrderHeaderId
    ), Slots AS (
        SELECT t.OrderId,
               MAX(CASE WHEN l.Slot = 1 THEN l.ProductName END) AS P1, ISNULL(MAX(CASE WHEN l.Slot = 1 THEN l.Quantity END), 0) AS Q1,
               MAX(CASE WHEN l.Slot = 2 THEN l.ProductName END) AS P2, ISNULL(MAX(CASE WHEN l.Slot = 2 THEN l.Quantity END), 0) AS Q2,
               MAX(CASE WHEN l.Slot = 3 THEN l.ProductName END) AS P3, ISNULL(MAX(CASE WHEN l.Slot = 3 THEN l.Quantity END), 0) AS Q3,
               MAX(CASE WHEN l.Slot = 4 THEN l.ProductName END) AS P4, ISNULL(MAX(CASE WHEN l.Slot = 4 THEN l.Quantity END), 0) AS Q4,
               MAX(CASE WHEN l.Slot = 5 THEN l.ProductName END) AS P5, ISNULL(MAX(CASE WHEN l.Slot = 5 THEN l.Quantity END), 0) AS Q5,
               MAX(CASE WHEN l.Slot = 6 THEN l.ProductName END) AS P6, ISNULL(MAX(CASE WHEN l.Slot = 6 THEN l.Quantity END), 0) AS Q6,
               MAX(CASE WHEN l.Slot = 7 THEN l.ProductName END) AS P7, ISNULL(MAX(CASE WHEN l.Slot = 7 THEN l.Quantity END), 0) AS Q7,
               MAX(CASE WHEN l.Slot = 8 THEN l.ProductName END) AS P8, ISNULL(MAX(CASE WHEN l.Slot = 8 THEN l.Quantity END), 0) AS Q8,
               MAX(CASE WHEN l.Slot = 9 THEN l.ProductName END) AS P9, ISNULL(MAX(CASE WHEN l.Slot = 9 THEN l.Quantity END), 0) AS Q9,
               MAX(CASE WHEN l.Slot = 10 THEN l.ProductName END) AS P10, ISNULL(MAX(CASE WHEN l.Slot = 10 THEN l.Quantity END), 0) AS Q10
        FROM #target t
        LEFT JOIN Lines l ON l.OrderId = t.OrderId
        GROUP BY t.OrderId
    )
    UPDATE o
    SET P1 = s.P1, Q1 = s.Q1, P2 = s.P2, Q2 = s.Q2, P3 = s.P3, Q3 = s.Q3, P4 = s.P4, Q4 = s.Q4,
        P5 = s.P5, Q5 = s.Q5, P6 = s.P6, Q6 = s.Q6, P7 = s.P7, Q7 = s.Q7, P8 = s.P8, Q8 = s.Q8,
        P9 = s.P9, Q9 = s.Q9, P10 = s.P10, Q10 = s.Q10
    FROM dbo.[Order] o
    JOIN Slots s ON s.OrderId = o.OrderId;

    DELETE s
    FROM dbo.OrderService s
    JOIN #target t ON t.OrderId = s.OrderId
    WHERE s.ServiceId IN (1002, 1005, 1008);

    INSERT INTO dbo.OrderService (JobId, OrderId, ServiceId, ServiceValueText)
    SELECT @jobId, t.OrderId, v.ServiceId, v.ServiceValueText
    FROM #target t
    CROSS APPLY (SELECT MAX(CAST(h.IsGreenScreen AS int)) AS IsGreenScreen,
                        MAX(h.GreenScreen) AS GreenScreen,
                        MAX(CAST(ISNULL(h.Retouching, 0) AS int)) AS Retouching,
                        MAX(CAST(ISNULL(h.Spray, 0) AS int)) AS Spray
                 FROM dbo.PreOrderHeader h
                 WHERE h.SchoolId = @schoolId AND h.SubjectDataId = t.RecId) p
    CROSS APPLY (VALUES (1005, p.IsGreenScreen, ISNULL(NULLIF(p.GreenScreen, N''), N'Green Screen')),
                        (1002, p.Retouching, N'Facial _Retouching'),
                        (1008, p.Spray, N'_Spray')) v (ServiceId, Ordered, ServiceValueText)
    WHERE v.Ordered = 1;
END
GO

-- OrderRepository.UpdateWithPreOrder, after the merge: the job's Express Data Entry settings.
-- Default Blank Record (NB or NB1): an order with a subject and no package gets it as package 1.
-- Default Green Screen, when the job does not charge for green screen: an order with a subject
-- and no Green Screen service gets one with that background.
-- @schoolId is passed by the caller; these rules do not need it.
CREATE PROCEDURE dbo.UpdateOrderExpressDataEntryRules
    @schoolId int,
    @jobId int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @blankRecord nvarchar(max), @defaultGreenScreen nvarchar(max), @chargeForGreenScreen bit;
    SELECT @blankRecord = DefaultBlankRecord, @defaultGreenScreen = DefaultGreenScreen,
           @chargeForGreenScreen = ChargeForGreenScreen
    FROM dbo.Job
    WHERE JobId = @jobId;

    IF @blankRecord IN (N'NB', N'NB1')
        UPDATE dbo.[Order]
        SET P1 = @blankRecord, Q1 = 1
        WHERE JobId = @jobId AND RecId > 0 AND Slate = 0 AND ISNULL(P1, N'') = N'' AND Q1 = 0;

    IF @chargeForGreenScreen = 0 AND ISNULL(@defaultGreenScreen, N'') <> N''
        INSERT INTO dbo.OrderService (JobId, OrderId, ServiceId, ServiceValueText)
        SELECT o.JobId, o.OrderId, 1005, @defaultGreenScreen
        FROM dbo.[Order] o
        WHERE o.JobId = @jobId AND o.RecId > 0 AND o.Slate = 0
          AND NOT EXISTS (SELECT 1 FROM dbo.OrderService s WHERE s.OrderId = o.OrderId AND s.ServiceId = 1005);
END
GO

-- OrderRepository.CopyLast (client: Copy last ID): order @orderId takes the subject (RecId) of
-- the job's order at sequence @orderSeq, the one before it.
CREATE PROCEDURE dbo.OrderCopyLast
    @jobId int,
    @orderId int,
    @orderSeq int
AS
BEGIN
    SET NOCOUNT ON;

    UPDATE o
    SET RecId = p.RecId
    FROM dbo.[Order] o
    JOIN dbo.[Order] p ON p.JobId = o.JobId AND p.Sequence = @orderSeq
    WHERE o.OrderId = @orderId AND o.JobId = @jobId;
END
GO

-- OrderRepository.GetImagePreviews: the previews (OrderImagePreview) of the filtered walk from
-- three before position @filterSeq to three after it.
CREATE PROCEDURE dbo.OrderImagePreviewFilteredV2
    @jobID int,
    @filter int,
    @filterSeq int,
    @filterSet int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT o.JobId, o.RecId, o.Sequence AS OrderSeq, f.FilterSeq, @filterSet AS FilterSet,
           o.ImageName, s.FirstName, s.LastName, @filter AS Filter,
           o.CropX, o.CropY, o.CropW, o.CropH
    FROM dbo.FilteredOrders(@jobID, @filter, @filterSet) f
    JOIN dbo.[Order] o ON o.OrderId = f.OrderId
    LEFT JOIN dbo.SubjectData s ON s.SubjectInfoId = o.RecId
    WHERE f.FilterSeq BETWEEN @filterSeq - 3 AND @filterSeq + 3
    ORDER BY f.FilterSeq;
END
GO

-- OrderRepository.GetOrderServices: every service the job's type offers (ServiceToJobTypeJoin;
-- every service when the type has none listed) with the order's value for it, if any
-- (JobOrderServiceInfo). IsTextInput and DisplayDesc are the service's ServiceValue and ValueDesc.
CREATE PROCEDURE dbo.JobOrderService
    @jobId int,
    @orderId int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @jobTypeId int = (SELECT JobTypeId FROM dbo.Job WHERE JobId = @jobId);

    SELECT sv.ServiceId, sv.ServiceDesc, sv.ServiceValue AS IsTextInput, sv.ValueDesc AS DisplayDesc,
           os.ServiceValueText, os.JobOrderServicesId
    FROM dbo.Service sv
    LEFT JOIN dbo.OrderService os ON os.ServiceId = sv.ServiceId AND os.OrderId = @orderId
    WHERE sv.ServiceId IN (SELECT ServiceId FROM dbo.ServiceToJobTypeJoin WHERE JobTypeId = @jobTypeId)
       OR NOT EXISTS (SELECT 1 FROM dbo.ServiceToJobTypeJoin WHERE JobTypeId = @jobTypeId)
    ORDER BY sv.ServiceId;
END
GO

-- OrderRepository.GetByJobOrderSeq: the order (OrderInfo, every mapped column) at position
-- @filterSeq (the first when NULL) of filter @filter, set @filterSet; no row past the end.
-- JobImageCount counts the job's orders with an image, JobRecordCount those of them with a
-- subject. PreviousRecId and NextRecId are the subjects of the orders before and after it in the
-- filtered walk (0 at the ends). Nothing in the code locks an order, so AllowEdit is 1.
CREATE PROCEDURE dbo.OrderGetWithFilterV2
    @jobID int,
    @filter int,
    @filterSeq int,
    @filterSet int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @imageCount int = (SELECT COUNT(*) FROM dbo.[Order] WHERE JobId = @jobID AND ImageName IS NOT NULL);
    DECLARE @recordCount int = (SELECT COUNT(*) FROM dbo.[Order] WHERE JobId = @jobID AND ImageName IS NOT NULL AND RecId > 0);

    WITH Walk AS (
        SELECT f.OrderId, f.FilterSeq, f.FilterCount,
               LAG(o.RecId) OVER (ORDER BY f.FilterSeq) AS PreviousRecId,
               LEAD(o.RecId) OVER (ORDER BY f.FilterSeq) AS NextRecId
        FROM dbo.FilteredOrders(@jobID, @filter, @filterSet) f
        JOIN dbo.[Order] o ON o.OrderId = f.OrderId
    )
    SELECT o.OrderId, o.JobId, o.RecId, o.Sequence AS OrderSeq, w.FilterSeq, @filterSet AS FilterSet,
           o.Roll, o.Frame,
           o.Q1, o.P1, o.Q2, o.P2, o.Q3, o.P3, o.Q4, o.P4, o.Q5, o.P5,
           o.Q6, o.P6, o.Q7, o.P7, o.Q8, o.P8, o.Q9, o.P9, o.Q10, o.P10,
           o.ImageName, o.CropX, o.CropY, o.CropW, o.CropH, o.Rotation, o.Slate, o.AccountId,
           @recordCount AS JobRecordCount, @imageCount AS JobImageCount, CAST(1 AS bit) AS AllowEdit,
           ISNULL(w.PreviousRecId, 0) AS PreviousRecId, ISNULL(w.NextRecId, 0) AS NextRecId,
           @filter AS Filter,
           CONCAT(w.FilterSeq, N' of ', w.FilterCount) AS FilterCountDisplay
    FROM Walk w
    JOIN dbo.[Order] o ON o.OrderId = w.OrderId
    WHERE w.FilterSeq = ISNULL(@filterSeq, 1);
END
GO

-- OrderRepository.Slate, as OrderImageService.Slate does it: a new "SLATE" subject of the school
-- becomes the order's subject; package 1 is SL x 1, the other slots are cleared, Slate is set and
-- the order's services are removed.
CREATE PROCEDURE dbo.SlateOrder
    @jobId int,
    @orderId int,
    @schoolId int
AS
BEGIN
    SET NOCOUNT ON;

    IF NOT EXISTS (SELECT 1 FROM dbo.[Order] WHERE OrderId = @orderId AND JobId = @jobId)
        RETURN;

    INSERT INTO dbo.SubjectData (RecId, SchoolId, Pose, FirstName, LastName)
    VALUES (0, @schoolId, 0, N'SLATE', N'SLATE');
    DECLARE @subjectInfoId int = SCOPE_IDENTITY();

    UPDATE dbo.[Order]
    SET RecId = @subjectInfoId, Slate = 1,
        P1 = N'SL', Q1 = 1, P2 = NULL, Q2 = 0, P3 = NULL, Q3 = 0, P4 = NULL, Q4 = 0,
        P5 = NULL, Q5 = 0, P6 = NULL, Q6 = 0, P7 = NULL, Q7 = 0, P8 = NULL, Q8 = 0,
        P9 = NULL, Q9 = 0, P10 = NULL, Q10 = 0
    WHERE OrderId = @orderId;

    DELETE FROM dbo.OrderService WHERE OrderId = @orderId;
END
GO

-- OrderServiceRepository.GetByOrderId: the order's services with their descriptions
-- (OrderServiceInfo).
CREATE PROCEDURE dbo.OrderServiceGetByOrderID
    @orderID int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT os.JobOrderServicesId, os.JobId, os.OrderId, os.ServiceId, sv.ServiceDesc, os.ServiceValueText
    FROM dbo.OrderService os
    LEFT JOIN dbo.Service sv ON sv.ServiceId = os.ServiceId
    WHERE os.OrderId = @orderID
    ORDER BY os.ServiceId;
END
GO

-- PreOrderCountRepository.Create: the number of pre-orders (PreOrderHeader rows) of the school,
-- as a single int column.
CREATE PROCEDURE dbo.CountPreorders
    @schoolID int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT COUNT(*) AS PreOrderCount
    FROM dbo.PreOrderHeader
    WHERE SchoolId = @schoolID;
END
GO

-- PreOrderDataRepository.GetBySchool: one PreOrderData row per pre-ordered product of the
-- school's subjects; a pre-order without products gives one row with no product and quantity 0.
CREATE PROCEDURE dbo.PreOrderDataBySchool
    @schoolId int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT h.SubjectDataId, h.IsGreenScreen, h.GreenScreen, l.ProductName,
           ISNULL(l.Quantity, 0) AS Quantity, h.Retouching, h.Spray, h.IncludesDownload
    FROM dbo.PreOrderHeader h
    LEFT JOIN dbo.PreOrderLine l ON l.PreOrderHeaderId = h.PreOrderHeaderId
    WHERE h.SchoolId = @schoolId
    ORDER BY h.SubjectDataId, h.PreOrderHeaderId, l.PreOrderLineId;
END
GO

-- SchoolRepository.DeleteSchool: deletes the school with its subjects and school fields.
CREATE PROCEDURE dbo.SchoolsDelete
    @schoolId int
AS
BEGIN
    SET NOCOUNT ON;

    DELETE FROM dbo.SchoolField WHERE SchoolId = @schoolId;
    DELETE FROM dbo.SubjectData WHERE SchoolId = @schoolId;
    DELETE FROM dbo.School WHERE SchoolId = @schoolId;
END
GO

-- SchoolRepository.GetSchoolByPreOrderStatus: the account's schools (every School column) that
-- have an active pre-order (@preOrderStatus = 1) or have none (0). The caller passes the account
-- id as @schoolId.
CREATE PROCEDURE dbo.SelectSchoolByPreOrderStatus
    @schoolId int,
    @preOrderStatus bit
AS
BEGIN
    SET NOCOUNT ON;

    SELECT s.SchoolId, s.SchoolName, s.IsFirstShoot, s.Status, s.StatusChangedDate, s.AccountId, s.IsSeniorOnly
    FROM dbo.School s
    WHERE s.AccountId = @schoolId
      AND CASE WHEN EXISTS (SELECT 1 FROM dbo.PreOrder p WHERE p.SchoolId = s.SchoolId AND p.Active = 1)
               THEN 1 ELSE 0 END = @preOrderStatus
    ORDER BY s.SchoolName;
END
GO

-- SubjectDataRepository.GetByJob: the subject of each order of the job that has one, with that
-- order's Sequence (JobOrderSubjectDataInfo).
CREATE PROCEDURE dbo.SubjectDataGetByJob
    @jobID int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT s.SubjectInfoId, s.RecId, s.SchoolId, s.Pose, s.FirstName, s.LastName, s.Address,
           s.City, s.State, s.Zip, s.Phone1, s.Phone2, s.Parent1, s.Parent2, s.Email, s.StudentId,
           s.Grade, s.Birthdate, s.Teacher, s.Homeroom, s.Team, s.Coach, s.Uniform, s.Age,
           s.Height, s.Weight, s.Bats, s.Throws, s.PosPlayed, s.Town, s.League, s.Custom1,
           s.Custom2, s.Custom3, s.Custom4, s.Title, s.GroupShot, s.GSBR, s.Highlights,
           s.LastField, s.GalleryCode, s.PersonalPin, s.StudioRef, o.Sequence
    FROM dbo.[Order] o
    JOIN dbo.SubjectData s ON s.SubjectInfoId = o.RecId
    WHERE o.JobId = @jobID
    ORDER BY o.Sequence;
END
GO

-- SubjectDataRepository.SearchJob: the school's subjects matching the given parts of the first
-- name, last name and VelviNex id (NULL matches all), each with its orders in the job
-- (SubjectSearchInfo); OrderId and SeqValue (the order's sequence) are NULL when it has none.
CREATE PROCEDURE dbo.SubjectSearchJob
    @jobId int,
    @schoolId int,
    @firstName nvarchar(max),
    @lastName nvarchar(max),
    @recId int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT s.SubjectInfoId, s.FirstName, s.LastName, o.OrderId,
           CAST(o.Sequence AS nvarchar(max)) AS SeqValue
    FROM dbo.SubjectData s
    LEFT JOIN dbo.[Order] o ON o.RecId = s.SubjectInfoId AND o.JobId = @jobId
    WHERE s.SchoolId = @schoolId
      AND (@firstName IS NULL OR s.FirstName LIKE N'%' + @firstName + N'%')
      AND (@lastName IS NULL OR s.LastName LIKE N'%' + @lastName + N'%')
      AND (@recId IS NULL OR s.SubjectInfoId = @recId)
    ORDER BY s.LastName, s.FirstName, o.Sequence;
END
GO

-- SubjectDataRepository.SeachSchool: the same search over the school's subjects, without a job;
-- OrderId and SeqValue are NULL.
CREATE PROCEDURE dbo.SubjectSearchSchool
    @schoolId int,
    @firstName nvarchar(max),
    @lastName nvarchar(max),
    @recId int
AS
BEGIN
    SET NOCOUNT ON;

    SELECT s.SubjectInfoId, s.FirstName, s.LastName, CAST(NULL AS int) AS OrderId,
           CAST(NULL AS nvarchar(max)) AS SeqValue
    FROM dbo.SubjectData s
    WHERE s.SchoolId = @schoolId
      AND (@firstName IS NULL OR s.FirstName LIKE N'%' + @firstName + N'%')
      AND (@lastName IS NULL OR s.LastName LIKE N'%' + @lastName + N'%')
      AND (@recId IS NULL OR s.SubjectInfoId = @recId)
    ORDER BY s.LastName, s.FirstName;
END
GO
