namespace PrintManager.Api.Models
{
    /// <summary>
    /// The names a print server is reached by: its NetBIOS name and, when the domain is known,
    /// its fully qualified name (null otherwise).
    /// </summary>
    public interface IDynamicServerNames
    {
        string ServerName { get; }
        string FullyQualifiedDomainServerName { get; }
    }
}
