-- DesignJetReportView_UserGroups: the rows of DesignJetReportView once per group or OU the job's user belongs to.
CREATE OR ALTER VIEW [dbo].[DesignJetReportView_UserGroups]
AS
SELECT
    Jobs.JobID,
    Jobs.TimeSubmittedUTC,
    Jobs.[State],
    Jobs.DocumentName,
    Jobs.UserID,
    Users.UserName,
    Users.FullName,
    Domains.DomainName,
    Jobs.PrinterID,
    Printers.PrinterName,
    Services.NetBIOSName AS ServerName,
    Jobs.PageSizeID,
    PageSizes.Name AS PageSizeName,
    PageSizes.Width,
    PageSizes.Height,
    Jobs.ColorPages,
    Jobs.MonoPages,
    Jobs.Copies,
    Jobs.TotalPages,
    PageSizes.Width * PageSizes.Height * Jobs.TotalPages AS Area,
    Jobs.TotalCost,
    Jobs.MediaID,
    Media.MediaName,
    Jobs.InkCost,
    Jobs.PaperCost,
    UserGroupMemberships.GroupOUID,
    GroupOUs.GroupName AS UserGroupName
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID
    LEFT JOIN Media ON Media.MediaID = Jobs.MediaID
    INNER JOIN UserGroupMemberships ON UserGroupMemberships.UserID = Jobs.UserID
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = UserGroupMemberships.GroupOUID
WHERE Jobs.[State] = 1 AND Jobs.JobType = 20;
GO
