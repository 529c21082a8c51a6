-- DeleteRule: rules are no longer deleted but set to Active = 0 (ActiveState.Removed), keeping their history.
CREATE OR ALTER PROCEDURE [dbo].[DeleteRule]
    @RuleID int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE Rules SET Active = 0 WHERE RuleID = @RuleID;
END
GO
