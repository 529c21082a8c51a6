namespace PrintManager.Common
{
    /// <summary>
    /// WebPortal is pinned at 100; the others run 0 to 10 implicitly, so new members inserted before
    /// it shift those values.
    /// </summary>
    public enum ConfigCategories
    {
        None,
        UserRefesh,
        AdminNotify,
        Confirmation,
        CustomUserFields,
        CustomUserFieldNames,
        XMLImport,
        Privacy,
        Service,
        Agent,
        Server,
        WebPortal = 100
    }
}
