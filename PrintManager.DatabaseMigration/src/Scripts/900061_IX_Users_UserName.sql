-- IX_Users_UserName: users by name.
-- Guarded, because 900061 Down drops only IX_Printers_Serial_OEM and a later Up runs this script again.
IF NOT EXISTS (SELECT NULL FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[Users]') AND name = N'IX_Users_UserName')
    CREATE INDEX [IX_Users_UserName] ON [dbo].[Users] ([UserName]);
GO
