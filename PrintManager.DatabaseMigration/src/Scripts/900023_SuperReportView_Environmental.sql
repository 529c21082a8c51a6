-- SuperReportView_Environmental: printed jobs with the sheets used and the sheets saved by duplex
-- (a 5-page duplex job uses 3 sheets and saves 2).
CREATE OR ALTER VIEW [dbo].[SuperReportView_Environmental]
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
    Users.DomainID,
    Domains.DomainName,
    Jobs.PrimaryGroupID,
    Jobs.OrganizationalUnitID,
    Jobs.DepartmentID,
    Departments.DepartmentName,
    Jobs.PrinterID,
    Printers.PrinterName,
    Printers.ServiceID,
    Services.NetBIOSName AS ServerName,
    Jobs.PageSizeID,
    PageSizes.Name AS PageSizeName,
    Jobs.BillingID,
    Jobs.Billable,
    Jobs.ColorPages,
    Jobs.MonoPages,
    Jobs.Pages,
    Jobs.Copies,
    Jobs.TotalPages,
    Jobs.Duplex,
    Jobs.TotalCost,
    Jobs.CostMethod,
    Jobs.JobType,
    Jobs.Economode,
    CASE WHEN Jobs.Duplex = 1 THEN CAST(CEILING(Jobs.TotalPages / 2.0) AS int) ELSE Jobs.TotalPages END AS Sheets,
    CASE WHEN Jobs.Duplex = 1 THEN Jobs.TotalPages - CAST(CEILING(Jobs.TotalPages / 2.0) AS int) ELSE 0 END AS SheetsSavedByDuplex
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID
WHERE Jobs.[State] = 1;
GO
