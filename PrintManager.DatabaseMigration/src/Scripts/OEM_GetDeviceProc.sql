-- OEM_GetDevice (900060, OEM edition): the PrinterID of the printer with serial number @Serial, as the return value
-- (0 when there is none).
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetDevice]
    @Serial nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @PrinterID int;

    SELECT TOP 1 @PrinterID = PrinterID FROM Printers WHERE Serial = @Serial ORDER BY PrinterID;

    RETURN ISNULL(@PrinterID, 0);
END
GO
