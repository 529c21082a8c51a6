-- SuperReportView_UserGroups: printed jobs once per group or OU the job's user belongs to.
CREATE OR ALTER VIEW [dbo].[SuperReportView_UserGroups]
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
    UserGroupMemberships.GroupOUID,
    GroupOUs.GroupName AS UserGroupName
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID
    INNER JOIN UserGroupMemberships ON UserGroupMemberships.UserID = Jobs.UserID
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = UserGroupMemberships.GroupOUID
WHERE Jobs.[State] = 1;
GO
