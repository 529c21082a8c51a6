-- OEM_GetPageSizeByDimensions (900060, OEM edition): the PageSizeID of the page size @Width x @Height (either
-- orientation; an active one first), else of the default page size, as the return value (0 when there is none).
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetPageSizeByDimensions]
    @Width float,
    @Height float
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @PageSizeID int;

    SELECT TOP 1 @PageSizeID = PageSizeID FROM PageSizes
    WHERE (Width = @Width AND Height = @Height) OR (Width = @Height AND Height = @Width)
    ORDER BY CASE WHEN Active = 1 THEN 0 ELSE 1 END, PageSizeID;

    IF @PageSizeID IS NULL
        SELECT TOP 1 @PageSizeID = PageSizeID FROM PageSizes WHERE IsDefault = 1 ORDER BY PageSizeID;

    RETURN ISNULL(@PageSizeID, 0);
END
GO
