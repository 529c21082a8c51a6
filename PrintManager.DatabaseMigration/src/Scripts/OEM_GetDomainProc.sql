-- OEM_GetDomain (900060, OEM edition): the DomainID of the domain named @DomainName, else of the built-in domain
-- (Type 0), as the return value (0 when there is none).
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetDomain]
    @DomainName nvarchar(255)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @DomainID int;

    SELECT TOP 1 @DomainID = DomainID FROM Domains WHERE DomainName = @DomainName ORDER BY DomainID;

    IF @DomainID IS NULL
        SELECT TOP 1 @DomainID = DomainID FROM Domains WHERE [Type] = 0 ORDER BY DomainID;

    RETURN ISNULL(@DomainID, 0);
END
GO
