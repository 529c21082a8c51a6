namespace PrintManager.Api.Models
{
    /// <summary>
    /// The kind of file a document is, from its extension (DocumentModel.GetDocumentType).
    /// </summary>
    public enum DocumentType
    {
        PDF,
        Image,
        Document,
        Txt,
        Rtf,
        Spreadsheet,
        Presentation,
        GoogleDrive,
        Unsupported
    }
}
