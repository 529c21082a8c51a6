-- Helpers profile: RemoveProcedure @procName drops the named stored procedure when it exists
-- (MigrationExtensions.RemoveProcedure). Runs on every upgrade, so the script drops and recreates it.
IF OBJECT_ID(N'[dbo].[RemoveProcedure]', N'P') IS NOT NULL
    DROP PROCEDURE [dbo].[RemoveProcedure];
GO

CREATE PROCEDURE [dbo].[RemoveProcedure]
    @procName nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @id int = OBJECT_ID(@procName, N'P');
    DECLARE @sql nvarchar(600);

    -- The name is resolved to an object first; only its quoted schema and name reach the DROP.
    IF @id IS NOT NULL
    BEGIN
        SET @sql = N'DROP PROCEDURE ' + QUOTENAME(OBJECT_SCHEMA_NAME(@id)) + N'.' + QUOTENAME(OBJECT_NAME(@id));
        EXEC sp_executesql @sql;
    END
END
GO
