-- OEM_GetCostProfileID (900074, OEM edition): the cost profile of printer @PrinterID, as the return value: its own
-- CostProfileID, else the profile assigned to its model (PrinterCostProfileAssignments.ModelString = its
-- DriverType), else the default cost profile (the default printer of Type 2, CostProfile); 0 when there is none.
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetCostProfileID]
    @PrinterID int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @CostProfileID int;

    SELECT @CostProfileID = CostProfileID FROM Printers WHERE PrinterID = @PrinterID;

    IF @CostProfileID IS NULL
        SELECT TOP 1 @CostProfileID = PrinterCostProfileAssignments.CostProfileID
        FROM PrinterCostProfileAssignments
            INNER JOIN Printers ON Printers.DriverType = PrinterCostProfileAssignments.ModelString
        WHERE Printers.PrinterID = @PrinterID
        ORDER BY PrinterCostProfileAssignments.PrinterCostProfileAssignmentID;

    IF @CostProfileID IS NULL
        SELECT TOP 1 @CostProfileID = PrinterID FROM Printers WHERE [Type] = 2 AND IsDefault = 1 ORDER BY PrinterID;

    RETURN ISNULL(@CostProfileID, 0);
END
GO
