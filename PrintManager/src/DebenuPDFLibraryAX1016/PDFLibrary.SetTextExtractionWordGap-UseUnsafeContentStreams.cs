/*
 * Thin C# wrappers over a late-bound COM object for PDF work. Each method passes its own name as a
 * string to comType.InvokeMember with BindingFlags.InvokeMethod and comObject as the target, along
 * with its arguments boxed into an object array in parameter order, and then unboxes the result as
 * an int. Binding happens by name at run time, so the compiler checks neither the member name nor
 * the number or types of arguments. The methods share only comObject and comType, both of which
 * must be set before any call; none of them keeps state of its own.
 */
using System;
using System.Reflection;

namespace DebenuPDFLibraryAX1016
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// The result is cast straight to int, so if the COM call returns null the unboxing throws
        /// NullReferenceException, and if it returns a boxed value of another type it throws
        /// InvalidCastException, instead of producing a code.
        /// </summary>
        public int SetTextExtractionWordGap(double NewWordGap)
        {
            return (int)this.comType.InvokeMember("SetTextExtractionWordGap",
                BindingFlags.InvokeMethod, null, comObject, new object[] { NewWordGap });
        }
        /// <summary>
        /// Highlight is passed as an int, not a bool, so the caller chooses the numeric value; the
        /// wrapper does not check it.
        /// </summary>
        public int SetTextHighlight(int Highlight)
        {
            return (int)this.comType.InvokeMember("SetTextHighlight",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Highlight });
        }
        /// <summary>
        /// The channels are sent in the order Red, Green, Blue; for example, a call with (1, 0, 0)
        /// builds new object[] { 1.0, 0.0, 0.0 }, because the int literals are converted to double
        /// at the call site.
        /// </summary>
        public int SetTextHighlightColor(double Red, double Green, double Blue)
        {
            return (int)this.comType.InvokeMember("SetTextHighlightColor",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Red, Green, Blue });
        }
        /// <summary>
        /// Four doubles in C, M, Y, K order; binding is positional, so swapping array entries would
        /// quietly send values to the wrong channels.
        /// </summary>
        public int SetTextHighlightColorCMYK(double C, double M, double Y, double K)
        {
            return (int)this.comType.InvokeMember("SetTextHighlightColorCMYK",
                BindingFlags.InvokeMethod, null, comObject, new object[] { C, M, Y, K });
        }
        /// <summary>
        /// ColorName is passed as given; a null name becomes a null element of the argument array
        /// rather than being left out.
        /// </summary>
        public int SetTextHighlightColorSep(string ColorName, double Tint)
        {
            return (int)this.comType.InvokeMember("SetTextHighlightColorSep",
                BindingFlags.InvokeMethod, null, comObject, new object[] { ColorName, Tint });
        }
        public int SetTextMode(int TextMode)
        {
            return (int)this.comType.InvokeMember("SetTextMode",
                BindingFlags.InvokeMethod, null, comObject, new object[] { TextMode });
        }
        public int SetTextRise(double Rise)
        {
            return (int)this.comType.InvokeMember("SetTextRise",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Rise });
        }
        /// <summary>
        /// ScalePercentage is forwarded unchanged; the wrapper does no scaling, conversion or range
        /// check.
        /// </summary>
        public int SetTextScaling(double ScalePercentage)
        {
            return (int)this.comType.InvokeMember("SetTextScaling",
                BindingFlags.InvokeMethod, null, comObject, new object[] { ScalePercentage });
        }
        public int SetTextShader(string ShaderName)
        {
            return (int)this.comType.InvokeMember("SetTextShader",
                BindingFlags.InvokeMethod, null, comObject, new object[] { ShaderName });
        }
        public int SetTextSize(double TextSize)
        {
            return (int)this.comType.InvokeMember("SetTextSize",
                BindingFlags.InvokeMethod, null, comObject, new object[] { TextSize });
        }
        public int SetTextSpacing(double Spacing)
        {
            return (int)this.comType.InvokeMember("SetTextSpacing",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Spacing });
        }
        public int SetTextUnderline(int Underline)
        {
            return (int)this.comType.InvokeMember("SetTextUnderline",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Underline });
        }
        /// <summary>
        /// The underline setters follow the highlight setters: the RGB, CMYK and separation
        /// variants each forward their arguments in the same order as their parameters.
        /// </summary>
        public int SetTextUnderlineColor(double Red, double Green, double Blue)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineColor",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Red, Green, Blue });
        }
        public int SetTextUnderlineColorCMYK(double C, double M, double Y, double K)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineColorCMYK",
                BindingFlags.InvokeMethod, null, comObject, new object[] { C, M, Y, K });
        }
        public int SetTextUnderlineColorSep(string ColorName, double Tint)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineColorSep",
                BindingFlags.InvokeMethod, null, comObject, new object[] { ColorName, Tint });
        }
        /// <summary>
        /// The argument array mixes a string and a boxed double, so the two cannot be swapped
        /// without the COM side receiving mismatched types.
        /// </summary>
        public int SetTextUnderlineCustomDash(string DashPattern, double DashPhase)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineCustomDash",
                BindingFlags.InvokeMethod, null, comObject, new object[] { DashPattern, DashPhase });
        }
        public int SetTextUnderlineDash(double DashOn, double DashOff)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineDash",
                BindingFlags.InvokeMethod, null, comObject, new object[] { DashOn, DashOff });
        }
        public int SetTextUnderlineDistance(double UnderlineDistance)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineDistance",
                BindingFlags.InvokeMethod, null, comObject, new object[] { UnderlineDistance });
        }
        public int SetTextUnderlineWidth(double UnderlineWidth)
        {
            return (int)this.comType.InvokeMember("SetTextUnderlineWidth",
                BindingFlags.InvokeMethod, null, comObject, new object[] { UnderlineWidth });
        }
        public int SetTextWordSpacing(double WordSpacing)
        {
            return (int)this.comType.InvokeMember("SetTextWordSpacing",
                BindingFlags.InvokeMethod, null, comObject, new object[] { WordSpacing });
        }
        public int SetTransparency(int Transparency)
        {
            return (int)this.comType.InvokeMember("SetTransparency",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Transparency });
        }
        /// <summary>
        /// Option and NewValue are both ints, so the compiler cannot catch them being swapped; only
        /// their position in the array tells the COM method which is which.
        /// </summary>
        public int SetViewerPreferences(int Option, int NewValue)
        {
            return (int)this.comType.InvokeMember("SetViewerPreferences",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Option, NewValue });
        }
        /// <summary>
        /// Every XFA field method takes the field name first, followed by the value or values to
        /// set.
        /// </summary>
        public int SetXFAFormFieldAccess(string XFAFieldName, int NewAccess)
        {
            return (int)this.comType.InvokeMember("SetXFAFormFieldAccess",
                BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName, NewAccess });
        }
        /// <summary>
        /// Four arguments: the field name, then Red, Green and Blue as doubles.
        /// </summary>
        public int SetXFAFormFieldBorderColor(string XFAFieldName, double Red, double Green, double Blue)
        {
            return (int)this.comType.InvokeMember("SetXFAFormFieldBorderColor",
                BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName, Red, Green, Blue });
        }
        public int SetXFAFormFieldBorderPresence(string XFAFieldName, int NewPresence)
        {
            return (int)this.comType.InvokeMember("SetXFAFormFieldBorderPresence",
                BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName, NewPresence });
        }
        public int SetXFAFormFieldBorderWidth(string XFAFieldName, double BorderWidth)
        {
            return (int)this.comType.InvokeMember("SetXFAFormFieldBorderWidth",
                BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName, BorderWidth });
        }
        public int SetXFAFormFieldValue(string XFAFieldName, string NewValue)
        {
            return (int)this.comType.InvokeMember("SetXFAFormFieldValue",
                BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName, NewValue });
        }
        public int SetXFAFromString(string Source, int Options)
        {
            return (int)this.comType.InvokeMember("SetXFAFromString",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Source, Options });
        }
        /// <summary>
        /// Three arguments, in the order name, setting, value; the two ints can be swapped without
        /// a compile error.
        /// </summary>
        public int SetupCustomPrinter(string CustomPrinterName, int Setting, int NewValue)
        {
            return (int)this.comType.InvokeMember("SetupCustomPrinter",
                BindingFlags.InvokeMethod, null, comObject, new object[] { CustomPrinterName, Setting, NewValue });
        }
        /// <summary>
        /// Nine strings passed by position; swapping any two, such as OutputFileName and
        /// PFXFileName, compiles without error because they share the type string.
        /// </summary>
        public int SignFile(string InputFileName, string OpenPassword, string SignatureFieldName, string OutputFileName, string PFXFileName, string PFXPassword, string Reason, string Location, string ContactInfo)
        {
            return (int)this.comType.InvokeMember("SignFile",
                BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName, OpenPassword, SignatureFieldName, OutputFileName, PFXFileName, PFXPassword, Reason, Location, ContactInfo });
        }
        public int SplitPageText(int Options)
        {
            return (int)this.comType.InvokeMember("SplitPageText",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Options });
        }
        public int StartPath(double StartX, double StartY)
        {
            return (int)this.comType.InvokeMember("StartPath",
                BindingFlags.InvokeMethod, null, comObject, new object[] { StartX, StartY });
        }
        public int StoreCustomDataFromFile(string Key, string FileName, int Location, int Options)
        {
            return (int)this.comType.InvokeMember("StoreCustomDataFromFile",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Key, FileName, Location, Options });
        }
        /// <summary>
        /// NewValue goes into the argument array as the byte array reference itself; marshaling it
        /// to the COM side is left to the late-binding layer.
        /// </summary>
        public int StoreCustomDataFromVariant(string Key, byte[] NewValue, int Location, int Options)
        {
            return (int)this.comType.InvokeMember("StoreCustomDataFromVariant",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Key, NewValue, Location, Options });
        }
        /// <summary>
        /// Takes no arguments: InvokeMember gets null instead of an array, which it treats as a
        /// call with no parameters.
        /// </summary>
        public int TestTempPath()
        {
            return (int)this.comType.InvokeMember("TestTempPath",
                BindingFlags.InvokeMethod, null, comObject, null);
        }
        public int TransformFile(string InputFileName, string Password, string OutputFileName, int TransformType, int Options)
        {
            return (int)this.comType.InvokeMember("TransformFile",
                BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName, Password, OutputFileName, TransformType, Options });
        }
        /// <summary>
        /// LicenseKey is passed through unchanged; the wrapper neither stores nor checks it.
        /// </summary>
        public int UnlockKey(string LicenseKey)
        {
            return (int)this.comType.InvokeMember("UnlockKey",
                BindingFlags.InvokeMethod, null, comObject, new object[] { LicenseKey });
        }
        /// <summary>
        /// Like TestTempPath, this is called with a null argument array and its result is unboxed
        /// as an int.
        /// </summary>
        public int Unlocked()
        {
            return (int)this.comType.InvokeMember("Unlocked",
                BindingFlags.InvokeMethod, null, comObject, null);
        }
        /// <summary>
        /// Index is forwarded as an int without a range check, so only the COM side deals with an
        /// index that is out of range.
        /// </summary>
        public int UpdateAndFlattenFormField(int Index)
        {
            return (int)this.comType.InvokeMember("UpdateAndFlattenFormField",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }
        /// <summary>
        /// As with UpdateAndFlattenFormField, the index goes through unchecked.
        /// </summary>
        public int UpdateAppearanceStream(int Index)
        {
            return (int)this.comType.InvokeMember("UpdateAppearanceStream",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
        }
        public int UpdateTrueTypeSubsettedFont(string SubsetChars)
        {
            return (int)this.comType.InvokeMember("UpdateTrueTypeSubsettedFont",
                BindingFlags.InvokeMethod, null, comObject, new object[] { SubsetChars });
        }
        public int UseKerning(int Kern)
        {
            return (int)this.comType.InvokeMember("UseKerning",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Kern });
        }
        /// <summary>
        /// SafetyLevel is forwarded as an int; as with every wrapper here, its meaning and valid
        /// values are defined only by the COM object.
        /// </summary>
        public int UseUnsafeContentStreams(int SafetyLevel)
        {
            return (int)this.comType.InvokeMember("UseUnsafeContentStreams",
                BindingFlags.InvokeMethod, null, comObject, new object[] { SafetyLevel });
        }
    }
}
