-- IX_Printers_Serial_OEM (OEM edition): printers by serial number (OEM_GetDevice).
-- Guarded, because 900061 Down drops only IX_Printers_Serial_OEM and a later Up runs this script again.
IF NOT EXISTS (SELECT NULL FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[Printers]') AND name = N'IX_Printers_Serial_OEM')
    CREATE INDEX [IX_Printers_Serial_OEM] ON [dbo].[Printers] ([Serial]);
GO
