namespace PrintManager.Api.Models
{
    /// <summary>
    /// The state of an uploaded file as the upload client reads it.
    /// </summary>
    public interface IFileUploadResponse
    {
        string name { get; }
        long size { get; }
        string type { get; }
        double progress { get; }
        string error { get; }
    }
}
