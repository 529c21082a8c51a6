-- Widens the printer name fields that hold Windows queue, share, driver and serial strings. A column already
-- as wide or wider is left alone (COL_LENGTH gives bytes: nvarchar(n) = 2n). Printers.DeviceSignature is
-- widened by the migration itself after this script.
IF COL_LENGTH('dbo.Printers', 'PrinterName') < 1024
    ALTER TABLE [dbo].[Printers] ALTER COLUMN [PrinterName] nvarchar(512) NULL;
GO
IF COL_LENGTH('dbo.Printers', 'ShareName') < 1024
    ALTER TABLE [dbo].[Printers] ALTER COLUMN [ShareName] nvarchar(512) NULL;
GO
IF COL_LENGTH('dbo.Printers', 'Location') < 1024
    ALTER TABLE [dbo].[Printers] ALTER COLUMN [Location] nvarchar(512) NULL;
GO
IF COL_LENGTH('dbo.Printers', 'DriverType') < 1024
    ALTER TABLE [dbo].[Printers] ALTER COLUMN [DriverType] nvarchar(512) NULL;
GO
IF COL_LENGTH('dbo.Printers', 'Serial') < 510
    ALTER TABLE [dbo].[Printers] ALTER COLUMN [Serial] nvarchar(255) NULL;
GO
-- The view lists printer columns; refresh its stored column types.
IF OBJECT_ID(N'dbo.PrinterInfoView', N'V') IS NOT NULL
    EXEC sp_refreshview N'dbo.PrinterInfoView';
GO
