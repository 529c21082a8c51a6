-- Base schema (migration 1, CreateInitialSchema). Migrations 2 to 9 fill it and 900000+ alter it.
-- Columns that a later migration alters (Alter.Column / AlterColumn / ALTER COLUMN) carry no default,
-- index or foreign key here, because SQL Server refuses to alter a column bound to one.
-- Columns that a later migration deletes carry no index or foreign key, except the two foreign keys
-- that the migration itself drops first (FK_Printers_Devices, FK_Users_GroupOUs_PrimaryGroupID).

-------------------------------------------------------------------------------------------------
-- Database statistics and configuration
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[_DB_STATS] (
    [StatsID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK__DB_STATS] PRIMARY KEY,
    [Version] bigint NULL,
    [LastVersion] bigint NULL,
    [SchemaLastUpdated] datetime NULL,
    [LORDAREN_Flag] int NULL,
    [Signature] nvarchar(255) NULL,
    [License] nvarchar(max) NULL,
    [EvaluationMode] bit NOT NULL CONSTRAINT [DF__DB_STATS_EvaluationMode] DEFAULT (0)
);
GO

-- One row; the signature is a per-database random value used as salt by the library.
INSERT INTO [dbo].[_DB_STATS] ([Signature], [EvaluationMode]) VALUES (CONVERT(nvarchar(36), NEWID()), 0);
GO

CREATE TABLE [dbo].[Configuration] (
    [ConfigurationID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Configuration] PRIMARY KEY,
    [Category] int NOT NULL CONSTRAINT [DF_Configuration_Category] DEFAULT (0),
    [Attribute] nvarchar(100) NOT NULL,
    [Data] nvarchar(max) NULL,
    CONSTRAINT [UQ_Configuration_Category_Attribute] UNIQUE ([Category], [Attribute])
);
GO

-------------------------------------------------------------------------------------------------
-- Directory: domains, groups/OUs, departments, users
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[Domains] (
    [DomainID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Domains] PRIMARY KEY,
    [Type] int NULL,                 -- 900026 makes it NOT NULL with FK to DomainType
    [DomainName] nvarchar(255) NULL,
    [Host] nvarchar(255) NULL,
    [Port] int NULL,
    [UseSSL] bit NULL,
    [BaseDN] nvarchar(1024) NULL,
    [UserDN] nvarchar(1024) NULL,
    [UserPassword] nvarchar(1024) NULL,
    [Filter] nvarchar(1024) NULL,
    [LDAPVersion] int NULL,
    [Active] int NULL,               -- 900024 makes it NOT NULL with FK to ActiveType
    [Priority] int NULL
);
GO

CREATE TABLE [dbo].[GroupOUs] (
    [GroupOUID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_GroupOUs] PRIMARY KEY,
    [DomainID] int NULL,
    [GroupName] nvarchar(255) NULL,
    [Type] int NULL,                 -- GroupType; dropped by 900040 (replaced by IsOU)
    [GUID] nvarchar(64) NULL,
    [Active] int NULL,
    [Budget] float NULL,
    [BudgetUsed] float NULL,         -- 900015 makes it NOT NULL default 0
    [LastJobID] int NULL
);
GO

CREATE TABLE [dbo].[Departments] (
    [DepartmentID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Departments] PRIMARY KEY,
    [DepartmentName] nvarchar(255) NULL
);
GO

CREATE TABLE [dbo].[Users] (
    [UserID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Users] PRIMARY KEY,
    [DomainID] int NULL,
    [UserName] nvarchar(255) NOT NULL,
    [FullName] nvarchar(255) NULL,
    [Email] nvarchar(255) NULL,
    [GUID] nvarchar(64) NULL,
    [Active] int NULL,
    [AdminLevel] int NULL,           -- 900030 makes it NOT NULL with FK to AdminLevelType
    [AdminRightsFlags] int NULL,
    [PrinterRestrictionEnabled] bit NOT NULL CONSTRAINT [DF_Users_PrinterRestrictionEnabled] DEFAULT (0),
    [ServerRestrictionEnabled] bit NOT NULL CONSTRAINT [DF_Users_ServerRestrictionEnabled] DEFAULT (0),
    [DomainRestrictionEnabled] bit NOT NULL CONSTRAINT [DF_Users_DomainRestrictionEnabled] DEFAULT (0),
    [OURestrictionEnabled] bit NOT NULL CONSTRAINT [DF_Users_OURestrictionEnabled] DEFAULT (0),
    [GroupRestrictionEnabled] bit NOT NULL CONSTRAINT [DF_Users_GroupRestrictionEnabled] DEFAULT (0),
    [UseCustomPassword] bit NOT NULL CONSTRAINT [DF_Users_UseCustomPassword] DEFAULT (0),
    [Password] nvarchar(1024) NULL,
    [PrimaryGroupID] int NULL,       -- dropped by 900041 (with FK_Users_GroupOUs_PrimaryGroupID)
    [QuotaSourceID] int NULL,
    [OUID] int NULL,
    [DepartmentID] int NULL,
    [ADOverrideBits] int NULL,
    [ADUserField01] nvarchar(255) NULL,
    [ADUserField02] nvarchar(255) NULL,
    [ADUserField03] nvarchar(255) NULL,
    [ADUserField04] nvarchar(255) NULL,
    [ADUserField05] nvarchar(255) NULL,
    [LastJobID] int NULL,
    CONSTRAINT [FK_Users_GroupOUs_PrimaryGroupID] FOREIGN KEY ([PrimaryGroupID]) REFERENCES [dbo].[GroupOUs] ([GroupOUID])
);
GO

CREATE TABLE [dbo].[UserGroupMemberships] (
    [UserID] int NOT NULL,
    [GroupOUID] int NOT NULL,
    CONSTRAINT [PK_UserGroupMemberships] PRIMARY KEY ([UserID], [GroupOUID])
);
GO

-------------------------------------------------------------------------------------------------
-- Rights and restrictions
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[UserRightsByDomain] (
    [UserID] int NOT NULL,
    [DomainID] int NOT NULL
);
GO

CREATE TABLE [dbo].[UserRightsByGroupOU] (
    [UserID] int NOT NULL,
    [GroupOUID] int NOT NULL
);
GO

CREATE TABLE [dbo].[UserRightsByPrinter] (
    [UserID] int NOT NULL,
    [PrinterID] int NOT NULL
);
GO

CREATE TABLE [dbo].[UserRightsByService] (
    [UserID] int NOT NULL,
    [ServiceID] int NOT NULL
);
GO

CREATE TABLE [dbo].[RestrictionActions] (
    [RestrictionActionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_RestrictionActions] PRIMARY KEY,
    [Message] nvarchar(1024) NULL,
    [JobAction] int NULL,            -- 900027 makes it NOT NULL with FK to JobStateActionType
    [SendClientEmail] bit NOT NULL CONSTRAINT [DF_RestrictionActions_SendClientEmail] DEFAULT (0),
    [SendClientPopup] bit NOT NULL CONSTRAINT [DF_RestrictionActions_SendClientPopup] DEFAULT (0)
);
GO

-- RestrictionTypeID is the RestrictionType value, written explicitly (no identity).
CREATE TABLE [dbo].[Restrictions] (
    [RestrictionTypeID] int NOT NULL CONSTRAINT [PK_Restrictions] PRIMARY KEY,
    [RestrictionTypeDescription] nvarchar(255) NULL,
    [DefaultActionID] int NULL
);
GO

CREATE TABLE [dbo].[RestrictionsByUser] (
    [RestrictionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_RestrictionsByUser] PRIMARY KEY,
    [UserID] int NOT NULL,
    [RestrictionTypeID] int NOT NULL,
    [Priority] int NULL,
    [BoolVal] bit NULL,
    [LongVal] bigint NULL,
    [StringVal] nvarchar(max) NULL,
    [FloatVal] float NULL
);
GO

CREATE TABLE [dbo].[RestrictionsByGroupOU] (
    [RestrictionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_RestrictionsByGroupOU] PRIMARY KEY,
    [GroupOUID] int NOT NULL,
    [RestrictionTypeID] int NOT NULL,
    [Priority] int NULL,
    [BoolVal] bit NULL,
    [LongVal] bigint NULL,
    [StringVal] nvarchar(max) NULL,
    [FloatVal] float NULL
);
GO

CREATE TABLE [dbo].[RestrictionsByPrinter] (
    [RestrictionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_RestrictionsByPrinter] PRIMARY KEY,
    [PrinterID] int NOT NULL,
    [RestrictionTypeID] int NOT NULL,
    [Priority] int NULL,
    [BoolVal] bit NULL,
    [LongVal] bigint NULL,
    [StringVal] nvarchar(max) NULL,
    [FloatVal] float NULL
);
GO

CREATE TABLE [dbo].[Rules] (
    [RuleID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Rules] PRIMARY KEY,
    [Name] nvarchar(255) NULL,
    [Description] nvarchar(1024) NULL,
    [AppliedLogic] int NULL,         -- 900029 makes it NOT NULL with FK to RuleLogicType
    [Priority] int NULL,
    [RuleData] nvarchar(max) NULL
);
GO

-------------------------------------------------------------------------------------------------
-- Balances (quotas)
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[Balances] (
    [BalanceID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Balances] PRIMARY KEY,
    [Name] nvarchar(255) NULL,
    [IsDefault] bit NOT NULL CONSTRAINT [DF_Balances_IsDefault] DEFAULT (0),
    -- bit with a default: 900024 drops the default and makes it int with FK to ActiveType
    [Active] bit NOT NULL CONSTRAINT [DF_Balances_Active] DEFAULT (1),
    [IsPaid] bit NOT NULL CONSTRAINT [DF_Balances_IsPaid] DEFAULT (0),
    [UsePages] bit NOT NULL CONSTRAINT [DF_Balances_UsePages] DEFAULT (0),
    [AllowNegative] bit NOT NULL CONSTRAINT [DF_Balances_AllowNegative] DEFAULT (0),
    [BalanceOutActionID] int NULL,
    [BalanceLowActionID] int NULL,
    [LowBalanceOption] bit NOT NULL CONSTRAINT [DF_Balances_LowBalanceOption] DEFAULT (0),
    [LowBalanceThreshold] float NULL
);
GO

CREATE TABLE [dbo].[UserBalances] (
    [UserID] int NOT NULL,
    [BalanceID] int NOT NULL,
    [Currency] float NOT NULL CONSTRAINT [DF_UserBalances_Currency] DEFAULT (0),
    [Pages] int NOT NULL CONSTRAINT [DF_UserBalances_Pages] DEFAULT (0),
    [Unlimited] bit NOT NULL CONSTRAINT [DF_UserBalances_Unlimited] DEFAULT (0),
    CONSTRAINT [PK_UserBalances] PRIMARY KEY ([UserID], [BalanceID])
);
GO

CREATE TABLE [dbo].[GroupOUBalances] (
    [GroupOUID] int NOT NULL,
    [BalanceID] int NOT NULL,
    [Currency] float NOT NULL CONSTRAINT [DF_GroupOUBalances_Currency] DEFAULT (0),
    [Pages] int NOT NULL CONSTRAINT [DF_GroupOUBalances_Pages] DEFAULT (0),
    [Unlimited] bit NOT NULL CONSTRAINT [DF_GroupOUBalances_Unlimited] DEFAULT (0),
    CONSTRAINT [PK_GroupOUBalances] PRIMARY KEY ([GroupOUID], [BalanceID])
);
GO

CREATE TABLE [dbo].[BalanceTransactions] (
    [BalanceTransactionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_BalanceTransactions] PRIMARY KEY,
    [UserID] int NOT NULL,
    [BalanceID] int NOT NULL,
    [Type] int NULL,                 -- BalanceTransactionType; 900028 makes it NOT NULL with FK
    [JobID] int NULL,
    [TransactionUserID] int NULL,
    [CurrencyAmount] float NOT NULL CONSTRAINT [DF_BalanceTransactions_CurrencyAmount] DEFAULT (0),
    [CurrencyResult] float NOT NULL CONSTRAINT [DF_BalanceTransactions_CurrencyResult] DEFAULT (0),
    [PagesAmount] float NOT NULL CONSTRAINT [DF_BalanceTransactions_PagesAmount] DEFAULT (0),
    [PagesResult] float NOT NULL CONSTRAINT [DF_BalanceTransactions_PagesResult] DEFAULT (0),
    [RevocationID] int NULL,
    [TransactionTimeUTC] datetime NULL
);
GO

-- Scheduled quota updates: a balance update adds (or sets) Currency/Pages at NextUpdate.
CREATE TABLE [dbo].[BalanceUpdates] (
    [BalanceUpdateID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_BalanceUpdates] PRIMARY KEY,
    [BalanceID] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [UpdateMethod] int NOT NULL CONSTRAINT [DF_BalanceUpdates_UpdateMethod] DEFAULT (0),
    [Schedule] int NOT NULL CONSTRAINT [DF_BalanceUpdates_Schedule] DEFAULT (0),
    [Currency] float NOT NULL CONSTRAINT [DF_BalanceUpdates_Currency] DEFAULT (0),
    [Pages] int NOT NULL CONSTRAINT [DF_BalanceUpdates_Pages] DEFAULT (0),
    [NextUpdate] datetime NULL,
    [LastUpdate] datetime NULL
);
GO

CREATE TABLE [dbo].[UserBalanceUpdates] (
    [UserID] int NOT NULL,
    [BalanceUpdateID] int NOT NULL,
    CONSTRAINT [PK_UserBalanceUpdates] PRIMARY KEY ([UserID], [BalanceUpdateID])
);
GO

CREATE TABLE [dbo].[GroupOUBalanceUpdates] (
    [GroupOUID] int NOT NULL,
    [BalanceUpdateID] int NOT NULL,
    CONSTRAINT [PK_GroupOUBalanceUpdates] PRIMARY KEY ([GroupOUID], [BalanceUpdateID])
);
GO

-------------------------------------------------------------------------------------------------
-- Services, devices, printers
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[Services] (
    [ServiceID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Services] PRIMARY KEY,
    [NetBIOSName] nvarchar(255) NULL,
    [Type] int NULL,                 -- ServiceType; 900035 makes it NOT NULL with FK
    [Active] int NULL,
    [ConditionBits] int NULL,        -- 900012 makes it NOT NULL default 0
    [DeviceCount] int NULL CONSTRAINT [DF_Services_DeviceCount] DEFAULT (0), -- dropped by 900001
    [Version] nvarchar(50) NULL,
    [LastContactUTC] datetime NULL,
    [LastJobID] int NULL
);
GO

-- Dropped by 900001 (recreated by its Down in the same shape).
CREATE TABLE [dbo].[Devices] (
    [DeviceID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Devices] PRIMARY KEY,
    [Active] int NOT NULL CONSTRAINT [DF_Devices_Active] DEFAULT (1),
    [Signature] nvarchar(50) NULL CONSTRAINT [UQ_Devices_Signature] UNIQUE,
    [FriendlyName] nvarchar(100) NULL
);
GO

CREATE TABLE [dbo].[Printers] (
    [PrinterID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Printers] PRIMARY KEY,
    [ServiceID] int NULL,
    [Type] int NULL,                 -- PrinterType; 900034 makes it NOT NULL with FK
    [IsDefault] bit NOT NULL CONSTRAINT [DF_Printers_IsDefault] DEFAULT (0),
    [Active] int NULL,
    [Condition] int NULL,
    [AddedOn] datetime NULL,
    [PrinterName] nvarchar(255) NULL,
    [ShareName] nvarchar(255) NULL,
    [IsShared] bit NULL,
    [Location] nvarchar(255) NULL,
    [DriverType] nvarchar(255) NULL,
    [Serial] nvarchar(100) NULL,
    [DeviceID] int NULL,             -- dropped by 900001 (with FK_Printers_Devices)
    [MonoCostPerUnit] float NULL,
    [ColorCostPerUnit] float NULL,
    [BalanceID] int NULL,
    [ColorCapable] bit NULL,
    [CostModel] int NULL,
    [CostMethod] int NULL,           -- 900037 makes it NOT NULL with FK to CostMethodType
    [CostProfileID] int NULL,
    [DuplexDiscount] float NULL,
    [TrackingMode] int NULL,
    [IsPlotter] bit NOT NULL CONSTRAINT [DF_Printers_IsPlotter] DEFAULT (0),
    [CoverageEmpty] float NULL,
    [CoverageA] float NULL,
    [CoverageB] float NULL,
    [CoverageC] float NULL,
    [CoverageD] float NULL,
    [CoverageE] float NULL,
    [UseDesignJetCosts] bit NOT NULL CONSTRAINT [DF_Printers_UseDesignJetCosts] DEFAULT (0),
    [C_cost] float NULL,
    [M_cost] float NULL,
    [Y_cost] float NULL,
    [G_cost] float NULL,
    [MK_cost] float NULL,
    [PK_cost] float NULL,
    [LM_cost] float NULL,
    [LC_cost] float NULL,
    [LG_cost] float NULL,
    [DG_cost] float NULL,
    [R_cost] float NULL,
    [GN_cost] float NULL,
    [B_cost] float NULL,
    [K_cost] float NULL,
    [LastJobID] int NULL,
    CONSTRAINT [FK_Printers_Devices] FOREIGN KEY ([DeviceID]) REFERENCES [dbo].[Devices] ([DeviceID])
);
GO

CREATE TABLE [dbo].[PrinterGroups] (
    [PrinterGroupID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterGroups] PRIMARY KEY,
    [GroupName] nvarchar(255) NULL
);
GO

CREATE TABLE [dbo].[PrinterGroupMemberships] (
    [PrinterID] int NOT NULL,
    [PrinterGroupID] int NOT NULL,
    [Priority] int NULL
);
GO

CREATE TABLE [dbo].[PrinterExclusions] (
    [PrinterExclusionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterExclusions] PRIMARY KEY,
    [Exclusion] nvarchar(255) NOT NULL,
    [ExclusionMethod] int NOT NULL CONSTRAINT [DF_PrinterExclusions_ExclusionMethod] DEFAULT (0)
);
GO

CREATE TABLE [dbo].[PrinterCostProfileAssignments] (
    [PrinterCostProfileAssignmentID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterCostProfileAssignments] PRIMARY KEY,
    [CostProfileID] int NULL,
    [ModelString] nvarchar(255) NULL,
    [MatchType] int NOT NULL CONSTRAINT [DF_PrinterCostProfileAssignments_MatchType] DEFAULT (0)
);
GO

-- A row with NULL PrinterID / PrinterOverrideID is the global default (migration 8).
CREATE TABLE [dbo].[PrinterConfirmationOptions] (
    [PrinterConfirmationOptionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterConfirmationOptions] PRIMARY KEY,
    [Level] int NOT NULL CONSTRAINT [DF_PrinterConfirmationOptions_Level] DEFAULT (0),
    [PostConfirmation] bit NOT NULL CONSTRAINT [DF_PrinterConfirmationOptions_PostConfirmation] DEFAULT (0),
    [Timer] int NULL,
    [Message] nvarchar(1024) NULL,
    [TimeoutAction] int NULL,        -- 900027 makes both actions NOT NULL with FK
    [NoClientAction] int NULL,
    [PrinterID] int NULL
);
GO

CREATE TABLE [dbo].[PrinterBillingOptions] (
    [PrinterBillingOptionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterBillingOptions] PRIMARY KEY,
    [Level] int NOT NULL CONSTRAINT [DF_PrinterBillingOptions_Level] DEFAULT (0),
    [Timer] int NULL,
    [Message] nvarchar(1024) NULL,
    [TimeoutAction] int NULL,        -- 900027 makes both actions NOT NULL with FK
    [NoClientAction] int NULL,
    [AllowComments] bit NOT NULL CONSTRAINT [DF_PrinterBillingOptions_AllowComments] DEFAULT (0),
    [AllowClientCreation] bit NOT NULL CONSTRAINT [DF_PrinterBillingOptions_AllowClientCreation] DEFAULT (0),
    [AllowBatch] bit NOT NULL CONSTRAINT [DF_PrinterBillingOptions_AllowBatch] DEFAULT (0),
    [PrinterID] int NULL
);
GO

CREATE TABLE [dbo].[PrinterWebOptions] (
    [PrinterWebOptionID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PrinterWebOptions] PRIMARY KEY,
    [AllowWebPrint] bit NOT NULL CONSTRAINT [DF_PrinterWebOptions_AllowWebPrint] DEFAULT (0),
    [EnforceWindowsSecurity] bit NOT NULL CONSTRAINT [DF_PrinterWebOptions_EnforceWindowsSecurity] DEFAULT (0),
    [HoldAllJobs] bit NOT NULL CONSTRAINT [DF_PrinterWebOptions_HoldAllJobs] DEFAULT (0),
    [AllowEndUserRelease] bit NOT NULL CONSTRAINT [DF_PrinterWebOptions_AllowEndUserRelease] DEFAULT (0),
    [CoverSheet] bit NOT NULL CONSTRAINT [DF_PrinterWebOptions_CoverSheet] DEFAULT (0),
    [ExpirationSeconds] int NULL,    -- 900010 makes it NOT NULL default 86400
    [PrinterOverrideID] int NULL
);
GO

CREATE TABLE [dbo].[PageSizes] (
    [PageSizeID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_PageSizes] PRIMARY KEY,
    [Active] int NULL,
    [Type] int NULL,                 -- PageSizeType; dropped by 900033 (replaced by IsDefault)
    [Name] nvarchar(100) NULL,
    [Width] float NULL,
    [Height] float NULL,
    [MonoCostPerPage] float NULL,
    [ColorCostPerPage] float NULL
);
GO

CREATE TABLE [dbo].[PrinterPageSizeCosts] (
    [PrinterID] int NOT NULL,
    [PageSizeID] int NOT NULL,
    [MonoCostPerPage] float NULL,
    [ColorCostPerPage] float NULL,
    CONSTRAINT [PK_PrinterPageSizeCosts] PRIMARY KEY ([PrinterID], [PageSizeID])
);
GO

-------------------------------------------------------------------------------------------------
-- Billing codes (projects) and jobs
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[Billings] (
    [BillingID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Billings] PRIMARY KEY,
    [ParentID] int NULL,
    [Name] nvarchar(255) NULL,
    [Description] nvarchar(1024) NULL,
    [Active] int NULL,
    [Billable] int NULL,
    [Markup] float NULL,
    [PasswordOption] int NULL,
    [Password] nvarchar(1024) NULL,
    [PincodeOption] int NULL,
    [Pincode] nvarchar(50) NULL,
    [Company] nvarchar(255) NULL,
    [BillingAddress] nvarchar(1024) NULL,
    [BillingPhone] nvarchar(50) NULL,
    [BillingEmail] nvarchar(255) NULL,
    [LastJobID] int NULL
);
GO

CREATE TABLE [dbo].[Jobs] (
    [JobID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Jobs] PRIMARY KEY,
    [JobGUID] uniqueidentifier NULL,
    [JOB_INFO_JobId] int NULL,
    [UserID] int NULL,
    [PrimaryGroupID] int NULL,
    [OrganizationalUnitID] int NULL,
    [DepartmentID] int NULL,
    [PrinterID] int NULL,
    [PageSizeID] int NULL,
    [BillingID] int NULL,
    [JobType] int NULL,              -- 900031: NOT NULL with FK to JobType
    [State] int NULL,                -- 900027: NOT NULL with FK to JobStateActionType
    [RestrictionSource] int NULL,    -- 900036: FK to RestrictionSourceType
    [CostMethod] int NULL,           -- 900037: NOT NULL with FK to CostMethodType
    [Economode] int NULL,            -- 900038: NOT NULL with FK to EconomodeType
    [Coverage] int NULL,             -- 900039: FK to CoverageType
    [ByteSize] int NULL,
    [SourceHost] nvarchar(255) NULL,
    [DocumentName] nvarchar(1024) NULL,
    [TimeSubmittedUTC] datetime NULL,
    [ColorPages] int NOT NULL CONSTRAINT [DF_Jobs_ColorPages] DEFAULT (0),
    [MonoPages] int NOT NULL CONSTRAINT [DF_Jobs_MonoPages] DEFAULT (0),
    [Pages] int NOT NULL CONSTRAINT [DF_Jobs_Pages] DEFAULT (0),
    [Copies] int NOT NULL CONSTRAINT [DF_Jobs_Copies] DEFAULT (1),
    [TotalPages] int NOT NULL CONSTRAINT [DF_Jobs_TotalPages] DEFAULT (0),
    [Duplex] bit NOT NULL CONSTRAINT [DF_Jobs_Duplex] DEFAULT (0),
    [ContainsColor] bit NOT NULL CONSTRAINT [DF_Jobs_ContainsColor] DEFAULT (0),
    [Retracted] bit NOT NULL CONSTRAINT [DF_Jobs_Retracted] DEFAULT (0),
    [TotalCost] float NOT NULL CONSTRAINT [DF_Jobs_TotalCost] DEFAULT (0),
    [Billable] int NULL,
    [Markup] float NULL,
    [Comments] nvarchar(1024) NULL
);
GO

-- A job GUID is unique when given (the legacy import relies on a duplicate GUID failing).
CREATE UNIQUE INDEX [IX_Jobs_JobGUID] ON [dbo].[Jobs] ([JobGUID]) WHERE [JobGUID] IS NOT NULL;
GO

CREATE TABLE [dbo].[JobInkUsage] (
    [JobID] int NOT NULL CONSTRAINT [PK_JobInkUsage] PRIMARY KEY,
    [C] int NULL,
    [M] int NULL,
    [Y] int NULL,
    [G] int NULL,
    [pk] int NULL,
    [mk] int NULL,
    [LM] int NULL,
    [LC] int NULL,
    [LG] int NULL,
    [DG] int NULL,
    [R] int NULL,
    [GN] int NULL,
    [B] int NULL,
    [K] int NULL,
    [TotalInk] int NULL
);
GO

-------------------------------------------------------------------------------------------------
-- Notifications, e-mail, web sessions, report settings
-------------------------------------------------------------------------------------------------
CREATE TABLE [dbo].[AdminNotifications] (
    [AdminNotificationID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_AdminNotifications] PRIMARY KEY,
    [Type] int NULL,                 -- 900025 makes it NOT NULL with FK to AdminNotificationType
    [Message] nvarchar(max) NULL,
    [ServiceID] int NULL,
    [PrinterID] int NULL,
    [TimeCreatedUTC] datetime NULL
);
GO

-- No row here: 900032 adds a foreign key that a default (None) row would violate.
CREATE TABLE [dbo].[EmailSettings] (
    [EmailSettingID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_EmailSettings] PRIMARY KEY,
    [Enabled] bit NOT NULL CONSTRAINT [DF_EmailSettings_Enabled] DEFAULT (0),
    [Server] nvarchar(255) NULL,
    [Port] int NULL,
    [UserName] nvarchar(255) NULL,
    [Password] nvarchar(255) NULL,   -- 900083 makes it varchar(1024)
    [FromAddress] nvarchar(255) NULL,
    [ServerType] int NULL CONSTRAINT [DF_EmailSettings_ServerType] DEFAULT (0), -- dropped by 900032
    [Authentication] int NULL        -- 900032 makes it NOT NULL with FK
);
GO

CREATE TABLE [dbo].[WebSessions] (
    [SessionID] varchar(64) NOT NULL CONSTRAINT [PK_WebSessions] PRIMARY KEY,
    [SourceIP] nvarchar(64) NULL,
    [Expiration] datetime NULL,
    [UserID] int NULL,
    [UserName] nvarchar(255) NULL,
    [SessionType] nvarchar(50) NULL  -- 900050 derives WebSessions.Type from it
);
GO

CREATE TABLE [dbo].[UserReportSettings] (
    [UserReportSettingID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_UserReportSettings] PRIMARY KEY,
    [UserID] int NOT NULL,
    [Report] nvarchar(100) NOT NULL,
    [Settings] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[UserScheduledReports] (
    [UserScheduledReportID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_UserScheduledReports] PRIMARY KEY,
    [UserID] int NOT NULL,
    [Report] nvarchar(100) NOT NULL,
    [Settings] nvarchar(max) NULL,
    [Email] nvarchar(255) NULL,
    [Schedule] int NOT NULL CONSTRAINT [DF_UserScheduledReports_Schedule] DEFAULT (0),
    [NextRunUTC] datetime NULL
);
GO

-------------------------------------------------------------------------------------------------
-- Views (base forms; later scripts redefine them with CREATE OR ALTER)
-------------------------------------------------------------------------------------------------
-- Printers with server, device, balance and effective web options (900001 replaces the device part).
CREATE VIEW [dbo].[PrinterInfoView]
AS
SELECT
    Printers.PrinterID,
    Printers.PrinterName,
    Printers.ShareName,
    Printers.ServiceID,
    Services.NetBIOSName AS ServerName,
    Services.DeviceCount,
    Printers.[Type],
    Printers.Active,
    Printers.IsDefault,
    Printers.DeviceID,
    Devices.Signature AS DeviceSignature,
    Printers.CostModel,
    Printers.CostMethod,
    Printers.MonoCostPerUnit,
    Printers.ColorCostPerUnit,
    Printers.BalanceID,
    Balances.Name AS BalanceName,
    Balances.UsePages,
    Balances.IsPaid,
    PrinterWebOptions.AllowWebPrint,
    PrinterWebOptions.HoldAllJobs
FROM Printers
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN Devices ON Devices.DeviceID = Printers.DeviceID
    LEFT JOIN Balances ON Balances.BalanceID = Printers.BalanceID
    LEFT JOIN PrinterWebOptions ON PrinterWebOptions.PrinterWebOptionID =
        (SELECT TOP 1 PrinterWebOptionID FROM PrinterWebOptions
         WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID IS NULL
         ORDER BY ISNULL(PrinterOverrideID, 0) DESC);
GO

-- Groups and OUs, told apart by GroupOUs.Type until 900040.
CREATE VIEW [dbo].[GroupOUView]
AS
SELECT
    GroupOUs.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    Domains.DomainName,
    GroupOUs.[Type],
    GroupOUs.Active,
    (SELECT COUNT(1) FROM UserGroupMemberships WHERE UserGroupMemberships.GroupOUID = GroupOUs.GroupOUID) AS MemberCount
FROM GroupOUs
    LEFT JOIN Domains ON Domains.DomainID = GroupOUs.DomainID;
GO

-- Users with domain, department and primary group (Users.PrimaryGroupID until 900041).
CREATE VIEW [dbo].[UserInformationView]
AS
SELECT
    Users.UserID,
    Users.UserName,
    Users.FullName,
    Users.Email,
    Users.DomainID,
    Domains.DomainName,
    Domains.[Type] AS DomainType,
    Users.Active,
    Users.AdminLevel,
    Users.DepartmentID,
    Departments.DepartmentName,
    Users.OUID,
    Users.QuotaSourceID,
    Users.PrimaryGroupID,
    PrimaryGroup.GroupName AS PrimaryGroupName,
    PrimaryGroup.[Type] AS PrimaryGroupType
FROM Users
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Users.DepartmentID
    LEFT JOIN GroupOUs AS PrimaryGroup ON PrimaryGroup.GroupOUID = Users.PrimaryGroupID;
GO

-- Each user's primary group only.
CREATE VIEW [dbo].[GroupMembership_PrimaryOnly]
AS
SELECT
    Users.UserID,
    Users.PrimaryGroupID AS GroupOUID
FROM Users
WHERE Users.PrimaryGroupID IS NOT NULL;
GO

-- Every job with its names (900053 adds the job language).
CREATE VIEW [dbo].[HistoryReportView]
AS
SELECT
    Jobs.JobID,
    Jobs.TimeSubmittedUTC,
    Jobs.[State],
    Jobs.DocumentName,
    Jobs.SourceHost,
    Jobs.UserID,
    Users.UserName,
    Users.FullName,
    Domains.DomainName,
    Departments.DepartmentName,
    Jobs.PrinterID,
    Printers.PrinterName,
    Printers.ShareName,
    Services.NetBIOSName AS ServerName,
    PageSizes.Name AS PaperSizeName,
    Jobs.ColorPages,
    Jobs.MonoPages,
    Jobs.Duplex,
    Jobs.Copies,
    Jobs.TotalPages,
    Jobs.TotalCost,
    Jobs.BillingID,
    Jobs.Billable,
    Jobs.ByteSize,
    Jobs.Comments,
    Jobs.JobType
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID;
GO

-- Billing code of a job split into main project and sub project (JobRepository.GetJobs joins on ProjectID).
CREATE VIEW [dbo].[SuperReportView_ProjectJoin]
AS
SELECT
    Billings.BillingID AS ProjectID,
    ISNULL(Parent.Name, Billings.Name) AS MainProject,
    CASE WHEN Parent.BillingID IS NULL THEN NULL ELSE Billings.Name END AS SubProject
FROM Billings
    LEFT JOIN Billings AS Parent ON Parent.BillingID = Billings.ParentID;
GO

-- Current balance of each group/OU per balance.
CREATE VIEW [dbo].[CurrentGroupOUBalances]
AS
SELECT
    GroupOUBalances.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    GroupOUBalances.BalanceID,
    Balances.Name AS BalanceName,
    Balances.IsPaid,
    Balances.UsePages,
    GroupOUBalances.Currency,
    GroupOUBalances.Pages,
    GroupOUBalances.Unlimited
FROM GroupOUBalances
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = GroupOUBalances.GroupOUID
    INNER JOIN Balances ON Balances.BalanceID = GroupOUBalances.BalanceID;
GO

-------------------------------------------------------------------------------------------------
-- Procedures
-------------------------------------------------------------------------------------------------
-- Finds or creates the user (by name within the domain, then by GUID) with a row per balance.
-- Callers read the ID as the return value (migration 3, UserRepository.ImportUser) or from the
-- result set (ImportRepository.GetUserID); ImportUser also reads IsNew (OUTPUT and result set).
CREATE PROCEDURE [dbo].[InsertNewUser]
    @UserName nvarchar(255),
    @DomainID int,
    @GUID nvarchar(64) = NULL,
    @IsNew bit = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int;
    SET @IsNew = 0;

    SELECT TOP 1 @UserID = UserID FROM Users
    WHERE UserName = @UserName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
    ORDER BY UserID;

    IF @UserID IS NULL AND @GUID IS NOT NULL
        SELECT TOP 1 @UserID = UserID FROM Users WHERE [GUID] = @GUID ORDER BY UserID;

    IF @UserID IS NULL
    BEGIN
        INSERT INTO Users (UserName, DomainID, [GUID], Active) VALUES (@UserName, @DomainID, @GUID, 1);
        SET @UserID = SCOPE_IDENTITY();
        SET @IsNew = 1;

        INSERT INTO UserBalances (UserID, BalanceID)
        SELECT @UserID, BalanceID FROM Balances;
    END

    SELECT @UserID AS UserID, @IsNew AS IsNew;
    RETURN @UserID;
END
GO

-- Finds or creates the group/OU by name within the domain, with a row per balance.
-- Migration 3 reads the return value; 900040 replaces the procedure (IsOU instead of Type).
CREATE PROCEDURE [dbo].[InsertNewGroupOU]
    @GroupName nvarchar(255),
    @DomainID int,
    @Type int = 1,
    @Active int = 1
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @GroupOUID int;

    SELECT TOP 1 @GroupOUID = GroupOUID FROM GroupOUs
    WHERE GroupName = @GroupName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
    ORDER BY GroupOUID;

    IF @GroupOUID IS NULL
    BEGIN
        INSERT INTO GroupOUs (GroupName, DomainID, [Type], Active) VALUES (@GroupName, @DomainID, @Type, @Active);
        SET @GroupOUID = SCOPE_IDENTITY();

        INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
        SELECT @GroupOUID, BalanceID FROM Balances;
    END

    SELECT @GroupOUID AS GroupOUID;
    RETURN @GroupOUID;
END
GO

-- Creates a balance with a row for every user and group; returns the new BalanceID (migration 6).
CREATE PROCEDURE [dbo].[InsertNewBalance]
    @Name nvarchar(255),
    @UsePages bit,
    @IsPaid bit,
    @BalanceOutActionID int = NULL,
    @BalanceLowActionID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @BalanceID int;

    INSERT INTO Balances (Name, UsePages, IsPaid, BalanceOutActionID, BalanceLowActionID)
    VALUES (@Name, ISNULL(@UsePages, 0), ISNULL(@IsPaid, 0), @BalanceOutActionID, @BalanceLowActionID);
    SET @BalanceID = SCOPE_IDENTITY();

    INSERT INTO UserBalances (UserID, BalanceID)
    SELECT UserID, @BalanceID FROM Users;

    INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
    SELECT GroupOUID, @BalanceID FROM GroupOUs;

    RETURN @BalanceID;
END
GO

-- Finds or creates a printer by server, type and name; the ID is the result set and return value.
CREATE PROCEDURE [dbo].[InsertNewPrinter]
    @ServiceID int,
    @Type int,
    @Name nvarchar(255),
    @Active int = 1
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @PrinterID int;

    SELECT TOP 1 @PrinterID = PrinterID FROM Printers
    WHERE ISNULL(ServiceID, 0) = ISNULL(@ServiceID, 0) AND [Type] = @Type AND PrinterName = @Name
    ORDER BY PrinterID;

    IF @PrinterID IS NULL
    BEGIN
        INSERT INTO Printers (ServiceID, [Type], PrinterName, Active, IsDefault, AddedOn)
        VALUES (@ServiceID, @Type, @Name, @Active, 0, GETUTCDATE());
        SET @PrinterID = SCOPE_IDENTITY();
    END

    SELECT @PrinterID AS PrinterID;
    RETURN @PrinterID;
END
GO

-- Inserts the attribute (category 0 when none is given) or updates its data, as
-- PMPBaseRepository.SetConfiguration does.
CREATE PROCEDURE [dbo].[SetConfiguration]
    @Attribute nvarchar(100),
    @Category int = NULL,
    @Data nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    IF NOT EXISTS (SELECT NULL FROM Configuration WHERE Attribute = @Attribute AND (ISNULL(@Category, 0) = 0 OR Category = @Category))
        INSERT INTO Configuration (Category, Attribute, Data) VALUES (ISNULL(@Category, 0), @Attribute, @Data);
    ELSE
        UPDATE Configuration SET Data = @Data
        WHERE Attribute = @Attribute AND (ISNULL(@Category, 0) = 0 OR Category = @Category);
END
GO

-- Adds the amounts to a user's balance and records the transaction; one row with the result.
CREATE PROCEDURE [dbo].[IncrementUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @transactionUserID int = NULL,
    @jobID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@currencyAmount, 0), 5), Pages = Pages + ISNULL(@pagesAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], JobID, TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @jobID, @transactionUserID,
        ISNULL(@currencyAmount, 0), NewBalance, ISNULL(@pagesAmount, 0), NewPages, GETUTCDATE()
    FROM @change;

    SELECT CAST(SCOPE_IDENTITY() AS int) AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance, PreviousPages, NewPages
    FROM @change;
END
GO

-- Sets a user's balance to the amounts and records the change; one row with the result.
CREATE PROCEDURE [dbo].[SetUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @transactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(ISNULL(@currencyAmount, 0), 5), Pages = ISNULL(@pagesAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @transactionUserID,
        NewBalance - PreviousBalance, NewBalance, NewPages - PreviousPages, NewPages, GETUTCDATE()
    FROM @change;

    SELECT CAST(SCOPE_IDENTITY() AS int) AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance, PreviousPages, NewPages
    FROM @change;
END
GO

-- Adds the amounts to the balance of every member of the group/OU, one transaction per user.
CREATE PROCEDURE [dbo].[IncrementUserBalanceByGroupOU]
    @GroupOUID int,
    @BalanceID int,
    @TransactionType int,
    @CurrencyAmount float = 0,
    @PagesAmount int = 0,
    @TransactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (UserID int, NewBalance float, NewPages int);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@CurrencyAmount, 0), 5), Pages = Pages + ISNULL(@PagesAmount, 0)
    OUTPUT INSERTED.UserID, INSERTED.Currency, INSERTED.Pages INTO @change
    WHERE BalanceID = @BalanceID
      AND UserID IN (SELECT UserID FROM UserGroupMemberships WHERE GroupOUID = @GroupOUID);

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT UserID, @BalanceID, @TransactionType, @TransactionUserID,
        ISNULL(@CurrencyAmount, 0), NewBalance, ISNULL(@PagesAmount, 0), NewPages, GETUTCDATE()
    FROM @change;
END
GO

-- Sets the balance of every member of the group/OU to the amounts, one transaction per user.
CREATE PROCEDURE [dbo].[SetUserBalanceByGroupOU]
    @GroupOUID int,
    @BalanceID int,
    @TransactionType int,
    @CurrencyAmount float = 0,
    @PagesAmount int = 0,
    @TransactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (UserID int, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int);

    UPDATE UserBalances
    SET Currency = ROUND(ISNULL(@CurrencyAmount, 0), 5), Pages = ISNULL(@PagesAmount, 0)
    OUTPUT INSERTED.UserID, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @change
    WHERE BalanceID = @BalanceID
      AND UserID IN (SELECT UserID FROM UserGroupMemberships WHERE GroupOUID = @GroupOUID);

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT UserID, @BalanceID, @TransactionType, @TransactionUserID,
        NewBalance - PreviousBalance, NewBalance, NewPages - PreviousPages, NewPages, GETUTCDATE()
    FROM @change;
END
GO

-- Marks a job printed, notes it as the last job of its user, printer, server, group and billing
-- code, and charges it to the printer's balance (or the default balance) unless unlimited:
-- pages for a page balance, otherwise the cost.
CREATE PROCEDURE [dbo].[CommitJob]
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int, @PrinterID int, @BalanceID int, @Cost float, @Pages int, @UsePages bit;

    SELECT @UserID = Jobs.UserID, @PrinterID = Jobs.PrinterID, @Cost = Jobs.TotalCost, @Pages = Jobs.TotalPages,
           @BalanceID = ISNULL(Printers.BalanceID, (SELECT TOP 1 BalanceID FROM Balances WHERE IsDefault = 1))
    FROM Jobs
        LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    WHERE Jobs.JobID = @JobID;

    UPDATE Jobs SET [State] = 1 WHERE JobID = @JobID;

    UPDATE Users SET LastJobID = @JobID WHERE UserID = @UserID;
    UPDATE Printers SET LastJobID = @JobID WHERE PrinterID = @PrinterID;
    UPDATE Services SET LastJobID = @JobID WHERE ServiceID = (SELECT ServiceID FROM Printers WHERE PrinterID = @PrinterID);
    UPDATE GroupOUs SET LastJobID = @JobID
    WHERE GroupOUID IN (SELECT PrimaryGroupID FROM Jobs WHERE JobID = @JobID UNION SELECT OrganizationalUnitID FROM Jobs WHERE JobID = @JobID);
    UPDATE Billings SET LastJobID = @JobID WHERE BillingID = (SELECT BillingID FROM Jobs WHERE JobID = @JobID);

    SELECT @UsePages = UsePages FROM Balances WHERE BalanceID = @BalanceID;

    IF @UserID IS NOT NULL AND @BalanceID IS NOT NULL
       AND NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @UserID AND BalanceID = @BalanceID AND Unlimited = 1)
    BEGIN
        -- 1 = BalanceTransactionType.PrintJob
        IF @UsePages = 1
        BEGIN
            SET @Pages = -ISNULL(@Pages, 0);
            EXEC [dbo].[IncrementUserBalance] @userID = @UserID, @balanceID = @BalanceID, @transactionType = 1,
                @pagesAmount = @Pages, @jobID = @JobID;
        END
        ELSE
        BEGIN
            SET @Cost = -ISNULL(@Cost, 0);
            EXEC [dbo].[IncrementUserBalance] @userID = @UserID, @balanceID = @BalanceID, @transactionType = 1,
                @currencyAmount = @Cost, @jobID = @JobID;
        END
    END
END
GO
