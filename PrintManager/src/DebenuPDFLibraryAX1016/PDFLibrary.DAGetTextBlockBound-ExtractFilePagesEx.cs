/*
 * Exposes page, drawing, encryption, text-block and extraction operations as typed methods, each
 * of which forwards one call by name to a late-bound COM object. Every method packs its
 * parameters, in declared order, into an object array, calls InvokeMember on the shared comType
 * field with the shared comObject field as target, and casts or converts the returned object to
 * the declared type. No method here keeps state of its own or checks its inputs. Handles, IDs,
 * indexes and option codes pass straight through, so any link between an int one call returns and
 * an int another call takes is kept by the COM object, not by this code. Binding is by string at
 * run time, so a misspelled member name or a mismatched return type shows up only as an exception
 * when the method runs.
 */
namespace DebenuPDFLibraryAX1016
{
    using System;

    public partial class PDFLibrary
    {
        /// <summary>
        /// Unboxes the COM result straight to double, so the call works only when the object comes
        /// back as a boxed double; a boxed float or int throws InvalidCastException even though its
        /// value would fit. Example: DAGetTextBlockBound(5, 2, 0) sends the boxed ints {5, 2, 0} as
        /// positional arguments and returns whatever double the COM member yields for them.
        /// </summary>
        public double DAGetTextBlockBound(int TextBlockListID, int Index, int BoundIndex)
        {
            // The three ints go in the order list ID, block index, bound index. Because all three
            // share a type, swapping two of them at a call site still compiles and is forwarded as
            // written.
            return (double) this.comType.InvokeMember("DAGetTextBlockBound", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index, BoundIndex });
        }

        /// <summary>
        /// Same shape as DAGetTextBlockBound, but the third int names a character position. Nothing
        /// here checks CharIndex against any length, so the valid range is decided by the COM
        /// member.
        /// </summary>
        public double DAGetTextBlockCharWidth(int TextBlockListID, int Index, int CharIndex)
        {
            return (double) this.comType.InvokeMember("DAGetTextBlockCharWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index, CharIndex });
        }

        /// <summary>
        /// Forwards whatever ColorComponent index it is given. Matching that index to the value
        /// DAGetTextBlockColorType returns is left to the caller, because this method does not
        /// consult it.
        /// </summary>
        public double DAGetTextBlockColor(int TextBlockListID, int Index, int ColorComponent)
        {
            return (double) this.comType.InvokeMember("DAGetTextBlockColor", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index, ColorComponent });
        }

        public int DAGetTextBlockColorType(int TextBlockListID, int Index)
        {
            return (int) this.comType.InvokeMember("DAGetTextBlockColorType", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index });
        }

        /// <summary>
        /// Nothing ties this count to the Index arguments of the other DAGetTextBlock methods; they
        /// forward any int, so any bound on Index comes from the COM member.
        /// </summary>
        public int DAGetTextBlockCount(int TextBlockListID)
        {
            return (int) this.comType.InvokeMember("DAGetTextBlockCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID });
        }

        public string DAGetTextBlockFontName(int TextBlockListID, int Index)
        {
            // Uses Convert.ToString rather than a cast. A null result therefore becomes an empty
            // string instead of a null reference, and a non-string result is turned into text
            // rather than throwing.
            return Convert.ToString(this.comType.InvokeMember("DAGetTextBlockFontName", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index }));
        }

        public double DAGetTextBlockFontSize(int TextBlockListID, int Index)
        {
            return (double) this.comType.InvokeMember("DAGetTextBlockFontSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index });
        }

        /// <summary>
        /// As with DAGetTextBlockFontName, a null from the COM side comes back as an empty string,
        /// so through this method a caller can't tell a null result from empty text.
        /// </summary>
        public string DAGetTextBlockText(int TextBlockListID, int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("DAGetTextBlockText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID, Index }));
        }

        /// <summary>
        /// Returns int, not bool. The raw COM value passes through unchanged, so the meaning of
        /// zero versus nonzero is set by the COM member.
        /// </summary>
        public int DAHasPageBox(int FileHandle, int PageRef, int BoxIndex)
        {
            return (int) this.comType.InvokeMember("DAHasPageBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, BoxIndex });
        }

        public int DAHidePage(int FileHandle, int PageRef)
        {
            return (int) this.comType.InvokeMember("DAHidePage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef });
        }

        /// <summary>
        /// Forwards four ints in the order file handle, page, target page, options. PageRef and
        /// TargetPageRef are both int, so a call that swaps them compiles and is sent on swapped.
        /// </summary>
        public int DAMovePage(int FileHandle, int PageRef, int TargetPageRef, int Options)
        {
            return (int) this.comType.InvokeMember("DAMovePage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, TargetPageRef, Options });
        }

        public int DANewPage(int FileHandle)
        {
            return (int) this.comType.InvokeMember("DANewPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle });
        }

        /// <summary>
        /// PageCount is forwarded without any check, so zero or a negative count reaches the COM
        /// member as is.
        /// </summary>
        public int DANewPages(int FileHandle, int PageCount)
        {
            return (int) this.comType.InvokeMember("DANewPages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageCount });
        }

        /// <summary>
        /// Returns the COM result as an int. This class keeps no record of returned values, so
        /// tracking which ints are valid FileHandle arguments for the other DA methods is left to
        /// the caller and the COM object.
        /// </summary>
        public int DAOpenFile(string InputFileName, string Password)
        {
            return (int) this.comType.InvokeMember("DAOpenFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password });
        }

        /// <summary>
        /// Differs from DAOpenFile only in the member name sent to InvokeMember; argument packing
        /// and the int unboxing are identical.
        /// </summary>
        public int DAOpenFileReadOnly(string InputFileName, string Password)
        {
            return (int) this.comType.InvokeMember("DAOpenFileReadOnly", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password });
        }

        /// <summary>
        /// The rotation comes back as the COM member's int, with no normalisation to a range
        /// applied here.
        /// </summary>
        public int DAPageRotation(int FileHandle, int PageRef)
        {
            return (int) this.comType.InvokeMember("DAPageRotation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef });
        }

        public int DAReleaseImageList(int FileHandle, int ImageListID)
        {
            return (int) this.comType.InvokeMember("DAReleaseImageList", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, ImageListID });
        }

        /// <summary>
        /// Takes only the list ID, with no file handle, unlike DAReleaseImageList; the ID is sent
        /// as a one-element argument array.
        /// </summary>
        public int DAReleaseTextBlocks(int TextBlockListID)
        {
            return (int) this.comType.InvokeMember("DAReleaseTextBlocks", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TextBlockListID });
        }

        public int DARemoveUsageRights(int FileHandle)
        {
            return (int) this.comType.InvokeMember("DARemoveUsageRights", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle });
        }

        public int DARenderPageToDC(int FileHandle, int PageRef, double DPI, IntPtr DC)
        {
            // The IntPtr DC is boxed into the argument array with the other values. This method
            // does not create, check or release the device context, so the caller owns it.
            return (int) this.comType.InvokeMember("DARenderPageToDC", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, DPI, DC });
        }

        public int DARenderPageToFile(int FileHandle, int PageRef, int Options, double DPI, string FileName)
        {
            // Options sits before DPI here, and FileName comes last; DARenderPageToDC has no
            // Options and ends with the DC instead.
            return (int) this.comType.InvokeMember("DARenderPageToFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, Options, DPI, FileName });
        }

        public byte[] DARenderPageToVariant(int FileHandle, int PageRef, int Options, double DPI)
        {
            // The result is cast, not converted, to byte[]. A null result yields null rather than
            // an empty array, so a caller reading Length must handle null, and a result of any
            // other type throws InvalidCastException.
            return (byte[]) this.comType.InvokeMember("DARenderPageToVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, Options, DPI });
        }

        /// <summary>
        /// Angle is an int here, unlike the double Angle of the DrawRotated methods, so only
        /// whole-number angles can reach the COM member through this method.
        /// </summary>
        public int DARotatePage(int FileHandle, int PageRef, int Angle, int Options)
        {
            return (int) this.comType.InvokeMember("DARotatePage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, Angle, Options });
        }

        public int DASaveAsFile(int FileHandle, string OutputFileName)
        {
            return (int) this.comType.InvokeMember("DASaveAsFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, OutputFileName });
        }

        public int DASaveImageDataToFile(int FileHandle, int ImageListID, int ImageIndex, string ImageFileName)
        {
            return (int) this.comType.InvokeMember("DASaveImageDataToFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, ImageListID, ImageIndex, ImageFileName });
        }

        /// <summary>
        /// Key and NewValue are placed in the argument array as given. A null string becomes a null
        /// element, and how that is treated is decided by the COM member.
        /// </summary>
        public int DASetInformation(int FileHandle, string Key, string NewValue)
        {
            return (int) this.comType.InvokeMember("DASetInformation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, Key, NewValue });
        }

        public int DASetPageBox(int FileHandle, int PageRef, int BoxIndex, double X1, double Y1, double X2, double Y2)
        {
            // Seven values go in the order handle, page, box index, X1, Y1, X2, Y2. The corner
            // points are forwarded as given, with no reordering when X2 is less than X1 or Y2 is
            // less than Y1.
            return (int) this.comType.InvokeMember("DASetPageBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, BoxIndex, X1, Y1, X2, Y2 });
        }

        public int DASetPageSize(int FileHandle, int PageRef, double PntWidth, double PntHeight)
        {
            return (int) this.comType.InvokeMember("DASetPageSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle, PageRef, PntWidth, PntHeight });
        }

        /// <summary>
        /// Takes no file handle or page reference, only four doubles. Any setting it makes lives
        /// inside the COM object, because this class records none of it.
        /// </summary>
        public int DASetTextExtractionArea(double Left, double Top, double Width, double Height)
        {
            return (int) this.comType.InvokeMember("DASetTextExtractionArea", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height });
        }

        public int DASetTextExtractionOptions(int OptionID, int NewValue)
        {
            return (int) this.comType.InvokeMember("DASetTextExtractionOptions", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { OptionID, NewValue });
        }

        /// <summary>
        /// Options comes first here, before the two doubles, whereas most methods in this file put
        /// Options last. The array follows the declared order, so the COM member receives {Options,
        /// Horizontal, Vertical}.
        /// </summary>
        public int DASetTextExtractionScaling(int Options, double Horizontal, double Vertical)
        {
            return (int) this.comType.InvokeMember("DASetTextExtractionScaling", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Options, Horizontal, Vertical });
        }

        public int DASetTextExtractionWordGap(double NewWordGap)
        {
            return (int) this.comType.InvokeMember("DASetTextExtractionWordGap", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { NewWordGap });
        }

        public int DAShiftedHeader(int FileHandle)
        {
            return (int) this.comType.InvokeMember("DAShiftedHeader", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { FileHandle });
        }

        public int Decrypt()
        {
            // Parameterless members are invoked with an empty object array, so the COM member
            // receives no arguments; the int result is unboxed as for the others.
            return (int) this.comType.InvokeMember("Decrypt", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int DecryptFile(string InputFileName, string OutputFileName, string Password)
        {
            // Forwards input name, output name and password in that order. All three are strings,
            // so swapped input and output names compile and are sent as written.
            return (int) this.comType.InvokeMember("DecryptFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, OutputFileName, Password });
        }

        public int DeleteAnalysis(int AnalysisID)
        {
            return (int) this.comType.InvokeMember("DeleteAnalysis", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { AnalysisID });
        }

        public int DeleteAnnotation(int Index)
        {
            // Index is forwarded without a range check; whether it counts from zero or one is set
            // by the COM member.
            return (int) this.comType.InvokeMember("DeleteAnnotation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Index });
        }

        public int DeleteContentStream()
        {
            return (int) this.comType.InvokeMember("DeleteContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int DeleteFormField(int Index)
        {
            return (int) this.comType.InvokeMember("DeleteFormField", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Index });
        }

        public int DeleteOptionalContentGroup(int OptionalContentGroupID)
        {
            return (int) this.comType.InvokeMember("DeleteOptionalContentGroup", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { OptionalContentGroupID });
        }

        public int DeletePageLGIDict(int DictIndex)
        {
            return (int) this.comType.InvokeMember("DeletePageLGIDict", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { DictIndex });
        }

        public int DeletePages(int StartPage, int PageCount)
        {
            // StartPage and PageCount are forwarded unchecked, so a PageCount of zero or less
            // reaches the COM member as is. Example: DeletePages(3, 2) sends the array {3, 2}.
            return (int) this.comType.InvokeMember("DeletePages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { StartPage, PageCount });
        }

        public int DocJavaScriptAction(string ActionType, string JavaScript)
        {
            // Both strings pass through unparsed; this code does not inspect the action type or
            // the script text.
            return (int) this.comType.InvokeMember("DocJavaScriptAction", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { ActionType, JavaScript });
        }

        public int DocumentCount()
        {
            return (int) this.comType.InvokeMember("DocumentCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int DrawArc(double XPos, double YPos, double Radius, double StartAngle, double EndAngle, int Pie, int DrawOptions)
        {
            // Pie is an int that sits between the angle doubles and DrawOptions. Because both are
            // int, a DrawOptions value passed in the Pie slot would compile.
            return (int) this.comType.InvokeMember("DrawArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Radius, StartAngle, EndAngle, Pie, DrawOptions });
        }

        public int DrawBarcode(double Left, double Top, double Width, double Height, string Text, int Barcode, int Options)
        {
            // Barcode and Options are the two trailing ints. Text is forwarded without validation,
            // so any check that it suits the chosen barcode kind belongs to the COM member.
            return (int) this.comType.InvokeMember("DrawBarcode", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, Text, Barcode, Options });
        }

        public int DrawBox(double Left, double Top, double Width, double Height, int DrawOptions)
        {
            // Example: DrawBox(10, 20, 100, 50, 0) converts the int literals to double at the call
            // site, so the array holds {10.0, 20.0, 100.0, 50.0, 0}, with only DrawOptions staying
            // an int.
            return (int) this.comType.InvokeMember("DrawBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, DrawOptions });
        }

        public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
        {
            return (int) this.comType.InvokeMember("DrawCapturedPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { CaptureID, Left, Top, Width, Height });
        }

        public int DrawCapturedPageMatrix(int CaptureID, double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            // The six values after CaptureID are sent as M11, M12, M21, M22, MDX, MDY, in the same
            // order the other Matrix methods in this file use.
            return (int) this.comType.InvokeMember("DrawCapturedPageMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { CaptureID, M11, M12, M21, M22, MDX, MDY });
        }

        public int DrawCircle(double XPos, double YPos, double Radius, int DrawOptions)
        {
            return (int) this.comType.InvokeMember("DrawCircle", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Radius, DrawOptions });
        }

        public int DrawDataMatrixSymbol(double Left, double Top, double ModuleSize, string Text, int Encoding, int SymbolSize, int Options)
        {
            // ModuleSize is a double, while Encoding and SymbolSize are ints. Encoding here is an
            // int code, unlike the string Encoding parameter of EncodeStringFromVariant.
            return (int) this.comType.InvokeMember("DrawDataMatrixSymbol", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, ModuleSize, Text, Encoding, SymbolSize, Options });
        }

        public int DrawEllipse(double XPos, double YPos, double Width, double Height, int DrawOptions)
        {
            return (int) this.comType.InvokeMember("DrawEllipse", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Width, Height, DrawOptions });
        }

        public int DrawEllipticArc(double XPos, double YPos, double Width, double Height, double StartAngle, double EndAngle, int Pie, int DrawOptions)
        {
            // The six leading values are all doubles, so the compiler cannot catch a swap among
            // XPos, YPos, Width, Height, StartAngle and EndAngle; Pie and DrawOptions follow as
            // ints.
            return (int) this.comType.InvokeMember("DrawEllipticArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Width, Height, StartAngle, EndAngle, Pie, DrawOptions });
        }

        public int DrawHTMLText(double Left, double Top, double Width, string HTMLText)
        {
            return (int) this.comType.InvokeMember("DrawHTMLText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, HTMLText });
        }

        public string DrawHTMLTextBox(double Left, double Top, double Width, double Height, string HTMLText)
        {
            // Unlike DrawHTMLText, this returns a string converted with Convert.ToString, so a
            // null result arrives as an empty string; what the text holds is set by the COM
            // member.
            return Convert.ToString(this.comType.InvokeMember("DrawHTMLTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, HTMLText }));
        }

        public string DrawHTMLTextBoxMatrix(double Width, double Height, string HTMLText, double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            // There is no Left or Top parameter. Width, Height and HTMLText lead, and the six
            // matrix values follow in the same order as the other Matrix methods.
            return Convert.ToString(this.comType.InvokeMember("DrawHTMLTextBoxMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Width, Height, HTMLText, M11, M12, M21, M22, MDX, MDY }));
        }

        public int DrawHTMLTextMatrix(double Width, string HTMLText, double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            // Returns int while DrawHTMLTextBoxMatrix returns string. The cast is an unbox, so
            // here the COM result must be a boxed int.
            return (int) this.comType.InvokeMember("DrawHTMLTextMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Width, HTMLText, M11, M12, M21, M22, MDX, MDY });
        }

        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            return (int) this.comType.InvokeMember("DrawImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height });
        }

        public int DrawImageMatrix(double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            return (int) this.comType.InvokeMember("DrawImageMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { M11, M12, M21, M22, MDX, MDY });
        }

        public int DrawIntelligentMailBarcode(double Left, double Top, double BarWidth, double FullBarHeight, double TrackerHeight, double SpaceWidth, string BarcodeData, int Options)
        {
            // Six doubles lead, followed by the BarcodeData string and Options. The data string is
            // forwarded without any check of its length or characters.
            return (int) this.comType.InvokeMember("DrawIntelligentMailBarcode", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, BarWidth, FullBarHeight, TrackerHeight, SpaceWidth, BarcodeData, Options });
        }

        public int DrawLine(double StartX, double StartY, double EndX, double EndY)
        {
            return (int) this.comType.InvokeMember("DrawLine", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { StartX, StartY, EndX, EndY });
        }

        public int DrawMultiLineText(double XPos, double YPos, string Delimiter, string Text)
        {
            // Delimiter comes before Text. Both are strings, so a swapped call compiles and
            // reaches the COM member swapped.
            return (int) this.comType.InvokeMember("DrawMultiLineText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Delimiter, Text });
        }

        public int DrawPDF417Symbol(double Left, double Top, string Text, int Options)
        {
            return (int) this.comType.InvokeMember("DrawPDF417Symbol", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Text, Options });
        }

        public int DrawPDF417SymbolEx(double Left, double Top, string Text, int Options, int FixedColumns, int FixedRows, int ErrorLevel, double ModuleSize, double HeightWidthRatio)
        {
            // Keeps DrawPDF417Symbol's first four arguments in the same positions and appends
            // FixedColumns, FixedRows, ErrorLevel, ModuleSize and HeightWidthRatio in that order.
            return (int) this.comType.InvokeMember("DrawPDF417SymbolEx", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Text, Options, FixedColumns, FixedRows, ErrorLevel, ModuleSize, HeightWidthRatio });
        }

        public int DrawPath(int PathOptions)
        {
            // DrawPath and DrawPathEvenOdd differ only in the member name sent; each forwards a
            // single PathOptions int.
            return (int) this.comType.InvokeMember("DrawPath", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { PathOptions });
        }

        public int DrawPathEvenOdd(int PathOptions)
        {
            return (int) this.comType.InvokeMember("DrawPathEvenOdd", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { PathOptions });
        }

        public int DrawPostScriptXObject(int PSRef)
        {
            return (int) this.comType.InvokeMember("DrawPostScriptXObject", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { PSRef });
        }

        public int DrawQRCode(double Left, double Top, double SymbolSize, string Text, int EncodeOptions, int DrawOptions)
        {
            // EncodeOptions and DrawOptions are adjacent ints, so swapping them at a call site
            // causes no compile error.
            return (int) this.comType.InvokeMember("DrawQRCode", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, SymbolSize, Text, EncodeOptions, DrawOptions });
        }

        public int DrawRotatedBox(double Left, double Bottom, double Width, double Height, double Angle, int DrawOptions)
        {
            // Takes Bottom where DrawBox takes Top. Either way the value goes in the second
            // position, so a top coordinate passed here is not caught by this code.
            return (int) this.comType.InvokeMember("DrawRotatedBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Bottom, Width, Height, Angle, DrawOptions });
        }

        public int DrawRotatedCapturedPage(int CaptureID, double Left, double Bottom, double Width, double Height, double Angle)
        {
            // Same Left, Bottom, Width, Height, Angle layout as DrawRotatedImage, with CaptureID
            // added in front.
            return (int) this.comType.InvokeMember("DrawRotatedCapturedPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { CaptureID, Left, Bottom, Width, Height, Angle });
        }

        public int DrawRotatedImage(double Left, double Bottom, double Width, double Height, double Angle)
        {
            return (int) this.comType.InvokeMember("DrawRotatedImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Bottom, Width, Height, Angle });
        }

        public int DrawRotatedMultiLineText(double XPos, double YPos, double Angle, string Delimiter, string Text)
        {
            return (int) this.comType.InvokeMember("DrawRotatedMultiLineText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Angle, Delimiter, Text });
        }

        public int DrawRotatedText(double XPos, double YPos, double Angle, string Text)
        {
            return (int) this.comType.InvokeMember("DrawRotatedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Angle, Text });
        }

        public int DrawRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, string Text, int Options)
        {
            return (int) this.comType.InvokeMember("DrawRotatedTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, Angle, Text, Options });
        }

        public int DrawRotatedTextBoxEx(double Left, double Top, double Width, double Height, double Angle, string Text, int Options, int Border, int Radius, int DrawOptions)
        {
            // The first seven arguments match DrawRotatedTextBox in order, followed by Border,
            // Radius and DrawOptions. Radius is an int here, unlike the double Radius of
            // DrawRoundedBox, so a double radius must be cast at the call site, which drops its
            // fraction.
            return (int) this.comType.InvokeMember("DrawRotatedTextBoxEx", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, Angle, Text, Options, Border, Radius, DrawOptions });
        }

        public int DrawRoundedBox(double Left, double Top, double Width, double Height, double Radius, int DrawOptions)
        {
            return (int) this.comType.InvokeMember("DrawRoundedBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, Radius, DrawOptions });
        }

        public int DrawRoundedRotatedBox(double Left, double Bottom, double Width, double Height, double Radius, double Angle, int DrawOptions)
        {
            return (int) this.comType.InvokeMember("DrawRoundedRotatedBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Bottom, Width, Height, Radius, Angle, DrawOptions });
        }

        public int DrawScaledImage(double Left, double Top, double Scale)
        {
            // Scale is the only size argument, with no Width or Height, so the drawn size depends
            // on the COM member's handling of Scale.
            return (int) this.comType.InvokeMember("DrawScaledImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Scale });
        }

        public int DrawSpacedText(double XPos, double YPos, double Spacing, string Text)
        {
            return (int) this.comType.InvokeMember("DrawSpacedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Spacing, Text });
        }

        public double DrawTableRows(int TableID, double Left, double Top, double Height, int FirstRow, int LastRow)
        {
            // One of the few methods here whose result is unboxed as double rather than int, so
            // the COM member must return a boxed double. FirstRow and LastRow are forwarded
            // without checking that FirstRow does not exceed LastRow.
            return (double) this.comType.InvokeMember("DrawTableRows", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { TableID, Left, Top, Height, FirstRow, LastRow });
        }

        public int DrawText(double XPos, double YPos, string Text)
        {
            return (int) this.comType.InvokeMember("DrawText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Text });
        }

        public int DrawTextArc(double XPos, double YPos, double Radius, double Angle, string Text, int DrawOptions)
        {
            return (int) this.comType.InvokeMember("DrawTextArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Radius, Angle, Text, DrawOptions });
        }

        public int DrawTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
        {
            return (int) this.comType.InvokeMember("DrawTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Left, Top, Width, Height, Text, Options });
        }

        public int DrawTextBoxMatrix(double Width, double Height, string Text, int Options, double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            // Compared with DrawTextBox there is no Left or Top. Width, Height, Text and Options
            // lead, and the six matrix values follow.
            return (int) this.comType.InvokeMember("DrawTextBoxMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Width, Height, Text, Options, M11, M12, M21, M22, MDX, MDY });
        }

        public int DrawWrappedText(double XPos, double YPos, double Width, string Text)
        {
            return (int) this.comType.InvokeMember("DrawWrappedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { XPos, YPos, Width, Text });
        }

        public int EditableContentStream()
        {
            return (int) this.comType.InvokeMember("EditableContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EmbedFile(string Title, string FileName, string MIMEType)
        {
            // Title, FileName and MIMEType are all strings, so their order is fixed only by the
            // array, and a MIME type passed in the FileName slot compiles.
            return (int) this.comType.InvokeMember("EmbedFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Title, FileName, MIMEType });
        }

        public int EmbeddedFileCount()
        {
            return (int) this.comType.InvokeMember("EmbeddedFileCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EncapsulateContentStream()
        {
            return (int) this.comType.InvokeMember("EncapsulateContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EncodePermissions(int CanPrint, int CanCopy, int CanChange, int CanAddNotes, int CanFillFields, int CanCopyAccess, int CanAssemble, int CanPrintFull)
        {
            // Takes eight ints and returns one int unchanged. This code does no bit packing of its
            // own, so any combining of the eight values happens in the COM member.
            return (int) this.comType.InvokeMember("EncodePermissions", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { CanPrint, CanCopy, CanChange, CanAddNotes, CanFillFields, CanCopyAccess, CanAssemble, CanPrintFull });
        }

        public string EncodeStringFromVariant(byte[] NumberList, string Encoding, int UnmatchedAction)
        {
            // The byte array goes into the argument array as a single element, not spread into
            // separate arguments, so the COM member receives it as one parameter. The string
            // result is converted with Convert.ToString, so null comes back as an empty string.
            return Convert.ToString(this.comType.InvokeMember("EncodeStringFromVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { NumberList, Encoding, UnmatchedAction }));
        }

        public int Encrypt(string Owner, string User, int Strength, int Permissions)
        {
            // The Owner and User strings come first, then Strength and Permissions. Those two are
            // both int, so the compiler cannot catch them swapped.
            return (int) this.comType.InvokeMember("Encrypt", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Owner, User, Strength, Permissions });
        }

        public int EncryptFile(string InputFileName, string OutputFileName, string Owner, string User, int Strength, int Permissions)
        {
            // Same trailing four arguments as Encrypt, preceded by the input and output file
            // names.
            return (int) this.comType.InvokeMember("EncryptFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, OutputFileName, Owner, User, Strength, Permissions });
        }

        public int EncryptWithFingerprint(string Fingerprint)
        {
            return (int) this.comType.InvokeMember("EncryptWithFingerprint", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { Fingerprint });
        }

        public int EncryptionAlgorithm()
        {
            // EncryptionAlgorithm, EncryptionStatus and EncryptionStrength each take no arguments
            // and return whatever int the COM object reports.
            return (int) this.comType.InvokeMember("EncryptionAlgorithm", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EncryptionStatus()
        {
            return (int) this.comType.InvokeMember("EncryptionStatus", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EncryptionStrength()
        {
            return (int) this.comType.InvokeMember("EncryptionStrength", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EndPageUpdate()
        {
            return (int) this.comType.InvokeMember("EndPageUpdate", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[0]);
        }

        public int EndSignProcessToFile(int SignProcessID, string OutputFile)
        {
            // EndSignProcessToFile and EndSignProcessToString both take a SignProcessID. The file
            // form returns an int.
            return (int) this.comType.InvokeMember("EndSignProcessToFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { SignProcessID, OutputFile });
        }

        public string EndSignProcessToString(int SignProcessID)
        {
            // The string form converts its result with Convert.ToString, so null becomes an empty
            // string.
            return Convert.ToString(this.comType.InvokeMember("EndSignProcessToString", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { SignProcessID }));
        }

        public byte[] ExtractFilePageContentToVariant(string InputFileName, string Password, int Page)
        {
            // Returns byte[] by cast, so a null result stays null and any other result type throws
            // InvalidCastException.
            return (byte[]) this.comType.InvokeMember("ExtractFilePageContentToVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password, Page });
        }

        public string ExtractFilePageText(string InputFileName, string Password, int Page, int Options)
        {
            // Takes a file name and password rather than a FileHandle, so this code holds no
            // handle between calls and sends all four values anew each time.
            return Convert.ToString(this.comType.InvokeMember("ExtractFilePageText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password, Page, Options }));
        }

        public int ExtractFilePageTextBlocks(string InputFileName, string Password, int Page, int Options)
        {
            // Returns an int rather than text. This code does not relate that int to the
            // TextBlockListID parameters of the DAGetTextBlock methods or DAReleaseTextBlocks, so
            // any such pairing is kept by the caller and the COM object.
            return (int) this.comType.InvokeMember("ExtractFilePageTextBlocks", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password, Page, Options });
        }

        public int ExtractFilePages(string InputFileName, string Password, string OutputFileName, string RangeList)
        {
            // RangeList is a string forwarded without parsing, so its format is checked only by
            // the COM member, if at all.
            return (int) this.comType.InvokeMember("ExtractFilePages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password, OutputFileName, RangeList });
        }

        public int ExtractFilePagesEx(string InputFileName, string Password, string OutputFileName, string RangeList, int Options)
        {
            // Adds a trailing Options int to the four arguments of ExtractFilePages, which keep
            // the same positions.
            return (int) this.comType.InvokeMember("ExtractFilePagesEx", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] { InputFileName, Password, OutputFileName, RangeList, Options });
        }
    }
}
