-- HistoryReportView with the job's printer language (Jobs.JobLanguage, 900053) and its description.
CREATE OR ALTER VIEW [dbo].[HistoryReportView]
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
    Jobs.JobType,
    Jobs.JobLanguage,
    JobLanguageType.[Description] AS JobLanguageName
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID
    LEFT JOIN JobLanguageType ON JobLanguageType.JobLanguageTypeID = Jobs.JobLanguage;
GO
