-- PrinterInfoView after 900001: Devices is gone; the signature is Printers.DeviceSignature and
-- Services carries OverrideType instead of DeviceCount.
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
    LEFT JOIN Balances ON Balances.BalanceID = Printers.BalanceID
    LEFT JOIN PrinterWebOptions ON PrinterWebOptions.PrinterWebOptionID =
        (SELECT TOP 1 PrinterWebOptionID FROM PrinterWebOptions
         WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID IS NULL
         ORDER BY ISNULL(PrinterOverrideID, 0) DESC);
GO
