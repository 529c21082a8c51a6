-- InsertNewGroupOU as it stood before 900040 (0001 form): the group's kind is GroupOUs.Type.
-- Finds or creates the group/OU by name within the domain, with a row per balance.
CREATE OR ALTER PROCEDURE [dbo].[InsertNewGroupOU]
    @GroupName nvarchar(255),
    @DomainID int,
    @Type int = 1,
    @Active int = 1
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @GroupOUID int;

    SELECT TOP 1 @GroupOUID = GroupOUID FROM GroupOUs
    WHERE GroupName = @GroupName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
    ORDER BY GroupOUID;

    IF @GroupOUID IS NULL
    BEGIN
        INSERT INTO GroupOUs (GroupName, DomainID, [Type], Active) VALUES (@GroupName, @DomainID, @Type, @Active);
        SET @GroupOUID = SCOPE_IDENTITY();

        INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
        SELECT @GroupOUID, BalanceID FROM Balances;
    END

    SELECT @GroupOUID AS GroupOUID;
    RETURN @GroupOUID;
END
GO
