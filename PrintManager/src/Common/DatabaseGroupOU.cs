namespace PrintManager.Common
{
    /// <summary>
    /// A row of the GroupOUs table (a group or an OU) with the name of its domain.
    /// </summary>
    public class DatabaseGroupOU
    {
        public int GroupOUID { get; set; }
        public string GroupName { get; set; }
        public string DomainName { get; set; }
        public ActiveState Active { get; set; }
    }
}
