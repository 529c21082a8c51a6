-- OEM_JobInkUsage after 900076 (OEM edition): also takes the job's media (@MediaID, Jobs.MediaID from 900062).
-- Stores the ink a device reports for job @JobID (one JobInkUsage row per job, inserted or replaced).
CREATE OR ALTER PROCEDURE [dbo].[OEM_JobInkUsage]
    @JobID int,
    @C int = NULL,
    @M int = NULL,
    @Y int = NULL,
    @G int = NULL,
    @pk int = NULL,
    @mk int = NULL,
    @LM int = NULL,
    @LC int = NULL,
    @LG int = NULL,
    @DG int = NULL,
    @R int = NULL,
    @GN int = NULL,
    @B int = NULL,
    @K int = NULL,
    @TotalInk int = NULL,
    @MediaID int = NULL
AS
BEGIN
    SET NOCOUNT ON;

    IF NOT EXISTS (SELECT NULL FROM JobInkUsage WHERE JobID = @JobID)
        INSERT INTO JobInkUsage ([JobID], [C], [M], [Y], [G], [pk], [mk], [LM], [LC], [LG], [DG], [R], [GN], [B], [K], [TotalInk])
        VALUES (@JobID, @C, @M, @Y, @G, @pk, @mk, @LM, @LC, @LG, @DG, @R, @GN, @B, @K, @TotalInk);
    ELSE
        UPDATE JobInkUsage
        SET [C] = @C,
            [M] = @M,
            [Y] = @Y,
            [G] = @G,
            [pk] = @pk,
            [mk] = @mk,
            [LM] = @LM,
            [LC] = @LC,
            [LG] = @LG,
            [DG] = @DG,
            [R] = @R,
            [GN] = @GN,
            [B] = @B,
            [K] = @K,
            [TotalInk] = @TotalInk
        WHERE JobID = @JobID;

    -- The job's media (900076); NULL leaves it unchanged.
    IF @MediaID IS NOT NULL
        UPDATE Jobs SET MediaID = @MediaID WHERE JobID = @JobID;
END
GO
