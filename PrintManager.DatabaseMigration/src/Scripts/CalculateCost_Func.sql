-- Helpers profile: scalar function CalculateCost, the cost of a job from its page counts, copies and
-- per-page costs: (mono pages * mono cost + colour pages * colour cost) * copies, NULLs counted as 0.
-- Runs on every upgrade (before migration 1 on a new database), so it uses no table and is recreated.
IF OBJECT_ID(N'[dbo].[CalculateCost]', N'FN') IS NOT NULL
    DROP FUNCTION [dbo].[CalculateCost];
GO

CREATE FUNCTION [dbo].[CalculateCost]
(
    @MonoPages int,
    @ColorPages int,
    @Copies int,
    @MonoCostPerPage float,
    @ColorCostPerPage float
)
RETURNS float
AS
BEGIN
    RETURN (ISNULL(@MonoPages, 0) * ISNULL(@MonoCostPerPage, 0)
          + ISNULL(@ColorPages, 0) * ISNULL(@ColorCostPerPage, 0))
          * ISNULL(@Copies, 1);
END
GO
