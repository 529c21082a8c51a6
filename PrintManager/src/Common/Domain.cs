namespace PrintManager.Common
{
    /// <summary>
    /// A row of the Domains table. The built-in (local) domain has Type BuiltIn, stored as 0.
    /// </summary>
    public class Domain
    {
        public enum Types
        {
            BuiltIn = 0,
            ActiveDirectory = 1,
            LDAP = 2
        }

        public int DomainID { get; set; }
        public string DomainName { get; set; }
        public Types Type { get; set; }
    }
}
