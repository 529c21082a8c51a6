/*
 * Access masks and start-type values for the Windows service control manager. ScmAccessRights and
 * ServiceAccessRights are Flags enums whose members combine with bitwise OR, and each AllAccess is
 * built from the other members of its own enum. ServiceBootFlag is a plain enum of sequential
 * values, not bits.
 */
using System;

namespace PrintManager.Common
{
    /// <summary>
    /// Reference to http://msdn.microsoft.com/en-us/library/windows/desktop/ms685981(v=vs.85).aspx
    /// </summary>
    [Flags]
    public enum ScmAccessRights
    {
        Connect = 0x0001,
        CreateService = 0x0002,
        EnumerateService = 0x0004,
        Lock = 0x0008,
        QueryLockStatus = 0x0010,
        ModifyBootConfig = 0x0020,
        StandardRightsRequired = 0xF0000,
        /// <summary>
        /// Evaluates to 0xF003F: 0xF0000 ORed with the six low bits 0x01 through 0x20, which
        /// together make 0x3F.
        /// </summary>
        AllAccess = (StandardRightsRequired | Connect | CreateService |
            EnumerateService | Lock | QueryLockStatus | ModifyBootConfig)
    }

    /// <summary>
    /// Reference to http://msdn.microsoft.com/en-us/library/windows/desktop/ms685981(v=vs.85).aspx
    /// </summary>
    [Flags]
    public enum ServiceAccessRights
    {
        QueryConfig = 0x0001,
        ChangeConfig = 0x0002,
        QueryStatus = 0x0004,
        EnumerateDependants = 0x0008,
        Start = 0x0010,
        Stop = 0x0020,
        PauseContinue = 0x0040,
        Interrogate = 0x0080,
        UserDefinedControl = 0x0100,
        Delete = 0x00010000,
        StandardRightsRequired = 0xF0000,
        /// <summary>
        /// Evaluates to 0xF01FF: 0xF0000 ORed with the nine low bits 0x001 through 0x100, which
        /// make 0x1FF; Delete is not listed, but its bit 0x10000 already lies inside 0xF0000.
        /// </summary>
        AllAccess = (StandardRightsRequired | QueryConfig | ChangeConfig |
            QueryStatus | EnumerateDependants | Start | Stop | PauseContinue |
            Interrogate | UserDefinedControl)
    }

    /// <summary>
    /// Reference to http://msdn.microsoft.com/en-us/library/windows/desktop/ms682450(v=vs.85).aspx
    /// </summary>
    public enum ServiceBootFlag
    {
        /// <summary>
        /// Values run 0 to 4 in sequence, so compare them only for equality; for example, AutoStart
        /// | SystemStart gives 3, which is DemandStart.
        /// </summary>
        Start = 0x00000000,
        SystemStart = 0x00000001,
        AutoStart = 0x00000002,
        DemandStart = 0x00000003,
        Disabled = 0x00000004
    } 
}
