/*
 * Classifies files for printing by extension and carries per-document state for uploads and
 * password checks. GetDocumentType takes a path's extension and walks the static extension lists
 * in a fixed order, ignoring case, and returns the DocumentType of the first list that holds it,
 * or Unsupported. DocumentModel holds the fields every document shares. DocumentStatusModel adds
 * upload type, progress and error, and exposes them through lowercase read-only members for
 * IFileUploadResponse. VerifyDocumentPasswordModel adds the outcome of a password check.
 */
using System;
using System.Linq;
using System.IO;

namespace PrintManager.Api.Models
{
    public class DocumentModel
    {
        /// <summary>
        /// Entries include the leading dot because Path.GetExtension returns the extension with its
        /// dot, e.g. ".pdf".
        /// </summary>
        private static readonly string[] pdfExtensions = new string[1]
{
    ".pdf"
};
        private static readonly string[] imageExtensions = new string[9]
        {
    ".jpg",
    ".jpeg",
    ".gif",
    ".tif",
    ".tiff",
    ".bmp",
    ".png",
    ".wmf",
    ".emf"
        };
        private static readonly string[] documentExtensions = new string[5]
        {
    ".doc",
    ".docx",
    ".txt",
    ".rtf",
    ".wps"
        };
        private static readonly string[] txtExtensions = new string[1]
{
    ".txt"
};
        private static readonly string[] rtfExtensions = new string[2]
{
    ".rtf",
    ".wps"
};
        private static readonly string[] spreadsheetExtensions = new string[3]
        {
    ".xls",
    ".xlsx",
    ".csv"
        };
        private static readonly string[] presentationExtensions = new string[2]
{
    ".ppt",
    ".pptx"
};
        private static readonly string[] gdocExtensions = new string[3]
        {
    ".gdoc",
    ".gsheet",
    ".gslides"
        };

        public string Name { get; set; }
        public DateTime Expiration { get; set; }
        public long Size { get; set; }
        public DocumentType DocumentType { get; set; }
        public bool PasswordRequired { get; set; }
        public bool PasswordCached { get; set; }

        public static DocumentType GetDocumentType(string filePath)
        {
            var ext = Path.GetExtension(filePath);

            // The chain stops at the first list that contains the extension, so list order decides
            // any extension found in more than one list. For example "C:\scans\Page.PNG" gives
            // ".PNG", which matches imageExtensions ignoring case and yields Image. "readme" gives
            // an empty extension, matches nothing and yields Unsupported.
            return (
                pdfExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.PDF :
                imageExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Image :
                documentExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Document :
                txtExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Txt :
                rtfExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Rtf :
                spreadsheetExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Spreadsheet :
                presentationExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.Presentation :
                gdocExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase) ? DocumentType.GoogleDrive :
                DocumentType.Unsupported);
        }
    }

    /// <summary>
    /// The lowercase members only read the PascalCase properties, so setting Name, Size, Type,
    /// Progress or Error is what changes what the interface reports.
    /// </summary>
    public class DocumentStatusModel : DocumentModel, IFileUploadResponse
    {
        public string Type { get; set; }
        public double Progress { get; set; }
        public string Error { get; set; }

        public GoogleDriveUploadFileInfo GoogleDriveFile { get; set; }

        //File Upload Interface
        public string name { get { return this.Name; } }
        public long size { get { return this.Size; } }
        public string type { get { return this.Type; } }
        public double progress { get { return this.Progress; } }
        public string error { get { return this.Error; } }
    }

    public class VerifyDocumentPasswordModel : DocumentModel
    {
        public bool PasswordValid { get; set; }
    }

    public class GoogleDriveUploadFileInfo
    {
        public string FileID { get; set; }
        public string FileName { get; set; }
        public string FileTitle { get; set; }
    }

}
