-- OEM_JobInkUsage (900075, OEM edition): stores the ink a device reports for job @JobID (one JobInkUsage row
-- per job, inserted or replaced).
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
    @TotalInk int = NULL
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
END
GO
