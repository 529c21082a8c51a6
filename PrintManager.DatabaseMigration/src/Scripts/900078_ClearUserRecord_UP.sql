-- ClearUserRecord (900078, user privacy): removes what tells who printed a job from its record: the user, the
-- document name and the host it came from. The job keeps its pages and costs; its balance transactions are kept.
CREATE OR ALTER PROCEDURE [dbo].[ClearUserRecord]
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE Jobs SET UserID = NULL, DocumentName = NULL, SourceHost = NULL WHERE JobID = @JobID;
END
GO
