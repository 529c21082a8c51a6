using System;

namespace PrintManager.Common
{
    /// <summary>
    /// A row of the WebSessions table: a web session token and whom it belongs to.
    /// </summary>
    public class DatabaseWebSession
    {
        public string SessionID { get; set; }
        public string SourceIP { get; set; }
        public DateTime Expiration { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public int Type { get; set; }
    }
}
