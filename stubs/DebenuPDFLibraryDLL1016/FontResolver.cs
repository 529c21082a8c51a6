// Stand-in support file, not part of the real PDF component: the font source that PDFsharp needs for the
// stand-in PDFLibrary's text (cover sheets). PDFsharp finds no fonts by itself under mono, so every family
// and style is answered with one TrueType file found on the machine (on Debian: package fonts-dejavu-core).
using System;
using System.IO;
using PdfSharp.Fonts;

namespace DebenuPDFLibraryDLL1016
{
    internal class FontResolver : IFontResolver
    {
        internal const string FamilyName = "DejaVu Sans";
        private const string FaceName = "StandInFace";

        private static readonly string[] FontFiles =
        {
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "DejaVuSans.ttf"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
        };

        private byte[] font;

        /// <summary>
        /// Sets this resolver once per process, unless one is already set.
        /// </summary>
        internal static void Install()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(FaceName, bold, italic);
        }

        public byte[] GetFont(string faceName)
        {
            if (font == null)
            {
                foreach (var file in FontFiles)
                {
                    if (File.Exists(file))
                    {
                        font = File.ReadAllBytes(file);
                        break;
                    }
                }
                if (font == null)
                {
                    throw new FileNotFoundException("No TrueType font found for PDF text; looked for " + string.Join(", ", FontFiles));
                }
            }
            return font;
        }
    }
}
