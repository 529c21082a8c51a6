-- OEM_InsertJob as it stood before 900074 (the form of 900071_OEM_InsertJob_UP.sql).
CREATE OR ALTER PROCEDURE [dbo].[OEM_InsertJob]
    @JobGUID uniqueidentifier,
    @UserName nvarchar(255),
    @DomainName nvarchar(255),
    @Serial nvarchar(255),
    @JobType int,
    @State int,
    @DocumentName nvarchar(1024),
    @SourceHost nvarchar(255),
    @TimeSubmittedUTC datetime,
    @Width float,
    @Height float,
    @MonoPages int,
    @ColorPages int,
    @Copies int,
    @Duplex bit,
    @TotalCost float
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @JobID int, @DomainID int, @UserID int, @PrinterID int, @PageSizeID int;

    SELECT @JobID = JobID FROM Jobs WHERE JobGUID = @JobGUID;
    IF @JobID IS NOT NULL
        RETURN @JobID;

    EXEC @DomainID = [dbo].[OEM_GetDomain] @DomainName;
    EXEC @UserID = [dbo].[OEM_GetUser] @UserName, @DomainID;
    EXEC @PrinterID = [dbo].[OEM_GetDevice] @Serial;
    EXEC @PageSizeID = [dbo].[OEM_GetPageSizeByDimensions] @Width, @Height;

    INSERT INTO Jobs (JobGUID, UserID, PrinterID, PageSizeID, JobType, [State], DocumentName, SourceHost,
        TimeSubmittedUTC, MonoPages, ColorPages, Pages, Copies, TotalPages, Duplex, ContainsColor, TotalCost)
    VALUES (@JobGUID, NULLIF(@UserID, 0), NULLIF(@PrinterID, 0), NULLIF(@PageSizeID, 0), ISNULL(@JobType, 0), @State,
        @DocumentName, @SourceHost, ISNULL(@TimeSubmittedUTC, GETUTCDATE()),
        ISNULL(@MonoPages, 0), ISNULL(@ColorPages, 0), ISNULL(@MonoPages, 0) + ISNULL(@ColorPages, 0), ISNULL(@Copies, 1),
        (ISNULL(@MonoPages, 0) + ISNULL(@ColorPages, 0)) * ISNULL(@Copies, 1), ISNULL(@Duplex, 0),
        CASE WHEN ISNULL(@ColorPages, 0) > 0 THEN 1 ELSE 0 END, ISNULL(@TotalCost, 0));
    SET @JobID = SCOPE_IDENTITY();

    -- A printed job is committed: counted and charged to the user's balance (900071).
    IF @State = 1
        EXEC [dbo].[CommitJob] @JobID;

    RETURN @JobID;
END
GO
