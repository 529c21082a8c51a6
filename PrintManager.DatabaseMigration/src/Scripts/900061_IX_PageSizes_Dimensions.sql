-- IX_PageSizes_Dimensions: page sizes by width and height.
-- Guarded, because 900061 Down drops only IX_Printers_Serial_OEM and a later Up runs this script again.
IF NOT EXISTS (SELECT NULL FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[PageSizes]') AND name = N'IX_PageSizes_Dimensions')
    CREATE INDEX [IX_PageSizes_Dimensions] ON [dbo].[PageSizes] ([Width], [Height]);
GO
