-- PrinterInfoView after 900064: adds the printer's page counters (Printers.MonoPageCount, ColorPageCount).
CREATE OR ALTER VIEW [dbo].[PrinterInfoView]
AS
SELECT
    Printers.PrinterID,
    Printers.PrinterName,
    Printers.ShareName,
    Printers.ServiceID,
    Services.NetBIOSName AS ServerName,
    Services.OverrideType,
    Printers.[Type],
    Printers.Active,
    Printers.IsDefault,
    Printers.DeviceSignature,
    Printers.CostModel,
    ISNULL(Printers.CostMethod, 0) AS CostMethod,
    Printers.MonoCostPerUnit,
    Printers.ColorCostPerUnit,
    Printers.UseDefaultBalance,
    Printers.IgnoreEmptyJobs,
    Printers.MonoPageCount,
    Printers.ColorPageCount,
    Balances.BalanceID,
    Balances.Name AS BalanceName,
    Balances.UsePages,
    Balances.UseSeparateColorQuota,
    Balances.IsPaid,
    PrinterWebOptions.AllowWebPrint,
    PrinterWebOptions.HoldAllJobs,
    PrinterWebOptions.HoldJobMessage
FROM Printers
    LEFT JOIN Services ON Services.ServiceID = Printers.ServiceID
    OUTER APPLY (SELECT TOP 1 BalanceID FROM Balances WHERE IsDefault = 1 ORDER BY BalanceID) AS DefaultBalance
    LEFT JOIN Balances ON Balances.BalanceID =
        CASE WHEN Printers.UseDefaultBalance = 1 THEN DefaultBalance.BalanceID ELSE Printers.BalanceID END
    LEFT JOIN PrinterWebOptions ON PrinterWebOptions.PrinterWebOptionID =
        (SELECT TOP 1 PrinterWebOptionID FROM PrinterWebOptions
         WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID IS NULL
         ORDER BY ISNULL(PrinterOverrideID, 0) DESC);
GO
