/*
 * Declares shared enumerations for user restriction, tracking mode, privacy, service kind, error
 * severity and web session tokens, plus a bit-flag permission set. The UserRoles string constants
 * spell the same names as the permission flags.
 */
using System;

namespace PrintManager.Common
{
    public enum UserRestrictionType
    {
        None,
        AccessList
    }


    public enum TrackingMode
    {
        WindowsCount,
        StandardCount,
        DeepColor,
        AllColor,
        AllMono
    }

    public enum UserPrivacyOption
    {
        Show,
        Hide,
        NoStore
    }


    public enum ServiceType
    {
        // the service type defaults to this
        Unknown,

        Server,

        Workstation,

        PrimaryInstall
    }

    public enum ServiceError
    {
        Ignore,
        Normal,
        Severe,
        Critical
    }

    /// <summary>
    /// Each named permission is a distinct power of two, so permissions combine with bitwise OR;
    /// for example RunReports | ReleaseJobs gives 0x8 | 0x10 = 0x18.
    /// </summary>
    [Flags]
    public enum UserPermissions
    {
        None = 0,
        EditSettings = 0x1,
        EditBalances = 0x2,
        SetUnlimited = 0x4,
        RunReports = 0x8,
        ReleaseJobs = 0x10,
        UpdateJobs = 0x20,
        UpdateBilling = 0x40,
        /// <summary>
        /// Int32.MaxValue sets bits 0 through 30, so All contains every flag defined above, and
        /// All.HasFlag of any of them is true.
        /// </summary>
        All = Int32.MaxValue
    }

    /// <summary>
    /// Each constant matches the name of a single UserPermissions member, so calling ToString() on
    /// one flag yields its role string.
    /// </summary>
    public static class UserRoles
    {
        public const string EditSettings = "EditSettings";
        public const string EditBalances = "EditBalances";
        public const string SetUnlimited = "SetUnlimited";
        public const string RunReports = "RunReports";
        public const string ReleaseJobs = "ReleaseJobs";
        public const string UpdateJobs = "UpdateJobs";
        public const string UpdateBilling = "UpdateBilling";
    }

    public enum WebSessionTokenType
    {
        IOS,
        PMPAdmin,
        ExternalWeb
    }
}
