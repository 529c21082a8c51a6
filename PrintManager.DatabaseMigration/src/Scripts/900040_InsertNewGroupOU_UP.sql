-- InsertNewGroupOU after 900040: the group's kind is the GroupOUs.IsOU flag.
-- Called as: Exec [InsertNewGroupOU] @GroupName,@DomainID,@IsOU,@Active  (ID read from the result set; it is
-- also the return value). Finds the group or OU by name and kind within the domain and sets its Active state,
-- or creates it with a row per balance.
CREATE OR ALTER PROCEDURE [dbo].[InsertNewGroupOU]
    @GroupName nvarchar(255),
    @DomainID int,
    @IsOU bit = 0,
    @Active int = 1
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @GroupOUID int;

    SELECT TOP 1 @GroupOUID = GroupOUID FROM GroupOUs
    WHERE GroupName = @GroupName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0) AND IsOU = ISNULL(@IsOU, 0)
    ORDER BY GroupOUID;

    IF @GroupOUID IS NULL
    BEGIN
        INSERT INTO GroupOUs (GroupName, DomainID, IsOU, Active) VALUES (@GroupName, @DomainID, ISNULL(@IsOU, 0), @Active);
        SET @GroupOUID = SCOPE_IDENTITY();

        INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
        SELECT @GroupOUID, BalanceID FROM Balances;
    END
    ELSE
        UPDATE GroupOUs SET Active = @Active WHERE GroupOUID = @GroupOUID;

    SELECT @GroupOUID AS GroupOUID;
    RETURN @GroupOUID;
END
GO
