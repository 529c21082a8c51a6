-- JobUpdate_Trigger (900060): a job written for a user that still needs its directory data initialized
-- (Users.InitializationRequired) is flagged the same way (Jobs.InitializationRequired), so the service completes
-- both. Removed again by 900060 Down (UserInformationView_900058.sql).
CREATE OR ALTER TRIGGER [dbo].[JobUpdate_Trigger] ON [dbo].[Jobs]
AFTER INSERT, UPDATE
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE Jobs SET InitializationRequired = 1
    FROM Jobs
        INNER JOIN inserted ON inserted.JobID = Jobs.JobID
        INNER JOIN Users ON Users.UserID = Jobs.UserID
    WHERE Users.InitializationRequired = 1 AND Jobs.InitializationRequired = 0;
END
GO
