/*
 * Forwards PDF operations to a late-bound COM component. Each public method packs its parameters
 * into an object array in declaration order and calls InvokeMember on comType with the method's
 * own name against comObject. It then converts the boxed reply to the C# return type. These
 * methods keep no state of their own, so calls without arguments, such as the font queries, report
 * whatever the component currently holds. Apart from GetCanvasDC, numeric replies are unboxed with
 * a direct cast, which needs an exact Int32 or Double box; strings go through Convert.ToString and
 * byte arrays are cast directly. Exceptions from the call are not caught here and reach the
 * caller.
 */
namespace DebenuPDFLibraryAX1016
{
    using System;
    using System.Reflection;

    public partial class PDFLibrary
    {
        /// <summary>
        /// Passes RangeList unchanged as the only argument, so any parsing of the range text
        /// happens inside the component. The integer reply is unboxed, so a null reply throws
        /// NullReferenceException and a reply boxed as another type throws InvalidCastException.
        /// </summary>
        public int ExtractPageRanges(string RangeList)
        {
            // The name literal is bound only when the call runs, so a misspelling here fails at
            // run time rather than at compile time.
            return (int)this.comType.InvokeMember("ExtractPageRanges", BindingFlags.InvokeMethod, null, comObject, new object[] { RangeList });
        }

        /// <summary>
        /// ExtractOptions is forwarded as a boxed Int32, and no range check is done on this side.
        /// </summary>
        public int ExtractPageTextBlocks(int ExtractOptions)
        {
            return (int)this.comType.InvokeMember("ExtractPageTextBlocks", BindingFlags.InvokeMethod, null, comObject, new object[] { ExtractOptions });
        }
		
        /// <summary>
        /// StartPage and PageCount keep this order in the argument array; swapping them would pass
        /// the count as the start page without any error here.
        /// </summary>
        public int ExtractPages(int StartPage, int PageCount)
        {
            return (int)this.comType.InvokeMember("ExtractPages", BindingFlags.InvokeMethod, null, comObject, new object[] { StartPage, PageCount });
        }

        /// <summary>
        /// ListName selects which file list the component counts; an unknown name is handled
        /// entirely by the component.
        /// </summary>
        public int FileListCount(string ListName)
        {
            return (int)this.comType.InvokeMember("FileListCount", BindingFlags.InvokeMethod, null, comObject, new object[] { ListName });
        }

        /// <summary>
        /// Convert.ToString turns a null reply into an empty string, so callers never receive null
        /// from this wrapper.
        /// </summary>
        public string FileListItem(string ListName, int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("FileListItem", BindingFlags.InvokeMethod, null, comObject, new object[] { ListName, Index }));
        }

        /// <summary>
        /// An empty argument array means the member is invoked with no parameters; the result
        /// depends only on component state.
        /// </summary>
        public int FindFonts()
        {
            return (int)this.comType.InvokeMember("FindFonts", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Title is forwarded as given; the integer reply is unboxed directly, so a boxed short or
        /// long would throw InvalidCastException rather than be widened.
        /// </summary>
        public int FindFormFieldByTitle(string Title)
        {
            return (int)this.comType.InvokeMember("FindFormFieldByTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { Title });
        }

        /// <summary>
        /// Takes no arguments, so its outcome rests entirely on the document state the component
        /// already holds.
        /// </summary>
        public int FindImages()
        {
            return (int)this.comType.InvokeMember("FindImages", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// The seven values are boxed in the order Left, Top, Width, Height, HAlign, VAlign,
        /// Rotate; the four doubles and three ints must stay in that order to match the component's
        /// parameter list.
        /// </summary>
        public int FitImage(double Left, double Top, double Width, double Height, int HAlign, int VAlign, int Rotate)
        {
            // The array literal is split across two lines; its element order still matches the
            // signature.
            return (int)this.comType.InvokeMember("FitImage", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, HAlign,
                VAlign, Rotate });
        }

        /// <summary>
        /// Angle sits between the box geometry and Text in the argument array, which differs from
        /// FitTextBox, so the two calls are not interchangeable by position.
        /// </summary>
        public int FitRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, 
                                         string Text, int Options)
        {
            // For example, a call with Left 10, Top 20, Width 100, Height 50 and Angle 90 sends
            // these values as the first five array elements, in that order.
            return (int)this.comType.InvokeMember("FitRotatedTextBox", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height,
                Angle, Text, Options });
        }

        /// <summary>
        /// Six arguments go through in declaration order: four doubles, then the text, then the
        /// options integer.
        /// </summary>
        public int FitTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
        {
            return (int)this.comType.InvokeMember("FitTextBox", BindingFlags.InvokeMethod, null, comObject, new object[] { Left, Top, Width, Height, Text,
                Options });
        }

        /// <summary>
        /// Index and Options pass through as boxed Int32 values, with no check that Index lies
        /// within the annotation count.
        /// </summary>
        public int FlattenAnnot(int Index, int Options)
        {
            return (int)this.comType.InvokeMember("FlattenAnnot", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options });
        }

        /// <summary>
        /// Only the field index is forwarded; what flattening means and what a bad index does are
        /// decided by the component.
        /// </summary>
        public int FlattenFormField(int Index)
        {
            return (int)this.comType.InvokeMember("FlattenFormField", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// The count comes straight from the component; it can be paired with GetFontID(Index) on
        /// the same document state.
        /// </summary>
        public int FontCount()
        {
            return (int)this.comType.InvokeMember("FontCount", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Has no arguments, so the family reported is whichever font the component has current at
        /// the moment of the call.
        /// </summary>
        public string FontFamily()
        {
            return Convert.ToString(this.comType.InvokeMember("FontFamily", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// The int reply is passed back as the component sent it; this wrapper gives no meaning to
        /// particular values.
        /// </summary>
        public int FontHasKerning()
        {
            return (int)this.comType.InvokeMember("FontHasKerning", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// A null reply becomes an empty string through Convert.ToString.
        /// </summary>
        public string FontName()
        {
            return Convert.ToString(this.comType.InvokeMember("FontName", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// Like the other argument-free font queries, this reads component state and has no effect
        /// on this side.
        /// </summary>
        public string FontReference()
        {
            return Convert.ToString(this.comType.InvokeMember("FontReference", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// The reply must be boxed as exactly Int32; a boxed double, for instance, throws
        /// InvalidCastException when unboxed.
        /// </summary>
        public int FontSize()
        {
            return (int)this.comType.InvokeMember("FontSize", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Returns the raw integer code from the component with no mapping.
        /// </summary>
        public int FontType()
        {
            return (int)this.comType.InvokeMember("FontType", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// This count can bound loops over the Index-based form-field methods below, as long as the
        /// document in the component is not changed between calls.
        /// </summary>
        public int FormFieldCount()
        {
            return (int)this.comType.InvokeMember("FormFieldCount", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Index is forwarded unchecked; the unboxed int is returned unchanged.
        /// </summary>
        public int FormFieldHasParent(int Index)
        {
            return (int)this.comType.InvokeMember("FormFieldHasParent", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// ActionType and JavaScript are both strings, and their positions in the array must not be
        /// swapped, because binding is by position rather than by name.
        /// </summary>
        public int FormFieldJavaScriptAction(int Index, string ActionType, string JavaScript)
        {
            // The comma that leads the second line still separates ActionType from JavaScript in
            // the array.
            return (int)this.comType.InvokeMember("FormFieldJavaScriptAction", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ActionType
                , JavaScript });
        }

        /// <summary>
        /// Mirrors FormFieldJavaScriptAction in shape: index, action type string, then the link
        /// string as the third argument.
        /// </summary>
        public int FormFieldWebLinkAction(int Index, string ActionType, string Link)
        {
            return (int)this.comType.InvokeMember("FormFieldWebLinkAction", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ActionType, 
                Link });
        }

        /// <summary>
        /// ActionID is an integer handle obtained from the component, for example from
        /// GetAnnotActionID or GetFormFieldActionID.
        /// </summary>
        public int GetActionDest(int ActionID)
        {
            return (int)this.comType.InvokeMember("GetActionDest", BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID });
        }

        /// <summary>
        /// Reads the type of the same ActionID handle; a null reply comes back as an empty string.
        /// </summary>
        public string GetActionType(int ActionID)
        {
            return Convert.ToString(this.comType.InvokeMember("GetActionType", BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID }));
        }

        /// <summary>
        /// Returns the component's string reply for ActionID, converted with Convert.ToString.
        /// </summary>
        public string GetActionURL(int ActionID)
        {
            return Convert.ToString(this.comType.InvokeMember("GetActionURL", BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID }));
        }

        /// <summary>
        /// AnalysisID and AnalysisItem are forwarded in that order; this wrapper gives no meaning
        /// to either integer.
        /// </summary>
        public string GetAnalysisInfo(int AnalysisID, int AnalysisItem)
        {
            return Convert.ToString(this.comType.InvokeMember("GetAnalysisInfo", BindingFlags.InvokeMethod, null, comObject, new object[] { AnalysisID,
                AnalysisItem }));
        }

        /// <summary>
        /// The returned ID can be passed to GetActionType, GetActionURL or GetActionDest.
        /// </summary>
        public int GetAnnotActionID(int Index)
        {
            return (int)this.comType.InvokeMember("GetAnnotActionID", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Reads a double property chosen by Tag; the reply must be boxed as Double, so a component
        /// reply boxed as Int32 throws InvalidCastException here.
        /// </summary>
        public double GetAnnotDblProperty(int Index, int Tag)
        {
            return (double)this.comType.InvokeMember("GetAnnotDblProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag });
        }

        /// <summary>
        /// Returns an integer handle that GetDestPage, GetDestType and GetDestValue accept as
        /// DestID.
        /// </summary>
        public int GetAnnotDest(int Index)
        {
            return (int)this.comType.InvokeMember("GetAnnotDest", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Index and Options are both boxed ints; the file name reply goes through
        /// Convert.ToString.
        /// </summary>
        public string GetAnnotEmbeddedFileName(int Index, int Options)
        {
            return Convert.ToString(this.comType.InvokeMember("GetAnnotEmbeddedFileName", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                Options }));
        }

        /// <summary>
        /// FileName is the third argument; writing the file is left entirely to the component, and
        /// only its int status comes back.
        /// </summary>
        public int GetAnnotEmbeddedFileToFile(int Index, int Options, string FileName)
        {
            return (int)this.comType.InvokeMember("GetAnnotEmbeddedFileToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options, 
                FileName });
        }

        /// <summary>
        /// Same argument pair as GetAnnotEmbeddedFileName, but the reply is the file content as a
        /// string.
        /// </summary>
        public string GetAnnotEmbeddedFileToString(int Index, int Options)
        {
            // The leading comma on this line still separates Index from Options.
            return Convert.ToString(this.comType.InvokeMember("GetAnnotEmbeddedFileToString", BindingFlags.InvokeMethod, null, comObject, new object[] { Index
                , Options }));
        }

        /// <summary>
        /// Integer counterpart of GetAnnotDblProperty and GetAnnotStrProperty, using the same Index
        /// and Tag pair.
        /// </summary>
        public int GetAnnotIntProperty(int Index, int Tag)
        {
            return (int)this.comType.InvokeMember("GetAnnotIntProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag });
        }

        /// <summary>
        /// The count bounds the QuadNumber argument of GetAnnotQuadPoints for the same annotation.
        /// </summary>
        public int GetAnnotQuadCount(int Index)
        {
            return (int)this.comType.InvokeMember("GetAnnotQuadCount", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Three ints select annotation, quad and point; each call returns one double, so reading a
        /// whole quad takes one call per point.
        /// </summary>
        public double GetAnnotQuadPoints(int Index, int QuadNumber, int PointNumber)
        {
            return (double)this.comType.InvokeMember("GetAnnotQuadPoints", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, QuadNumber, 
                PointNumber });
        }

        /// <summary>
        /// The sound is written by the component to SoundFileName; only the integer result is
        /// returned here.
        /// </summary>
        public int GetAnnotSoundToFile(int Index, int Options, string SoundFileName)
        {
            return (int)this.comType.InvokeMember("GetAnnotSoundToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options, 
                SoundFileName });
        }

        /// <summary>
        /// String form of the same sound data; a null reply becomes an empty string.
        /// </summary>
        public string GetAnnotSoundToString(int Index, int Options)
        {
            return Convert.ToString(this.comType.InvokeMember("GetAnnotSoundToString", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                Options }));
        }

        /// <summary>
        /// String counterpart of the Tag-based annotation property readers.
        /// </summary>
        public string GetAnnotStrProperty(int Index, int Tag)
        {
            return Convert.ToString(this.comType.InvokeMember("GetAnnotStrProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                Tag }));
        }

        /// <summary>
        /// NominalWidth, Text and Barcode are sent as a double, a string and an int, in that order;
        /// the width comes back as a Double box.
        /// </summary>
        public double GetBarcodeWidth(double NominalWidth, string Text, int Barcode)
        {
            return (double)this.comType.InvokeMember("GetBarcodeWidth", BindingFlags.InvokeMethod, null, comObject, new object[] { NominalWidth, Text, 
                Barcode });
        }

        /// <summary>
        /// Argument-free string query on component state.
        /// </summary>
        public string GetBaseURL()
        {
            return Convert.ToString(this.comType.InvokeMember("GetBaseURL", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// CSDictID is an integer handle; the reply is unboxed directly to int.
        /// </summary>
        public int GetCSDictEPSG(int CSDictID)
        {
            return (int)this.comType.InvokeMember("GetCSDictEPSG", BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID });
        }

        /// <summary>
        /// Reads the type code of the same CSDictID handle used by GetCSDictEPSG and GetCSDictWKT.
        /// </summary>
        public int GetCSDictType(int CSDictID)
        {
            return (int)this.comType.InvokeMember("GetCSDictType", BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID });
        }

        /// <summary>
        /// Text form of the same handle's data, converted with Convert.ToString.
        /// </summary>
        public string GetCSDictWKT(int CSDictID)
        {
            return Convert.ToString(this.comType.InvokeMember("GetCSDictWKT", BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID }));
        }

        /// <summary>
        /// The component returns the handle as a boxed integer (int or long), which is widened to
        /// long and wrapped in an IntPtr.
        /// </summary>
        public IntPtr GetCanvasDC(int CanvasWidth, int CanvasHeight)
        {
            // For example, a boxed Int32 1234 becomes 1234L and then IntPtr 1234. In a 32-bit
            // process, the IntPtr constructor throws OverflowException for a long outside the
            // 32-bit range.
            return new IntPtr(Convert.ToInt64(this.comType.InvokeMember("GetCanvasDC", BindingFlags.InvokeMethod, null, comObject, new object[] { CanvasWidth, CanvasHeight })));
        }

        /// <summary>
        /// Unlike GetCanvasDC, the reply is unboxed directly to int, so here it must be boxed as
        /// exactly Int32, and ReferenceDC is sent as an int.
        /// </summary>
        public int GetCanvasDCEx(int CanvasWidth, int CanvasHeight, int ReferenceDC)
        {
            return (int)this.comType.InvokeMember("GetCanvasDCEx", BindingFlags.InvokeMethod, null, comObject, new object[] { CanvasWidth, CanvasHeight,
                ReferenceDC });
        }

        /// <summary>
        /// Key is forwarded unchanged; an absent key is reported however the component chooses,
        /// then converted with Convert.ToString.
        /// </summary>
        public string GetCatalogInformation(string Key)
        {
            return Convert.ToString(this.comType.InvokeMember("GetCatalogInformation", BindingFlags.InvokeMethod, null, comObject, new object[] { Key }));
        }

        /// <summary>
        /// A direct reference cast: a null reply gives null, and a reply that is not a byte array,
        /// such as an object array, throws InvalidCastException.
        /// </summary>
        public byte[] GetContentStreamToVariant()
        {
            return (byte[])this.comType.InvokeMember("GetContentStreamToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Same shape as GetCatalogInformation: one string key in, one converted string out.
        /// </summary>
        public string GetCustomInformation(string Key)
        {
            return Convert.ToString(this.comType.InvokeMember("GetCustomInformation", BindingFlags.InvokeMethod, null, comObject, new object[] { Key }));
        }

        /// <summary>
        /// Location is an integer selector; the keys come back as one string, and any splitting is
        /// left to the caller.
        /// </summary>
        public string GetCustomKeys(int Location)
        {
            return Convert.ToString(this.comType.InvokeMember("GetCustomKeys", BindingFlags.InvokeMethod, null, comObject, new object[] { Location }));
        }

        /// <summary>
        /// Takes no document argument; the reply is converted with Convert.ToString.
        /// </summary>
        public string GetDefaultPrinterName()
        {
            return Convert.ToString(this.comType.InvokeMember("GetDefaultPrinterName", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// DestID handles come from GetActionDest or GetAnnotDest.
        /// </summary>
        public string GetDestName(int DestID)
        {
            return Convert.ToString(this.comType.InvokeMember("GetDestName", BindingFlags.InvokeMethod, null, comObject, new object[] { DestID }));
        }

        /// <summary>
        /// Unboxed directly, so the reply must be boxed as exactly Int32.
        /// </summary>
        public int GetDestPage(int DestID)
        {
            return (int)this.comType.InvokeMember("GetDestPage", BindingFlags.InvokeMethod, null, comObject, new object[] { DestID });
        }

        /// <summary>
        /// Returns the raw type code for DestID with no translation.
        /// </summary>
        public int GetDestType(int DestID)
        {
            return (int)this.comType.InvokeMember("GetDestType", BindingFlags.InvokeMethod, null, comObject, new object[] { DestID });
        }

        /// <summary>
        /// ValueKey chooses which double is read for DestID; one call returns one value.
        /// </summary>
        public double GetDestValue(int DestID, int ValueKey)
        {
            return (double)this.comType.InvokeMember("GetDestValue", BindingFlags.InvokeMethod, null, comObject, new object[] { DestID, ValueKey });
        }

        /// <summary>
        /// ActionType is forwarded unchanged to select the script.
        /// </summary>
        public string GetDocJavaScript(string ActionType)
        {
            return Convert.ToString(this.comType.InvokeMember("GetDocJavaScript", BindingFlags.InvokeMethod, null, comObject, new object[] { ActionType }));
        }

        /// <summary>
        /// Argument-free query; a null reply becomes an empty string.
        /// </summary>
        public string GetDocumentFileName()
        {
            return Convert.ToString(this.comType.InvokeMember("GetDocumentFileName", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// The size comes back as Int32, so the component must box it as Int32, not as a 64-bit
        /// value.
        /// </summary>
        public int GetDocumentFileSize()
        {
            return (int)this.comType.InvokeMember("GetDocumentFileSize", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Maps an Index to the component's document ID integer.
        /// </summary>
        public int GetDocumentID(int Index)
        {
            return (int)this.comType.InvokeMember("GetDocumentID", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Part and Options are both forwarded as ints, in that order.
        /// </summary>
        public string GetDocumentIdentifier(int Part, int Options)
        {
            return Convert.ToString(this.comType.InvokeMember("GetDocumentIdentifier", BindingFlags.InvokeMethod, null, comObject, new object[] { Part, 
                Options }));
        }

        /// <summary>
        /// Returns the metadata text exactly as the component gives it, after Convert.ToString.
        /// </summary>
        public string GetDocumentMetadata()
        {
            return Convert.ToString(this.comType.InvokeMember("GetDocumentMetadata", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// Returns the component's int reply without interpreting it.
        /// </summary>
        public int GetDocumentRepaired()
        {
            return (int)this.comType.InvokeMember("GetDocumentRepaired", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// The resource list arrives as a single string.
        /// </summary>
        public string GetDocumentResourceList()
        {
            return Convert.ToString(this.comType.InvokeMember("GetDocumentResourceList", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// Index and FileName are forwarded in that order; writing the file happens inside the
        /// component.
        /// </summary>
        public int GetEmbeddedFileContentToFile(int Index, string FileName)
        {
            // The closing brace of the argument array starts this continuation line.
            return (int)this.comType.InvokeMember("GetEmbeddedFileContentToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, FileName
                });
        }

        /// <summary>
        /// Byte-array counterpart of GetEmbeddedFileContentToFile; a null reply passes through as
        /// null.
        /// </summary>
        public byte[] GetEmbeddedFileContentToVariant(int Index)
        {
            return (byte[])this.comType.InvokeMember("GetEmbeddedFileContentToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Maps an embedded file Index to its integer ID.
        /// </summary>
        public int GetEmbeddedFileID(int Index)
        {
            return (int)this.comType.InvokeMember("GetEmbeddedFileID", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Integer property chosen by Tag for the embedded file at Index.
        /// </summary>
        public int GetEmbeddedFileIntProperty(int Index, int Tag)
        {
            return (int)this.comType.InvokeMember("GetEmbeddedFileIntProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag });
        }

        /// <summary>
        /// String form of the Tag-based embedded file property.
        /// </summary>
        public string GetEmbeddedFileStrProperty(int Index, int Tag)
        {
            return Convert.ToString(this.comType.InvokeMember("GetEmbeddedFileStrProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index
                , Tag }));
        }

        /// <summary>
        /// Argument-free string query on the open document's state inside the component.
        /// </summary>
        public string GetEncryptionFingerprint()
        {
            return Convert.ToString(this.comType.InvokeMember("GetEncryptionFingerprint", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
        }

        /// <summary>
        /// Takes a file name and password instead of working on the document the component has
        /// loaded; both strings are forwarded unchanged.
        /// </summary>
        public string GetFileMetadata(string InputFileName, string Password)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFileMetadata", BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName,
                Password }));
        }

        /// <summary>
        /// OutlineID is a handle, and the reply is another outline handle, so outlines are walked
        /// by chaining calls that start from GetFirstOutline.
        /// </summary>
        public int GetFirstChildOutline(int OutlineID)
        {
            return (int)this.comType.InvokeMember("GetFirstChildOutline", BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID });
        }

        /// <summary>
        /// Entry point for outline traversal; its result feeds GetFirstChildOutline.
        /// </summary>
        public int GetFirstOutline()
        {
            return (int)this.comType.InvokeMember("GetFirstOutline", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Reports on the component's current font, because no font is named in the call.
        /// </summary>
        public int GetFontEncoding()
        {
            return (int)this.comType.InvokeMember("GetFontEncoding", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// FontFlagItemID picks which flag is read; the reply is the raw int.
        /// </summary>
        public int GetFontFlags(int FontFlagItemID)
        {
            return (int)this.comType.InvokeMember("GetFontFlags", BindingFlags.InvokeMethod, null, comObject, new object[] { FontFlagItemID });
        }

        /// <summary>
        /// The returned ID refers to the font at Index in the range counted by FontCount.
        /// </summary>
        public int GetFontID(int Index)
        {
            return (int)this.comType.InvokeMember("GetFontID", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Argument-free query on the current font.
        /// </summary>
        public int GetFontIsEmbedded()
        {
            return (int)this.comType.InvokeMember("GetFontIsEmbedded", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// Same pattern as GetFontIsEmbedded: the current font, with the int reply returned as
        /// given.
        /// </summary>
        public int GetFontIsSubsetted()
        {
            return (int)this.comType.InvokeMember("GetFontIsSubsetted", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// MetricType picks the metric; the value must come back boxed as Int32.
        /// </summary>
        public int GetFontMetrics(int MetricType)
        {
            return (int)this.comType.InvokeMember("GetFontMetrics", BindingFlags.InvokeMethod, null, comObject, new object[] { MetricType });
        }

        /// <summary>
        /// Reports the current font's object number as an int.
        /// </summary>
        public int GetFontObjectNumber()
        {
            return (int)this.comType.InvokeMember("GetFontObjectNumber", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }

        /// <summary>
        /// TriggerEvent is a string that chooses which action ID is returned for the field at
        /// Index.
        /// </summary>
        public int GetFormFieldActionID(int Index, string TriggerEvent)
        {
            return (int)this.comType.InvokeMember("GetFormFieldActionID", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, TriggerEvent
                });
        }

        /// <summary>
        /// Returns the raw alignment code for the field at Index.
        /// </summary>
        public int GetFormFieldAlignment(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldAlignment", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// The flags come back as one int; decoding the bits is left to the caller.
        /// </summary>
        public int GetFormFieldAnnotFlags(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldAnnotFlags", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// ColorComponent selects one channel, so reading a full colour takes one call per
        /// component.
        /// </summary>
        public double GetFormFieldBackgroundColor(int Index, int ColorComponent)
        {
            return (double)this.comType.InvokeMember("GetFormFieldBackgroundColor", BindingFlags.InvokeMethod, null, comObject, new object[] { Index,
                ColorComponent });
        }

        /// <summary>
        /// Read this before the per-component colour values, to learn how many components are
        /// meaningful.
        /// </summary>
        public int GetFormFieldBackgroundColorType(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldBackgroundColorType", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Per-component border colour read, with the same shape as GetFormFieldBackgroundColor.
        /// </summary>
        public double GetFormFieldBorderColor(int Index, int ColorComponent)
        {
            return (double)this.comType.InvokeMember("GetFormFieldBorderColor", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                ColorComponent });
        }

        /// <summary>
        /// Type code for the border colour, unboxed directly to int.
        /// </summary>
        public int GetFormFieldBorderColorType(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldBorderColorType", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// PropKey selects the border property, and the reply is a boxed Double.
        /// </summary>
        public double GetFormFieldBorderProperty(int Index, int PropKey)
        {
            return (double)this.comType.InvokeMember("GetFormFieldBorderProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                PropKey });
        }

        /// <summary>
        /// Returns the style code for the field at Index.
        /// </summary>
        public int GetFormFieldBorderStyle(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldBorderStyle", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Edge selects which side of the field's bounds is returned; each edge needs its own call.
        /// </summary>
        public double GetFormFieldBound(int Index, int Edge)
        {
            return (double)this.comType.InvokeMember("GetFormFieldBound", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Edge });
        }

        /// <summary>
        /// A null reply becomes an empty string.
        /// </summary>
        public string GetFormFieldCaption(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldCaption", BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
        }

        /// <summary>
        /// Returns the check style code unchanged.
        /// </summary>
        public int GetFormFieldCheckStyle(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldCheckStyle", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Title of the field at Index as the component reports it, converted to string.
        /// </summary>
        public string GetFormFieldChildTitle(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldChildTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { Index 
                }));
        }

        /// <summary>
        /// Returns the raw choice type code.
        /// </summary>
        public int GetFormFieldChoiceType(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldChoiceType", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Per-component text colour read; the reply must be a boxed Double.
        /// </summary>
        public double GetFormFieldColor(int Index, int ColorComponent)
        {
            return (double)this.comType.InvokeMember("GetFormFieldColor", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ColorComponent
                });
        }

        /// <summary>
        /// Returns the comb setting as a raw int.
        /// </summary>
        public int GetFormFieldComb(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldComb", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Default value text, converted with Convert.ToString.
        /// </summary>
        public string GetFormFieldDefaultValue(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldDefaultValue", BindingFlags.InvokeMethod, null, comObject, new object[] { Index
                }));
        }

        /// <summary>
        /// Description text for the field at Index.
        /// </summary>
        public string GetFormFieldDescription(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldDescription", BindingFlags.InvokeMethod, null, comObject, new object[] { Index
                }));
        }

        /// <summary>
        /// The flags come back as one int; decoding the bits is left to the caller.
        /// </summary>
        public int GetFormFieldFlags(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldFlags", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// The trailing parenthesis on the next line closes Convert.ToString, not InvokeMember.
        /// </summary>
        public string GetFormFieldFontName(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldFontName", BindingFlags.InvokeMethod, null, comObject, new object[] { Index })
                );
        }

        /// <summary>
        /// ActionType selects which script is read for the field.
        /// </summary>
        public string GetFormFieldJavaScript(int Index, string ActionType)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldJavaScript", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                ActionType }));
        }

        /// <summary>
        /// The count bounds SubIndex in GetFormFieldKidTempIndex for the same Index.
        /// </summary>
        public int GetFormFieldKidCount(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldKidCount", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Index and SubIndex pass in that order; the reply is an index that the other Index-based
        /// methods can take.
        /// </summary>
        public int GetFormFieldKidTempIndex(int Index, int SubIndex)
        {
            return (int)this.comType.InvokeMember("GetFormFieldKidTempIndex", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, SubIndex
                });
        }

        /// <summary>
        /// Returns the maximum length as the component reports it.
        /// </summary>
        public int GetFormFieldMaxLen(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldMaxLen", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Returns the component's int reply for the field at Index unchanged.
        /// </summary>
        public int GetFormFieldNoExport(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldNoExport", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Returns the page number the component associates with the field at Index.
        /// </summary>
        public int GetFormFieldPage(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldPage", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Returns the component's int reply for the field at Index unchanged.
        /// </summary>
        public int GetFormFieldPrintable(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldPrintable", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Returns the component's int reply for the field at Index unchanged.
        /// </summary>
        public int GetFormFieldReadOnly(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldReadOnly", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Returns the component's int reply for the field at Index unchanged.
        /// </summary>
        public int GetFormFieldRequired(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldRequired", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Key selects the rich-text entry; the reply goes through Convert.ToString.
        /// </summary>
        public string GetFormFieldRichTextString(int Index, string Key)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldRichTextString", BindingFlags.InvokeMethod, null, comObject, new object[] { 
                Index, Key }));
        }

        /// <summary>
        /// The rotation is unboxed as Int32, not as a double.
        /// </summary>
        public int GetFormFieldRotation(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldRotation", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// The count bounds SubIndex in GetFormFieldSubDisplayName and GetFormFieldSubName.
        /// </summary>
        public int GetFormFieldSubCount(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldSubCount", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Index and SubIndex are passed in that order.
        /// </summary>
        public string GetFormFieldSubDisplayName(int Index, int SubIndex)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldSubDisplayName", BindingFlags.InvokeMethod, null, comObject, new object[] { 
                Index, SubIndex }));
        }

        /// <summary>
        /// Companion to GetFormFieldSubDisplayName with the same argument pair.
        /// </summary>
        public string GetFormFieldSubName(int Index, int SubIndex)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldSubName", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                SubIndex }));
        }

        /// <summary>
        /// ActionType selects the submit action whose string is returned.
        /// </summary>
        public string GetFormFieldSubmitActionString(int Index, string ActionType)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldSubmitActionString", BindingFlags.InvokeMethod, null, comObject, new object[] { 
                Index, ActionType }));
        }

        /// <summary>
        /// Tab order as the component reports it, without the Options argument of
        /// GetFormFieldTabOrderEx.
        /// </summary>
        public int GetFormFieldTabOrder(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldTabOrder", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Same query as GetFormFieldTabOrder, with an extra Options int sent as the second
        /// argument.
        /// </summary>
        public int GetFormFieldTabOrderEx(int Index, int Options)
        {
            return (int)this.comType.InvokeMember("GetFormFieldTabOrderEx", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options });
        }

        /// <summary>
        /// ValueKey selects which text flag value is returned for the field.
        /// </summary>
        public int GetFormFieldTextFlags(int Index, int ValueKey)
        {
            return (int)this.comType.InvokeMember("GetFormFieldTextFlags", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ValueKey });
        }

        /// <summary>
        /// The size comes back as a Double box, unlike most field readers here, which return int.
        /// </summary>
        public double GetFormFieldTextSize(int Index)
        {
            return (double)this.comType.InvokeMember("GetFormFieldTextSize", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// The title string returned here can be passed to FindFormFieldByTitle or
        /// GetFormFieldValueByTitle.
        /// </summary>
        public string GetFormFieldTitle(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
        }

        /// <summary>
        /// Returns the raw type code for the field at Index.
        /// </summary>
        public int GetFormFieldType(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldType", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// Value text for the field at Index, converted with Convert.ToString.
        /// </summary>
        public string GetFormFieldValue(int Index)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldValue", BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
        }

        /// <summary>
        /// Looks up the value by title instead of by index; matching the title is done by the
        /// component.
        /// </summary>
        public string GetFormFieldValueByTitle(string Title)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldValueByTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { Title }
                ));
        }

        /// <summary>
        /// Returns the component's int reply for the field at Index unchanged.
        /// </summary>
        public int GetFormFieldVisible(int Index)
        {
            return (int)this.comType.InvokeMember("GetFormFieldVisible", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }

        /// <summary>
        /// ActionType selects which web link is returned.
        /// </summary>
        public string GetFormFieldWebLink(int Index, string ActionType)
        {
            return Convert.ToString(this.comType.InvokeMember("GetFormFieldWebLink", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, 
                ActionType }));
        }

        /// <summary>
        /// Argument-free count of form fonts; the reply must be boxed as exactly Int32.
        /// </summary>
        public int GetFormFontCount()
        {
            return (int)this.comType.InvokeMember("GetFormFontCount", BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
    }
}
