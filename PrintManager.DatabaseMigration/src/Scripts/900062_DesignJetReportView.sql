-- DesignJetReportView after 900062: adds the job's media (Jobs.MediaID, Media.MediaName) and its ink and paper
-- costs (Jobs.InkCost, Jobs.PaperCost).
CREATE OR ALTER VIEW [dbo].[DesignJetReportView]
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
    Jobs.PaperCost
FROM Jobs
    LEFT JOIN Users ON Users.UserID = Jobs.UserID
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Jobs.DepartmentID
    LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    LEFT JOIN PageSizes ON PageSizes.PageSizeID = Jobs.PageSizeID
    LEFT JOIN Media ON Media.MediaID = Jobs.MediaID
WHERE Jobs.[State] = 1 AND Jobs.JobType = 20;
GO
