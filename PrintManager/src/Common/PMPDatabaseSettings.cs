namespace PrintManager.Common
{
    /// <summary>
    /// The first row of _DB_STATS, read once per process by PMPBaseRepository.
    /// </summary>
    public class PMPDatabaseSettings
    {
        public string Signature { get; set; }
        public string SignatureHash { get; set; }
        public long? Version { get; set; }
        public string License { get; set; }
        public bool? EvaluationMode { get; set; }
    }
}
