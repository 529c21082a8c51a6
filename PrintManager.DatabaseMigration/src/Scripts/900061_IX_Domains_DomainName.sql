-- IX_Domains_DomainName: domains by name.
-- Guarded, because 900061 Down drops only IX_Printers_Serial_OEM and a later Up runs this script again.
IF NOT EXISTS (SELECT NULL FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[Domains]') AND name = N'IX_Domains_DomainName')
    CREATE INDEX [IX_Domains_DomainName] ON [dbo].[Domains] ([DomainName]);
GO
