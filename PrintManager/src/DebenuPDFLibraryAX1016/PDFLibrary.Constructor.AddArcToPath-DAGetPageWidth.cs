/*
 * Wraps a COM PDF component through late binding, so callers can use it like an ordinary .NET
 * class without a compiled interop assembly. The constructor picks the ProgID that matches the
 * process bitness, resolves it to a Type and creates one COM instance. Both are kept in two fields
 * that every wrapper method reads. Each wrapper packs its parameters into an object array in
 * declaration order and calls Type.InvokeMember by method name on that single instance. It then
 * converts the boxed result to int, double, string or byte[]. Callers should check LibraryLoaded
 * first, because the wrappers use the stored Type without any null check.
 */
namespace DebenuPDFLibraryAX1016 {
	using System;
   using System.Reflection;

public partial class PDFLibrary {
	/// <summary>
	/// COM instance that receives every late-bound call. It stays null when the ProgID could not be
	/// resolved, and ReleaseLibrary leaves it untouched.
	/// </summary>
	private object comObject = null;
	/// <summary>
	/// Type resolved from the ProgID. It is the object InvokeMember is called on, and whether it is
	/// non-null is exactly what LibraryLoaded reports.
	/// </summary>
	private Type comType = null;

	/// <summary>
	/// Loading happens eagerly here. A ProgID that resolves to nothing does not throw from the
	/// constructor; it leaves both fields null.
	/// </summary>
	public PDFLibrary() {
	  comType = null;
	  // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so each process looks up only
	  // the registration named for its own bitness.
	  if (System.IntPtr.Size == 4) {
    	comType = Type.GetTypeFromProgID("DebenuPDFLibraryAX1016.PDFLibrary");
    }
    // A separate if rather than else means any other pointer size matches neither branch, and
    // comType stays null.
    if (System.IntPtr.Size == 8) {
    	comType = Type.GetTypeFromProgID("DebenuPDFLibrary64AX1016.PDFLibrary");
    }
    // Type.GetTypeFromProgID returns null for an unregistered ProgID. Skipping creation here
    // avoids passing null to Activator.CreateInstance, which would throw ArgumentNullException.
    if (comType != null) { 
    	// Any failure to create the COM object propagates out of the constructor as an exception,
    	// so a constructed instance with a non-null comType also has a created comObject.
    	comObject = Activator.CreateInstance(comType);
    }
  }
	
   /// <summary>
   /// Looks only at the Type field, not at comObject. True means the ProgID was found and
   /// ReleaseLibrary has not been called since.
   /// </summary>
   public bool LibraryLoaded()
   {
      return comType != null;
   }

   /// <summary>
   /// Clears only comType. Afterwards LibraryLoaded returns false, and every wrapper below throws
   /// NullReferenceException when it calls InvokeMember on the null Type. comObject still
   /// references the COM instance.
   /// </summary>
   public void ReleaseLibrary()
   {
      comType = null;
   }

/// <summary>
/// Like every wrapper, this passes arguments positionally in the object array, so their order must
/// match the COM method's parameters. The null binder selects default binding. The (int) cast is an
/// unboxing cast and throws InvalidCastException if the returned object is not a boxed Int32.
/// </summary>
public int AddArcToPath(double CenterX, double CenterY, double TotalAngle) {
   return (int)comType.InvokeMember("AddArcToPath", BindingFlags.InvokeMethod, null, comObject, new object[] { CenterX, CenterY, TotalAngle });          
}
/// <summary>
/// The doubles are forwarded as boxed Double values in the order Left, Top, Width, Height. Swapping
/// two of them here would silently change the box the component receives rather than fail.
/// </summary>
public int AddBoxToPath(double Left, double Top, double Width, double Height) {
   return (int)comType.InvokeMember("AddBoxToPath", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height });          
}
/// <summary>
/// A single Int32 argument. The ID is forwarded unchanged, and the integer result is whatever the
/// COM method returns.
/// </summary>
public int AddCJKFont(int CJKFontID) {
   return (int)comType.InvokeMember("AddCJKFont", BindingFlags.InvokeMethod, null, comObject, new object[] { CJKFontID });          
}
/// <summary>
/// The six coordinates travel as three X/Y pairs in the order CtA, CtB, End. The arc and line
/// wrappers above and below use the same positional scheme.
/// </summary>
public int AddCurveToPath(double CtAX, double CtAY, double CtBX, double CtBY, double EndX, double EndY) {
   return (int)comType.InvokeMember("AddCurveToPath", BindingFlags.InvokeMethod, null, comObject, new object[] { CtAX, CtAY, CtBX, CtBY, EndX, EndY });          
}
/// <summary>
/// Both strings are forwarded unchanged, with no null or empty check here. Whatever the component
/// does with such values decides the result.
/// </summary>
public int AddEmbeddedFile(string FileName, string MIMEType) {
   return (int)comType.InvokeMember("AddEmbeddedFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, MIMEType });          
}
/// <summary>
/// Mixes a string and an Int32. EmbeddedFileID is forwarded as given and is not checked against
/// anything in this class.
/// </summary>
public int AddFileAttachment(string Title, int EmbeddedFileID) {
   return (int)comType.InvokeMember("AddFileAttachment", BindingFlags.InvokeMethod, null, comObject, new object[] { Title, EmbeddedFileID });          
}
/// <summary>
/// Index, SubName and DisplayName go in that order, so the two strings must not be swapped by
/// callers, since both bind as strings.
/// </summary>
public int AddFormFieldChoiceSub(int Index, string SubName, string DisplayName) {
   return (int)comType.InvokeMember("AddFormFieldChoiceSub", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, SubName, DisplayName });          
}
public int AddFormFieldSub(int Index, string SubName) {
   return (int)comType.InvokeMember("AddFormFieldSub", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, SubName });          
}
public int AddFormFont(int FontID) {
   return (int)comType.InvokeMember("AddFormFont", BindingFlags.InvokeMethod, null, comObject, new object[] { FontID });          
}
/// <summary>
/// Mixes double and int arguments. Each keeps its own boxed type in the array, so Angle and Options
/// arrive as Int32 and the rectangle as Double.
/// </summary>
public int AddFreeTextAnnotation(double Left, double Top, double Width, double Height, string Text, int Angle, int Options) {
   return (int)comType.InvokeMember("AddFreeTextAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, Text, Angle, Options });          
}
public int AddGlobalJavaScript(string PackageName, string JavaScript) {
   return (int)comType.InvokeMember("AddGlobalJavaScript", BindingFlags.InvokeMethod, null, comObject, new object[] { PackageName, JavaScript });          
}
/// <summary>
/// FileName is forwarded as a path string. This class neither opens nor checks the file.
/// </summary>
public int AddImageFromFile(string FileName, int Options) {
   return (int)comType.InvokeMember("AddImageFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Options });          
}
/// <summary>
/// Offset and DataLength are Int32 values, so positions beyond Int32.MaxValue cannot be expressed
/// through this wrapper.
/// </summary>
public int AddImageFromFileOffset(string FileName, int Offset, int DataLength, int Options) {
   return (int)comType.InvokeMember("AddImageFromFileOffset", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Offset, DataLength, Options });          
}
/// <summary>
/// The byte array occupies a single element of the argument array, so the whole buffer travels as
/// one argument next to Options.
/// </summary>
public int AddImageFromVariant(byte[] SourceData, int Options) {
   return (int)comType.InvokeMember("AddImageFromVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { SourceData, Options });          
}
public int AddLGIDictToPage(string DictContent) {
   return (int)comType.InvokeMember("AddLGIDictToPage", BindingFlags.InvokeMethod, null, comObject, new object[] { DictContent });          
}
public int AddLineToPath(double EndX, double EndY) {
   return (int)comType.InvokeMember("AddLineToPath", BindingFlags.InvokeMethod, null, comObject, new object[] { EndX, EndY });          
}
public int AddLinkToDestination(double Left, double Top, double Width, double Height, int DestID, int Options) {
   return (int)comType.InvokeMember("AddLinkToDestination", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, DestID, Options });          
}
/// <summary>
/// Nine arguments: the rectangle, then the ID, two strings and two trailing Int32 values. They are
/// forwarded in the declared order without conversion.
/// </summary>
public int AddLinkToEmbeddedFile(double Left, double Top, double Width, double Height, int EmbeddedFileID, string Title, string Contents, int IconType, int Transpareny) {
   return (int)comType.InvokeMember("AddLinkToEmbeddedFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, EmbeddedFileID, Title, Contents, IconType, Transpareny });          
}
/// <summary>
/// Page is an Int32 and Position a Double. Both sit between FileName and NewWindow, so their
/// positions matter even though their types differ.
/// </summary>
public int AddLinkToFile(double Left, double Top, double Width, double Height, string FileName, int Page, double Position, int NewWindow, int Options) {
   return (int)comType.InvokeMember("AddLinkToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Page, Position, NewWindow, Options });          
}
/// <summary>
/// Same layout as AddLinkToFile except that NamedDest, a string, takes the place of the Int32 page
/// number.
/// </summary>
public int AddLinkToFileDest(double Left, double Top, double Width, double Height, string FileName, string NamedDest, double Position, int NewWindow, int Options) {
   return (int)comType.InvokeMember("AddLinkToFileDest", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, NamedDest, Position, NewWindow, Options });          
}
/// <summary>
/// Fourteen arguments, the longest call in this class and the easiest place for position errors.
/// DestPage through DestType are Int32, and the four Dest coordinates at the end are Double.
/// </summary>
public int AddLinkToFileEx(double Left, double Top, double Width, double Height, string FileName, int DestPage, int NewWindow, int Options, int Zoom, int DestType, double DestLeft, double DestTop, double DestRight, double DestBottom) {
   return (int)comType.InvokeMember("AddLinkToFileEx", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, DestPage, NewWindow, Options, Zoom, DestType, DestLeft, DestTop, DestRight, DestBottom });          
}
public int AddLinkToJavaScript(double Left, double Top, double Width, double Height, string JavaScript, int Options) {
   return (int)comType.InvokeMember("AddLinkToJavaScript", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, JavaScript, Options });          
}
public int AddLinkToLocalFile(double Left, double Top, double Width, double Height, string FileName, int Options) {
   return (int)comType.InvokeMember("AddLinkToLocalFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Options });          
}
/// <summary>
/// Seven arguments, mixing the Double rectangle, the Int32 Page, the Double Position and Int32
/// Options.
/// </summary>
public int AddLinkToPage(double Left, double Top, double Width, double Height, int Page, double Position, int Options) {
   return (int)comType.InvokeMember("AddLinkToPage", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, Page, Position, Options });          
}
public int AddLinkToWeb(double Left, double Top, double Width, double Height, string Link, int Options) {
   return (int)comType.InvokeMember("AddLinkToWeb", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, Link, Options });          
}
/// <summary>
/// Thirteen arguments. The colour is passed as three separate Double values (Red, Green, Blue), and
/// Open goes last as an Int32.
/// </summary>
public int AddNoteAnnotation(double Left, double Top, int AnnotType, double PopupLeft, double PopupTop, double PopupWidth, double PopupHeight, string Title, string Contents, double Red, double Green, double Blue, int Open) {
   return (int)comType.InvokeMember("AddNoteAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, AnnotType, PopupLeft, PopupTop, PopupWidth, PopupHeight, Title, Contents, Red, Green, Blue, Open });          
}
public int AddOpenTypeFontFromFile(string FileName, int Options) {
   return (int)comType.InvokeMember("AddOpenTypeFontFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Options });          
}
/// <summary>
/// Start, Style and Offset are forwarded as Int32 without range checks. Prefix follows last as a
/// string.
/// </summary>
public int AddPageLabels(int Start, int Style, int Offset, string Prefix) {
   return (int)comType.InvokeMember("AddPageLabels", BindingFlags.InvokeMethod, null, comObject, new object[] { Start, Style, Offset, Prefix });          
}
/// <summary>
/// The four values are passed in the order xscale, yscale, xoffset, yoffset, matching the wrapper's
/// parameter list.
/// </summary>
public int AddPageMatrix(double xscale, double yscale, double xoffset, double yoffset) {
   return (int)comType.InvokeMember("AddPageMatrix", BindingFlags.InvokeMethod, null, comObject, new object[] { xscale, yscale, xoffset, yoffset });          
}
public int AddSVGAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options) {
   return (int)comType.InvokeMember("AddSVGAnnotationFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Options });          
}
public int AddSWFAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, string Title, int Options) {
   return (int)comType.InvokeMember("AddSWFAnnotationFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Title, Options });          
}
/// <summary>
/// C, M, Y and K go as four separate Double values after the colour name, followed by Options.
/// </summary>
public int AddSeparationColor(string ColorName, double C, double M, double Y, double K, int Options) {
   return (int)comType.InvokeMember("AddSeparationColor", BindingFlags.InvokeMethod, null, comObject, new object[] { ColorName, C, M, Y, K, Options });          
}
/// <summary>
/// Eleven arguments. StampType is an Int32 placed between the rectangle and the two strings.
/// </summary>
public int AddStampAnnotation(double Left, double Top, double Width, double Height, int StampType, string Title, string Contents, double Red, double Green, double Blue, int Options) {
   return (int)comType.InvokeMember("AddStampAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, StampType, Title, Contents, Red, Green, Blue, Options });          
}
public int AddStampAnnotationFromImage(double Left, double Top, double Width, double Height, string FileName, string Title, string Contents, double Red, double Green, double Blue, int Options) {
   return (int)comType.InvokeMember("AddStampAnnotationFromImage", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Title, Contents, Red, Green, Blue, Options });          
}
/// <summary>
/// Identical in shape to AddStampAnnotationFromImage except that an Int32 ImageID replaces the
/// FileName string.
/// </summary>
public int AddStampAnnotationFromImageID(double Left, double Top, double Width, double Height, int ImageID, string Title, string Contents, double Red, double Green, double Blue, int Options) {
   return (int)comType.InvokeMember("AddStampAnnotationFromImageID", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, ImageID, Title, Contents, Red, Green, Blue, Options });          
}
public int AddStandardFont(int StandardFontID) {
   return (int)comType.InvokeMember("AddStandardFont", BindingFlags.InvokeMethod, null, comObject, new object[] { StandardFontID });          
}
/// <summary>
/// CharsetIndex sits between the two strings, so it also separates FontName from SubsetChars
/// positionally.
/// </summary>
public int AddSubsettedFont(string FontName, int CharsetIndex, string SubsetChars) {
   return (int)comType.InvokeMember("AddSubsettedFont", BindingFlags.InvokeMethod, null, comObject, new object[] { FontName, CharsetIndex, SubsetChars });          
}
/// <summary>
/// Unlike the other annotation wrappers, MarkupType comes before the rectangle rather than after
/// it.
/// </summary>
public int AddTextMarkupAnnotation(int MarkupType, double Left, double Top, double Width, double Height) {
   return (int)comType.InvokeMember("AddTextMarkupAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[] { MarkupType, Left, Top, Width, Height });          
}
public int AddToFileList(string ListName, string FileName) {
   return (int)comType.InvokeMember("AddToFileList", BindingFlags.InvokeMethod, null, comObject, new object[] { ListName, FileName });          
}
public int AddTrueTypeFont(string FontName, int Embed) {
   return (int)comType.InvokeMember("AddTrueTypeFont", BindingFlags.InvokeMethod, null, comObject, new object[] { FontName, Embed });          
}
public int AddTrueTypeFontFromFile(string FileName) {
   return (int)comType.InvokeMember("AddTrueTypeFontFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName });          
}
public int AddTrueTypeSubsettedFont(string FontName, string SubsetChars, int Options) {
   return (int)comType.InvokeMember("AddTrueTypeSubsettedFont", BindingFlags.InvokeMethod, null, comObject, new object[] { FontName, SubsetChars, Options });          
}
public int AddType1Font(string FileName) {
   return (int)comType.InvokeMember("AddType1Font", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName });          
}
public int AddU3DAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options) {
   return (int)comType.InvokeMember("AddU3DAnnotationFromFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, FileName, Options });          
}
/// <summary>
/// InputFileName and Password are both forwarded as strings. This class does not keep either of
/// them in a field.
/// </summary>
public int AnalyseFile(string InputFileName, string Password) {
   return (int)comType.InvokeMember("AnalyseFile", BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName, Password });          
}
/// <summary>
/// Methods without parameters pass an empty object array. The count is the boxed return value
/// unboxed to int.
/// </summary>
public int AnnotationCount() {
   return (int)comType.InvokeMember("AnnotationCount", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int AppendSpace(double RelativeSpace) {
   return (int)comType.InvokeMember("AppendSpace", BindingFlags.InvokeMethod, null, comObject, new object[] { RelativeSpace });          
}
/// <summary>
/// NewColumnCount is forwarded as given, including zero or negative values. No check happens on the
/// managed side.
/// </summary>
public int AppendTableColumns(int TableID, int NewColumnCount) {
   return (int)comType.InvokeMember("AppendTableColumns", BindingFlags.InvokeMethod, null, comObject, new object[] { TableID, NewColumnCount });          
}
public int AppendTableRows(int TableID, int NewRowCount) {
   return (int)comType.InvokeMember("AppendTableRows", BindingFlags.InvokeMethod, null, comObject, new object[] { TableID, NewRowCount });          
}
/// <summary>
/// Text is forwarded as one string argument. It is not split or measured here.
/// </summary>
public int AppendText(string Text) {
   return (int)comType.InvokeMember("AppendText", BindingFlags.InvokeMethod, null, comObject, new object[] { Text });          
}
public int AppendToFile(string FileName) {
   return (int)comType.InvokeMember("AppendToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName });          
}
public int ApplyStyle(string StyleName) {
   return (int)comType.InvokeMember("ApplyStyle", BindingFlags.InvokeMethod, null, comObject, new object[] { StyleName });          
}
public int AttachAnnotToForm(int Index) {
   return (int)comType.InvokeMember("AttachAnnotToForm", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });          
}
/// <summary>
/// A parameterless call. Its int result is unboxed just like the counts above.
/// </summary>
public int BalanceContentStream() {
   return (int)comType.InvokeMember("BalanceContentStream", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int BalancePageTree(int Options) {
   return (int)comType.InvokeMember("BalancePageTree", BindingFlags.InvokeMethod, null, comObject, new object[] { Options });          
}
public int BeginPageUpdate() {
   return (int)comType.InvokeMember("BeginPageUpdate", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// Page is forwarded as a plain Int32 and is not checked against any page count here.
/// </summary>
public int CapturePage(int Page) {
   return (int)comType.InvokeMember("CapturePage", BindingFlags.InvokeMethod, null, comObject, new object[] { Page });          
}
public int CapturePageEx(int Page, int Options) {
   return (int)comType.InvokeMember("CapturePageEx", BindingFlags.InvokeMethod, null, comObject, new object[] { Page, Options });          
}
/// <summary>
/// CharCode is an Int32. Character values must be converted by the caller before reaching this
/// wrapper.
/// </summary>
public int CharWidth(int CharCode) {
   return (int)comType.InvokeMember("CharWidth", BindingFlags.InvokeMethod, null, comObject, new object[] { CharCode });          
}
/// <summary>
/// The four arguments go in the order file, password, test, options. The integer result comes
/// straight from the COM method.
/// </summary>
public int CheckFileCompliance(string InputFileName, string Password, int ComplianceTest, int Options) {
   return (int)comType.InvokeMember("CheckFileCompliance", BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName, Password, ComplianceTest, Options });          
}
public int CheckObjects() {
   return (int)comType.InvokeMember("CheckObjects", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int CheckPageAnnots() {
   return (int)comType.InvokeMember("CheckPageAnnots", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// Password is forwarded as the only argument. Its result is unboxed to int like the other
/// status-style calls.
/// </summary>
public int CheckPassword(string Password) {
   return (int)comType.InvokeMember("CheckPassword", BindingFlags.InvokeMethod, null, comObject, new object[] { Password });          
}
public int ClearFileList(string ListName) {
   return (int)comType.InvokeMember("ClearFileList", BindingFlags.InvokeMethod, null, comObject, new object[] { ListName });          
}
public int ClearImage(int ImageID) {
   return (int)comType.InvokeMember("ClearImage", BindingFlags.InvokeMethod, null, comObject, new object[] { ImageID });          
}
public int ClearPageLabels() {
   return (int)comType.InvokeMember("ClearPageLabels", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int ClearTextFormatting() {
   return (int)comType.InvokeMember("ClearTextFormatting", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int CloneOutlineAction(int OutlineID) {
   return (int)comType.InvokeMember("CloneOutlineAction", BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID });          
}
/// <summary>
/// No range checks happen here. StartPage, EndPage and RepeatCount reach the component exactly as
/// given.
/// </summary>
public int ClonePages(int StartPage, int EndPage, int RepeatCount) {
   return (int)comType.InvokeMember("ClonePages", BindingFlags.InvokeMethod, null, comObject, new object[] { StartPage, EndPage, RepeatCount });          
}
public int CloseOutline(int OutlineID) {
   return (int)comType.InvokeMember("CloseOutline", BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID });          
}
public int ClosePath() {
   return (int)comType.InvokeMember("ClosePath", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int CombineContentStreams() {
   return (int)comType.InvokeMember("CombineContentStreams", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// Two outline IDs are passed in order. Reversing them changes which one the component treats as
/// first.
/// </summary>
public int CompareOutlines(int FirstOutlineID, int SecondOutlineID) {
   return (int)comType.InvokeMember("CompareOutlines", BindingFlags.InvokeMethod, null, comObject, new object[] { FirstOutlineID, SecondOutlineID });          
}
public int CompressContent() {
   return (int)comType.InvokeMember("CompressContent", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// Compress is an Int32 flag, not a bool, so callers choose the numeric value that gets forwarded.
/// </summary>
public int CompressFonts(int Compress) {
   return (int)comType.InvokeMember("CompressFonts", BindingFlags.InvokeMethod, null, comObject, new object[] { Compress });          
}
public int CompressImages(int Compress) {
   return (int)comType.InvokeMember("CompressImages", BindingFlags.InvokeMethod, null, comObject, new object[] { Compress });          
}
public int CompressPage() {
   return (int)comType.InvokeMember("CompressPage", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int ContentStreamCount() {
   return (int)comType.InvokeMember("ContentStreamCount", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
public int ContentStreamSafe() {
   return (int)comType.InvokeMember("ContentStreamSafe", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// RangeList is forwarded as one string. This wrapper does not parse or validate it.
/// </summary>
public int CopyPageRanges(int DocumentID, string RangeList) {
   return (int)comType.InvokeMember("CopyPageRanges", BindingFlags.InvokeMethod, null, comObject, new object[] { DocumentID, RangeList });          
}
/// <summary>
/// Adds Options as a third Int32 after the same DocumentID and RangeList pair used by
/// CopyPageRanges.
/// </summary>
public int CopyPageRangesEx(int DocumentID, string RangeList, int Options) {
   return (int)comType.InvokeMember("CopyPageRangesEx", BindingFlags.InvokeMethod, null, comObject, new object[] { DocumentID, RangeList, Options });          
}
public int CreateNewObject() {
   return (int)comType.InvokeMember("CreateNewObject", BindingFlags.InvokeMethod, null, comObject, new object[] {  });          
}
/// <summary>
/// RowCount comes before ColumnCount. Swapping them here would transpose the requested table
/// without any error.
/// </summary>
public int CreateTable(int RowCount, int ColumnCount) {
   return (int)comType.InvokeMember("CreateTable", BindingFlags.InvokeMethod, null, comObject, new object[] { RowCount, ColumnCount });          
}
/// <summary>
/// Every DA-prefixed wrapper takes FileHandle as its first argument. This class neither stores nor
/// checks handles, so each call depends entirely on the value the caller supplies.
/// </summary>
public int DAAppendFile(int FileHandle) {
   return (int)comType.InvokeMember("DAAppendFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle });          
}
/// <summary>
/// PageRef follows the handle and is forwarded as an Int32 reference value, not checked here.
/// </summary>
public int DACapturePage(int FileHandle, int PageRef) {
   return (int)comType.InvokeMember("DACapturePage", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
public int DACapturePageEx(int FileHandle, int PageRef, int Options) {
   return (int)comType.InvokeMember("DACapturePageEx", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef, Options });          
}
public int DACloseFile(int FileHandle) {
   return (int)comType.InvokeMember("DACloseFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle });          
}
/// <summary>
/// After the handle come DACaptureID and DestPageRef, then the placement rectangle as left, bottom,
/// width, height. The second coordinate is Bottom here, unlike the Top used by the link and
/// annotation wrappers above.
/// </summary>
public int DADrawCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight) {
   return (int)comType.InvokeMember("DADrawCapturedPage", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, DACaptureID, DestPageRef, PntLeft, PntBottom, PntWidth, PntHeight });          
}
/// <summary>
/// Same argument layout as DADrawCapturedPage, with Angle appended as an eighth argument of type
/// Double.
/// </summary>
public int DADrawRotatedCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight, double Angle) {
   return (int)comType.InvokeMember("DADrawRotatedCapturedPage", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, DACaptureID, DestPageRef, PntLeft, PntBottom, PntWidth, PntHeight, Angle });          
}
public int DAEmbedFileStreams(int FileHandle, string RootPath) {
   return (int)comType.InvokeMember("DAEmbedFileStreams", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, RootPath });          
}
/// <summary>
/// Convert.ToString turns a null return into an empty string, and any other boxed value into its
/// string form. Text results from this wrapper are therefore never null.
/// </summary>
public string DAExtractPageText(int FileHandle, int PageRef, int Options) {
   return Convert.ToString(comType.InvokeMember("DAExtractPageText", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef, Options }));          
}
/// <summary>
/// ExtractOptions is forwarded as an Int32. Unlike DAExtractPageText, this call's result is unboxed
/// to int rather than converted to a string.
/// </summary>
public int DAExtractPageTextBlocks(int FileHandle, int PageRef, int ExtractOptions) {
   return (int)comType.InvokeMember("DAExtractPageTextBlocks", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef, ExtractOptions });          
}
/// <summary>
/// Page is forwarded as an Int32, and the integer result is returned unchanged.
/// </summary>
public int DAFindPage(int FileHandle, int Page) {
   return (int)comType.InvokeMember("DAFindPage", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, Page });          
}
public int DAGetAnnotationCount(int FileHandle, int PageRef) {
   return (int)comType.InvokeMember("DAGetAnnotationCount", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
public int DAGetFormFieldCount(int FileHandle) {
   return (int)comType.InvokeMember("DAGetFormFieldCount", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle });          
}
/// <summary>
/// Uses the same Convert.ToString path as DAExtractPageText, so a null result arrives as an empty
/// string.
/// </summary>
public string DAGetFormFieldTitle(int FileHandle, int FieldIndex) {
   return Convert.ToString(comType.InvokeMember("DAGetFormFieldTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, FieldIndex }));          
}
public string DAGetFormFieldValue(int FileHandle, int FieldIndex) {
   return Convert.ToString(comType.InvokeMember("DAGetFormFieldValue", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, FieldIndex }));          
}
/// <summary>
/// The (byte[]) cast is a reference conversion. A null result passes through as null, while a
/// returned object that is not a byte array throws InvalidCastException.
/// </summary>
public byte[] DAGetImageDataToVariant(int FileHandle, int ImageListID, int ImageIndex) {
   return (byte[])comType.InvokeMember("DAGetImageDataToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, ImageListID, ImageIndex });          
}
/// <summary>
/// The (double) unboxing cast needs a boxed Double exactly. A boxed Single or Int32 would throw
/// rather than convert, unlike the string wrappers, which go through Convert.
/// </summary>
public double DAGetImageDblProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID) {
   return (double)comType.InvokeMember("DAGetImageDblProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, ImageListID, ImageIndex, PropertyID });          
}
public int DAGetImageIntProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID) {
   return (int)comType.InvokeMember("DAGetImageIntProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, ImageListID, ImageIndex, PropertyID });          
}
public int DAGetImageListCount(int FileHandle, int ImageListID) {
   return (int)comType.InvokeMember("DAGetImageListCount", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, ImageListID });          
}
/// <summary>
/// Key is forwarded unchanged, and the result goes through Convert.ToString like the other string
/// wrappers.
/// </summary>
public string DAGetInformation(int FileHandle, string Key) {
   return Convert.ToString(comType.InvokeMember("DAGetInformation", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, Key }));          
}
public int DAGetObjectCount(int FileHandle) {
   return (int)comType.InvokeMember("DAGetObjectCount", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle });          
}
/// <summary>
/// ObjectNumber is passed as an Int32 after the handle. The result is cast to byte[] with the same
/// null-passes-through behaviour as DAGetImageDataToVariant.
/// </summary>
public byte[] DAGetObjectToVariant(int FileHandle, int ObjectNumber) {
   return (byte[])comType.InvokeMember("DAGetObjectToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, ObjectNumber });          
}
/// <summary>
/// BoxIndex and Dimension are forwarded as plain integers without range checks. The result is
/// unboxed to double.
/// </summary>
public double DAGetPageBox(int FileHandle, int PageRef, int BoxIndex, int Dimension) {
   return (double)comType.InvokeMember("DAGetPageBox", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef, BoxIndex, Dimension });          
}
public byte[] DAGetPageContentToVariant(int FileHandle, int PageRef) {
   return (byte[])comType.InvokeMember("DAGetPageContentToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
public int DAGetPageCount(int FileHandle) {
   return (int)comType.InvokeMember("DAGetPageCount", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle });          
}
/// <summary>
/// Page height is unboxed to double, so it can be combined directly with DAGetPageWidth in
/// arithmetic.
/// </summary>
public double DAGetPageHeight(int FileHandle, int PageRef) {
   return (double)comType.InvokeMember("DAGetPageHeight", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
/// <summary>
/// Returns an int list ID. It is the ImageListID the image wrappers above take as their second
/// argument.
/// </summary>
public int DAGetPageImageList(int FileHandle, int PageRef) {
   return (int)comType.InvokeMember("DAGetPageImageList", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
/// <summary>
/// Mirrors DAGetPageHeight with a different method name and the same (double) unboxing of the
/// returned value.
/// </summary>
public double DAGetPageWidth(int FileHandle, int PageRef) {
   return (double)comType.InvokeMember("DAGetPageWidth", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle, PageRef });          
}
}

}
