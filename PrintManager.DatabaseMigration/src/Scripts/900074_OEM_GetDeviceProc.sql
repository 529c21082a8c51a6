-- OEM_GetDevice after 900074 (OEM edition): a removed printer (Active 0) is no longer returned, and an active
-- printer (Active 1) comes before the others with the same serial number. The PrinterID is the return value
-- (0 when there is none).
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetDevice]
    @Serial nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @PrinterID int;

    SELECT TOP 1 @PrinterID = PrinterID FROM Printers
    WHERE Serial = @Serial AND Active <> 0
    ORDER BY CASE WHEN Active = 1 THEN 0 ELSE 1 END, PrinterID;

    RETURN ISNULL(@PrinterID, 0);
END
GO
