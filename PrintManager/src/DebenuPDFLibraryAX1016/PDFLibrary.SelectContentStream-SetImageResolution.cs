/*
 * Forwards a block of PDF library calls to a COM object through late binding. Each public method
 * packs its parameters, in declaration order, into an object array and calls Type.InvokeMember on
 * the shared comType field, with comObject as the target and the method's own name as the member
 * name. The boxed result is unboxed straight to int and returned. The wrapper keeps no state of
 * its own, so any effect one call has on a later one, such as a Select call followed by a Selected
 * call, happens inside comObject. Both fields must be non-null before any method here runs.
 * Failures surface as exceptions from InvokeMember or from the int cast, not as codes made up in
 * C#.
 */
using System;
using System.Windows.Forms;

namespace DebenuPDFLibraryAX1016
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// Sets the pattern every method below repeats. The string given to InvokeMember is
        /// resolved by name at run time, so it must match the COM member exactly. A misspelled name
        /// still compiles and fails only when this method is called.
        /// </summary>
        public int SelectContentStream(int NewIndex)
        {
            // Null as the binder means the default binder is used, and NewIndex is boxed as an
            // Int32 in a one-element array. The leading (int) is an unboxing cast. If the COM
            // member returns a value boxed as another type, such as Int16 or Double, it throws
            // InvalidCastException instead of converting. A null result throws
            // NullReferenceException.
            return (int)comType.InvokeMember("SelectContentStream",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { NewIndex });
        }

        /// <summary>
        /// DocumentID goes through without any range or existence check in C#. Whatever validation
        /// applies, and what the returned int means, are decided by comObject.
        /// </summary>
        public int SelectDocument(int DocumentID)
        {
            // An error raised inside the COM member reaches the caller as an exception out of
            // InvokeMember, usually a TargetInvocationException wrapping a COMException, rather
            // than as a return value.
            return (int)comType.InvokeMember("SelectDocument",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { DocumentID });
        }

        /// <summary>
        /// Like the other Select methods, this changes nothing in the wrapper itself. A later
        /// SelectedFont call goes to the same comObject, so any link between the two is kept there.
        /// </summary>
        public int SelectFont(int FontID)
        {
            return (int)comType.InvokeMember("SelectFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { FontID });
        }

        /// <summary>
        /// ImageID is the only argument. Every identifier here is a plain int, so passing an ID of
        /// another kind, such as a font ID, still compiles.
        /// </summary>
        public int SelectImage(int ImageID)
        {
            return (int)comType.InvokeMember("SelectImage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { ImageID });
        }

        /// <summary>
        /// PageNumber is forwarded as given, so whether numbering starts at 0 or 1 is not settled
        /// in C#. For example, SelectPage(1) sends the single argument 1.
        /// </summary>
        public int SelectPage(int PageNumber)
        {
            return (int)comType.InvokeMember("SelectPage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { PageNumber });
        }

        /// <summary>
        /// RendererID is boxed and sent unchanged, and no list of renderers is kept on this side.
        /// </summary>
        public int SelectRenderer(int RendererID)
        {
            return (int)comType.InvokeMember("SelectRenderer",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { RendererID });
        }

        /// <summary>
        /// With no parameters the call still passes an argument array, so an empty one is allocated
        /// on every call. Only the member name differs from SelectedFont, SelectedImage and
        /// SelectedPage below.
        /// </summary>
        public int SelectedDocument()
        {
            return (int)comType.InvokeMember("SelectedDocument",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// Nothing is cached, so each call crosses into comObject again and returns whatever it
        /// reports at that moment.
        /// </summary>
        public int SelectedFont()
        {
            return (int)comType.InvokeMember("SelectedFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// Selecting and reading are separate round trips. SelectImage(n) followed by
        /// SelectedImage() makes two InvokeMember calls on the same comObject.
        /// </summary>
        public int SelectedImage()
        {
            return (int)comType.InvokeMember("SelectedImage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// Takes no page argument, so the value comes entirely from comObject each time it is
        /// called.
        /// </summary>
        public int SelectedPage()
        {
            return (int)comType.InvokeMember("SelectedPage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// InvokeMember binds arguments by position, so the array must keep ActionID before NewURL.
        /// The array is object-typed, so swapping them would still compile.
        /// </summary>
        public int SetActionURL(int ActionID, string NewURL)
        {
            return (int)comType.InvokeMember("SetActionURL",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { ActionID, NewURL });
        }

        /// <summary>
        /// The colour components are doubles forwarded without clamping or scaling.
        /// SetAnnotBorderColor(2, 0.5, 0, 1) sends {2, 0.5, 0.0, 1.0} exactly, with the int
        /// literals already widened to double by C#. Any range rule is applied by comObject.
        /// </summary>
        public int SetAnnotBorderColor(int Index,
                                       double Red,
                                       double Green,
                                       double Blue)
        {
            return (int)comType.InvokeMember("SetAnnotBorderColor",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, Red, Green, Blue });
        }

        /// <summary>
        /// Style is the only int among four doubles. Each element keeps its boxed type, and that
        /// type is what the COM side receives, so changing a parameter's C# type also changes the
        /// variant type sent.
        /// </summary>
        public int SetAnnotBorderStyle(int Index,
                                       double Width,
                                       int Style,
                                       double DashOn,
                                       double DashOff)
        {
            // Sends five elements in the order Index, Width, Style, DashOn, DashOff. The explicit
            // size 5 must match the initializer count or the file does not compile.
            return (int)comType.InvokeMember("SetAnnotBorderStyle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, Width, Style, DashOn, DashOff });
        }

        /// <summary>
        /// NewContents goes out as one string, with no length limit or encoding step in C#.
        /// </summary>
        public int SetAnnotContents(int Index, string NewContents)
        {
            return (int)comType.InvokeMember("SetAnnotContents",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewContents });
        }

        /// <summary>
        /// SetAnnotDblProperty, SetAnnotIntProperty and SetAnnotStrProperty share the Index and Tag
        /// pair and differ only in NewValue's type. This one sends a Double, so passing 2 arrives
        /// as 2.0.
        /// </summary>
        public int SetAnnotDblProperty(int Index, int Tag, double NewValue)
        {
            return (int)comType.InvokeMember("SetAnnotDblProperty",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, Tag, NewValue });
        }

        /// <summary>
        /// Here NewValue is boxed as an Int32. A caller holding a double must use
        /// SetAnnotDblProperty instead, since C# will not narrow it implicitly.
        /// </summary>
        public int SetAnnotIntProperty(int Index, int Tag, int NewValue)
        {
            return (int)comType.InvokeMember("SetAnnotIntProperty",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, Tag, NewValue });
        }

        /// <summary>
        /// Sends ten values in the order Index, QuadNumber, then the corner pairs (X1,Y1) through
        /// (X4,Y4). With Index 3, QuadNumber 1 and corners (10,20), (30,20), (10,5), (30,5), the
        /// array is {3, 1, 10, 20, 30, 20, 10, 5, 30, 5}.
        /// </summary>
        public int SetAnnotQuadPoints(int Index,
                                      int QuadNumber,
                                      double X1, double Y1,
                                      double X2, double Y2,
                                      double X3, double Y3,
                                      double X4, double Y4)
        {
            // The size 10 and the ten initializers must agree. Adding or removing a parameter
            // means editing both the count and the list, keeping each corner as an X then Y pair.
            return (int)comType.InvokeMember("SetAnnotQuadPoints",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[10] { Index, QuadNumber, X1, Y1,
                            X2, Y2, X3, Y3, X4, Y4 });
        }

        /// <summary>
        /// The rectangle is given as Left, Top, Width and Height rather than two corners, and the
        /// doubles are not converted. Left 72, Top 720, Width 144, Height 36 goes out as {Index,
        /// 72, 720, 144, 36}.
        /// </summary>
        public int SetAnnotRect(int Index,
                                double Left,
                                double Top,
                                double Width,
                                double Height)
        {
            return (int)comType.InvokeMember("SetAnnotRect",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, Left, Top, Width, Height });
        }

        /// <summary>
        /// String counterpart of the two property setters above. Tag is still an int code passed
        /// unchanged.
        /// </summary>
        public int SetAnnotStrProperty(int Index, int Tag, string NewValue)
        {
            return (int)comType.InvokeMember("SetAnnotStrProperty",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, Tag, NewValue });
        }

        /// <summary>
        /// NewBaseURL is sent as a string, and the wrapper does no URL parsing or normalising.
        /// </summary>
        public int SetBaseURL(string NewBaseURL)
        {
            return (int)comType.InvokeMember("SetBaseURL",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { NewBaseURL });
        }

        /// <summary>
        /// BlendMode is an int code with no constants defined here, so callers must supply values
        /// that comObject accepts.
        /// </summary>
        public int SetBlendMode(int BlendMode)
        {
            return (int)comType.InvokeMember("SetBlendMode",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { BlendMode });
        }

        /// <summary>
        /// The break string is passed as given; the wrapper neither splits nor inspects it.
        /// </summary>
        public int SetBreakString(string NewBreakString)
        {
            return (int)comType.InvokeMember("SetBreakString",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { NewBreakString });
        }

        /// <summary>
        /// SetCSDictEPSG, SetCSDictType and SetCSDictWKT all key on the same CSDictID. Each sends
        /// one new value, boxed as Int32, Int32 and String respectively.
        /// </summary>
        public int SetCSDictEPSG(int CSDictID, int NewEPSG)
        {
            return (int)comType.InvokeMember("SetCSDictEPSG",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CSDictID, NewEPSG });
        }

        /// <summary>
        /// CSDictID and NewDictType are both ints, so reversing them compiles. The array order
        /// alone decides which is which.
        /// </summary>
        public int SetCSDictType(int CSDictID, int NewDictType)
        {
            return (int)comType.InvokeMember("SetCSDictType",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CSDictID, NewDictType });
        }

        /// <summary>
        /// NewWKT is a string, while the EPSG setter above takes an int code for the same CSDictID.
        /// </summary>
        public int SetCSDictWKT(int CSDictID, string NewWKT)
        {
            return (int)comType.InvokeMember("SetCSDictWKT",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CSDictID, NewWKT });
        }

        /// <summary>
        /// The path is passed as a plain string. It is not checked for existence or made absolute
        /// here, so a relative path is interpreted wherever comObject resolves it.
        /// </summary>
        public int SetCairoFileName(string FileName)
        {
            return (int)comType.InvokeMember("SetCairoFileName",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { FileName });
        }

        /// <summary>
        /// Both identifiers are ints, so CaptureID and OptionalContentGroupID could be swapped
        /// without a compile error.
        /// </summary>
        public int SetCapturedPageOptional(int CaptureID,
                                           int OptionalContentGroupID)
        {
            return (int)comType.InvokeMember("SetCapturedPageOptional",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CaptureID, OptionalContentGroupID });
        }

        /// <summary>
        /// CS, Isolate and Knockout are ints sent after CaptureID.
        /// SetCapturedPageTransparencyGroup(4, 1, 1, 0) sends {4, 1, 1, 0}.
        /// </summary>
        public int SetCapturedPageTransparencyGroup(int CaptureID,
                                                    int CS,
                                                    int Isolate,
                                                    int Knockout)
        {
            return (int)comType.InvokeMember("SetCapturedPageTransparencyGroup",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { CaptureID, CS, Isolate, Knockout });
        }

        /// <summary>
        /// Key precedes NewValue, and both are strings. A reversed call compiles, and any failure
        /// comes only from comObject.
        /// </summary>
        public int SetCatalogInformation(string Key, string NewValue)
        {
            return (int)comType.InvokeMember("SetCatalogInformation",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Key, NewValue });
        }

        /// <summary>
        /// CharCode and NewWidth are both ints. SetCharWidth(65, 600) sends {65, 600}, and
        /// reversing the two would still compile.
        /// </summary>
        public int SetCharWidth(int CharCode, int NewWidth)
        {
            return (int)comType.InvokeMember("SetCharWidth",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CharCode, NewWidth });
        }

        /// <summary>
        /// No argument names a path. The call acts on whatever comObject holds at the time, so its
        /// effect depends on earlier calls made through the same object.
        /// </summary>
        public int SetClippingPath()
        {
            return (int)comType.InvokeMember("SetClippingPath",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// Same shape as SetClippingPath with only the member name changed, so the two differ
        /// solely in how comObject handles each name.
        /// </summary>
        public int SetClippingPathEvenOdd()
        {
            return (int)comType.InvokeMember("SetClippingPathEvenOdd",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[0] { });
        }

        /// <summary>
        /// Sends two int codes in the order CompatibilityItem, CompatibilityMode, with no constants
        /// defined in C#.
        /// </summary>
        public int SetCompatibility(int CompatibilityItem, int CompatibilityMode)
        {
            return (int)comType.InvokeMember("SetCompatibility",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { CompatibilityItem, CompatibilityMode });
        }

        /// <summary>
        /// The whole byte array travels as a single element of the argument array. COM interop
        /// marshals a byte[] inside a variant as a one-dimensional array of bytes, so its length is
        /// carried with it.
        /// </summary>
        public int SetContentStreamFromVariant(byte[] NewValue)
        {
            return (int)comType.InvokeMember("SetContentStreamFromVariant",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { NewValue });
        }

        /// <summary>
        /// Takes only a group ID and, unlike SetFormFieldOptional, no Index. No argument here
        /// chooses which content stream is affected.
        /// </summary>
        public int SetContentStreamOptional(int OptionalContentGroupID)
        {
            return (int)comType.InvokeMember("SetContentStreamOptional",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { OptionalContentGroupID });
        }

        /// <summary>
        /// The crop box uses the same Left, Top, Width, Height layout as SetAnnotRect. The four
        /// doubles are forwarded unchanged.
        /// </summary>
        public int SetCropBox(double Left, double Top, double Width, double Height)
        {
            return (int)comType.InvokeMember("SetCropBox",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Left, Top, Width, Height });
        }

        /// <summary>
        /// Same Key-then-NewValue string pair as SetCatalogInformation, differing only in the
        /// member name invoked.
        /// </summary>
        public int SetCustomInformation(string Key, string NewValue)
        {
            return (int)comType.InvokeMember("SetCustomInformation",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Key, NewValue });
        }

        /// <summary>
        /// DashPattern is a string that is not parsed in C#, and DashPhase is a double sent after
        /// it.
        /// </summary>
        public int SetCustomLineDash(string DashPattern, double DashPhase)
        {
            return (int)comType.InvokeMember("SetCustomLineDash",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { DashPattern, DashPhase });
        }

        /// <summary>
        /// Another file-name setter. As with SetCairoFileName, the string is sent without any
        /// check.
        /// </summary>
        public int SetDPLRFileName(string FileName)
        {
            return (int)comType.InvokeMember("SetDPLRFileName",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { FileName });
        }

        /// <summary>
        /// Sends seven values as {DestID, Zoom, DestType, Left, Top, Right, Bottom}. Unlike
        /// SetAnnotRect and SetCropBox, this takes Right and Bottom edges rather than Width and
        /// Height, so sizes must not be passed in those slots.
        /// </summary>
        public int SetDestProperties(int DestID,
                                     int Zoom,
                                     int DestType,
                                     double Left,
                                     double Top,
                                     double Right,
                                     double Bottom)
        {
            return (int)comType.InvokeMember("SetDestProperties",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[7] { DestID, Zoom, DestType, Left, Top, Right, Bottom });
        }

        /// <summary>
        /// ValueKey selects which value NewValue replaces. Only the int key and the double travel,
        /// so the key's meaning lives with comObject.
        /// </summary>
        public int SetDestValue(int DestID, int ValueKey, double NewValue)
        {
            return (int)comType.InvokeMember("SetDestValue",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { DestID, ValueKey, NewValue });
        }

        /// <summary>
        /// The XMP text is passed as one string, with no XML parsing or validation before the call.
        /// </summary>
        public int SetDocumentMetadata(string XMP)
        {
            return (int)comType.InvokeMember("SetDocumentMetadata",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { XMP });
        }

        /// <summary>
        /// Index, Tag and a string NewValue, the same shape as SetAnnotStrProperty but sent to a
        /// different COM member.
        /// </summary>
        public int SetEmbeddedFileStrProperty(int Index, int Tag, string NewValue)
        {
            return (int)comType.InvokeMember("SetEmbeddedFileStrProperty",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, Tag, NewValue });
        }

        /// <summary>
        /// RGB fill with three doubles. The CMYK and separation variants below take four doubles,
        /// or a name plus a tint.
        /// </summary>
        public int SetFillColor(double Red, double Green, double Blue)
        {
            return (int)comType.InvokeMember("SetFillColor",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Red, Green, Blue });
        }

        /// <summary>
        /// Four doubles in the order C, M, Y, K. For example, (0, 0, 0, 1) sends {0.0, 0.0, 0.0,
        /// 1.0}.
        /// </summary>
        public int SetFillColorCMYK(double C, double M, double Y, double K)
        {
            return (int)comType.InvokeMember("SetFillColorCMYK",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { C, M, Y, K });
        }

        /// <summary>
        /// A colour named by a string, plus a double Tint. The name is not looked up in C#.
        /// </summary>
        public int SetFillColorSep(string ColorName, double Tint)
        {
            return (int)comType.InvokeMember("SetFillColorSep",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { ColorName, Tint });
        }

        /// <summary>
        /// The shader is picked by name, so a misspelled name compiles and any failure comes from
        /// comObject.
        /// </summary>
        public int SetFillShader(string ShaderName)
        {
            return (int)comType.InvokeMember("SetFillShader",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { ShaderName });
        }

        /// <summary>
        /// Tiling pattern chosen by a name string, with the same checks left to comObject as
        /// SetFillShader.
        /// </summary>
        public int SetFillTilingPattern(string PatternName)
        {
            return (int)comType.InvokeMember("SetFillTilingPattern",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { PatternName });
        }

        /// <summary>
        /// The mode is an int code forwarded unchanged.
        /// </summary>
        public int SetFindImagesMode(int NewFindImagesMode)
        {
            return (int)comType.InvokeMember("SetFindImagesMode",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { NewFindImagesMode });
        }

        /// <summary>
        /// Encoding is an int code, not a System.Text.Encoding; it is boxed and sent as given.
        /// </summary>
        public int SetFontEncoding(int Encoding)
        {
            return (int)comType.InvokeMember("SetFontEncoding",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { Encoding });
        }

        /// <summary>
        /// All eight flags are ints, so mixing up their order compiles. SetFontFlags(0, 1, 0, 0, 1,
        /// 0, 0, 0) sends 1 in the Serif and Italic slots and 0 elsewhere.
        /// </summary>
        public int SetFontFlags(int Fixed,
                                int Serif,
                                int Symbolic,
                                int Script,
                                int Italic,
                                int AllCap,
                                int SmallCap,
                                int ForceBold)
        {
            // The explicit array size 8 must equal the number of initializers listed across the
            // two lines.
            return (int)comType.InvokeMember("SetFontFlags",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[8] { Fixed, Serif, Symbolic, Script,
                            Italic, AllCap, SmallCap, ForceBold });
        }

        /// <summary>
        /// From here on, the form field setters take the field Index first. Alignment follows as an
        /// int code.
        /// </summary>
        public int SetFormFieldAlignment(int Index, int Alignment)
        {
            return (int)comType.InvokeMember("SetFormFieldAlignment",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Alignment });
        }

        /// <summary>
        /// NewFlags is one int, so any combined flags must be merged by the caller before the call.
        /// </summary>
        public int SetFormFieldAnnotFlags(int Index, int NewFlags)
        {
            return (int)comType.InvokeMember("SetFormFieldAnnotFlags",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewFlags });
        }

        /// <summary>
        /// RGB background colour: Index, then three doubles forwarded without clamping.
        /// </summary>
        public int SetFormFieldBackgroundColor(int Index,
                                               double Red,
                                               double Green,
                                               double Blue)
        {
            return (int)comType.InvokeMember("SetFormFieldBackgroundColor",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, Red, Green, Blue });
        }

        /// <summary>
        /// CMYK variant with Index first and four doubles after it, five elements in total.
        /// </summary>
        public int SetFormFieldBackgroundColorCMYK(int Index,
                                                   double C,
                                                   double M,
                                                   double Y,
                                                   double K)
        {
            return (int)comType.InvokeMember("SetFormFieldBackgroundColorCMYK",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, C, M, Y, K });
        }

        /// <summary>
        /// The gray variant takes a single double after Index.
        /// </summary>
        public int SetFormFieldBackgroundColorGray(int Index, double Gray)
        {
            return (int)comType.InvokeMember("SetFormFieldBackgroundColorGray",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Gray });
        }

        /// <summary>
        /// Separation variant: a ColorName string, then a Tint double, after Index.
        /// </summary>
        public int SetFormFieldBackgroundColorSep(int Index,
                                                  string ColorName,
                                                  double Tint)
        {
            return (int)comType.InvokeMember("SetFormFieldBackgroundColorSep",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, ColorName, Tint });
        }

        /// <summary>
        /// The border colour setters mirror the background family: RGB here, then CMYK, Gray and
        /// Sep variants with the same argument layouts.
        /// </summary>
        public int SetFormFieldBorderColor(int Index,
                                           double Red,
                                           double Green,
                                           double Blue)
        {
            return (int)comType.InvokeMember("SetFormFieldBorderColor",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, Red, Green, Blue });
        }

        public int SetFormFieldBorderColorCMYK(int Index,
                                               double C,
                                               double M,
                                               double Y,
                                               double K)
        {
            return (int)comType.InvokeMember("SetFormFieldBorderColorCMYK",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, C, M, Y, K });
        }

        public int SetFormFieldBorderColorGray(int Index, double Gray)
        {
            return (int)comType.InvokeMember("SetFormFieldBorderColorGray",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Gray });
        }

        public int SetFormFieldBorderColorSep(int Index,
                                              string ColorName,
                                              double Tint)
        {
            return (int)comType.InvokeMember("SetFormFieldBorderColorSep",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, ColorName, Tint });
        }

        /// <summary>
        /// Same argument layout as SetAnnotBorderStyle: Width double, Style int, then DashOn and
        /// DashOff doubles.
        /// </summary>
        public int SetFormFieldBorderStyle(int Index,
                                           double Width,
                                           int Style,
                                           double DashOn,
                                           double DashOff)
        {
            return (int)comType.InvokeMember("SetFormFieldBorderStyle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, Width, Style, DashOn, DashOff });
        }

        /// <summary>
        /// Bounds use Left, Top, Width, Height like SetAnnotRect. (1, 72, 700, 200, 20) sends Index
        /// 1, then those four doubles.
        /// </summary>
        public int SetFormFieldBounds(int Index,
                                      double Left,
                                      double Top,
                                      double Width,
                                      double Height)
        {
            return (int)comType.InvokeMember("SetFormFieldBounds",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, Left, Top, Width, Height });
        }

        /// <summary>
        /// Order is an int sent after Index. The wrapper does not adjust any other field's order.
        /// </summary>
        public int SetFormFieldCalcOrder(int Index, int Order)
        {
            return (int)comType.InvokeMember("SetFormFieldCalcOrder",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Order });
        }

        /// <summary>
        /// NewCaption is a string forwarded after Index.
        /// </summary>
        public int SetFormFieldCaption(int Index, string NewCaption)
        {
            return (int)comType.InvokeMember("SetFormFieldCaption",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewCaption });
        }

        public int SetFormFieldCheckStyle(int Index, int CheckStyle, int Position)
        {
            return (int)comType.InvokeMember("SetFormFieldCheckStyle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, CheckStyle, Position });
        }

        /// <summary>
        /// Sets a child title by Index. SetFormFieldTitle below sends the same shape to a different
        /// member.
        /// </summary>
        public int SetFormFieldChildTitle(int Index, string NewTitle)
        {
            return (int)comType.InvokeMember("SetFormFieldChildTitle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewTitle });
        }

        /// <summary>
        /// SubIndex picks the entry. SubName and DisplayName are both strings, so swapping them
        /// compiles.
        /// </summary>
        public int SetFormFieldChoiceSub(int Index,
                                         int SubIndex,
                                         string SubName,
                                         string DisplayName)
        {
            return (int)comType.InvokeMember("SetFormFieldChoiceSub",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, SubIndex, SubName, DisplayName });
        }

        /// <summary>
        /// ChoiceType is an int code after Index.
        /// </summary>
        public int SetFormFieldChoiceType(int Index, int ChoiceType)
        {
            return (int)comType.InvokeMember("SetFormFieldChoiceType",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, ChoiceType });
        }

        /// <summary>
        /// Text colour in RGB, the same layout as the background and border RGB setters.
        /// </summary>
        public int SetFormFieldColor(int Index,
                                     double Red,
                                     double Green,
                                     double Blue)
        {
            return (int)comType.InvokeMember("SetFormFieldColor",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, Red, Green, Blue });
        }

        /// <summary>
        /// CMYK text colour: Index, then C, M, Y, K.
        /// </summary>
        public int SetFormFieldColorCMYK(int Index,
                                         double C,
                                         double M,
                                         double Y,
                                         double K)
        {
            return (int)comType.InvokeMember("SetFormFieldColorCMYK",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[5] { Index, C, M, Y, K });
        }

        /// <summary>
        /// Separation text colour: Index, ColorName, Tint.
        /// </summary>
        public int SetFormFieldColorSep(int Index, string ColorName, double Tint)
        {
            return (int)comType.InvokeMember("SetFormFieldColorSep",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, ColorName, Tint });
        }

        /// <summary>
        /// Comb is an int rather than a bool, so the caller passes whatever numeric value comObject
        /// expects.
        /// </summary>
        public int SetFormFieldComb(int Index, int Comb)
        {
            return (int)comType.InvokeMember("SetFormFieldComb",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Comb });
        }

        /// <summary>
        /// NewDefaultValue is a string. SetFormFieldValue below sends the same shape to a different
        /// member.
        /// </summary>
        public int SetFormFieldDefaultValue(int Index, string NewDefaultValue)
        {
            return (int)comType.InvokeMember("SetFormFieldDefaultValue",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewDefaultValue });
        }

        /// <summary>
        /// The description string goes out unchanged after Index.
        /// </summary>
        public int SetFormFieldDescription(int Index, string NewDescription)
        {
            return (int)comType.InvokeMember("SetFormFieldDescription",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewDescription });
        }

        /// <summary>
        /// NewFlags arrives as a single int; as with SetFormFieldAnnotFlags, combining bits is up
        /// to the caller.
        /// </summary>
        public int SetFormFieldFlags(int Index, int NewFlags)
        {
            return (int)comType.InvokeMember("SetFormFieldFlags",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewFlags });
        }

        /// <summary>
        /// FontIndex is an int sent after Index. SetFormFieldStandardFont takes a standard font ID
        /// instead, and both are plain ints that could be confused.
        /// </summary>
        public int SetFormFieldFont(int Index, int FontIndex)
        {
            return (int)comType.InvokeMember("SetFormFieldFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, FontIndex });
        }

        /// <summary>
        /// NewMode is an int code after Index.
        /// </summary>
        public int SetFormFieldHighlightMode(int Index, int NewMode)
        {
            return (int)comType.InvokeMember("SetFormFieldHighlightMode",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewMode });
        }

        /// <summary>
        /// IconType and CaptureID are both ints, so their order in the array is the only thing
        /// separating them.
        /// </summary>
        public int SetFormFieldIcon(int Index, int IconType, int CaptureID)
        {
            return (int)comType.InvokeMember("SetFormFieldIcon",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, IconType, CaptureID });
        }

        /// <summary>
        /// Six ints follow the pattern Index, Placement, Scale, ScaleType, HorizontalShift,
        /// VerticalShift. (2, 0, 1, 0, 50, 50) sends exactly those six values.
        /// </summary>
        public int SetFormFieldIconStyle(int Index,
                                         int Placement,
                                         int Scale,
                                         int ScaleType,
                                         int HorizontalShift,
                                         int VerticalShift)
        {
            // The array size 6 and the six initializers must stay in step when the signature
            // changes.
            return (int)comType.InvokeMember("SetFormFieldIconStyle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[6] {Index, Placement, Scale,
                           ScaleType, HorizontalShift, VerticalShift });
        }

        /// <summary>
        /// NewMaxLen is forwarded without a lower or upper bound check in C#.
        /// </summary>
        public int SetFormFieldMaxLen(int Index, int NewMaxLen)
        {
            return (int)comType.InvokeMember("SetFormFieldMaxLen",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewMaxLen });
        }

        /// <summary>
        /// The NoExport, Printable, ReadOnly, Required and Visible setters all take an int after
        /// Index rather than a bool. What zero and non-zero mean is decided by comObject.
        /// </summary>
        public int SetFormFieldNoExport(int Index, int NoExport)
        {
            return (int)comType.InvokeMember("SetFormFieldNoExport",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NoExport });
        }

        public int SetFormFieldOptional(int Index, int OptionalContentGroupID)
        {
            return (int)comType.InvokeMember("SetFormFieldOptional",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, OptionalContentGroupID });
        }

        public int SetFormFieldPage(int Index, int NewPage)
        {
            return (int)comType.InvokeMember("SetFormFieldPage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewPage });
        }

        public int SetFormFieldPrintable(int Index, int Printable)
        {
            return (int)comType.InvokeMember("SetFormFieldPrintable",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Printable });
        }

        public int SetFormFieldReadOnly(int Index, int ReadOnly)
        {
            return (int)comType.InvokeMember("SetFormFieldReadOnly",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, ReadOnly });
        }

        public int SetFormFieldRequired(int Index, int Required)
        {
            return (int)comType.InvokeMember("SetFormFieldRequired",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Required });
        }

        /// <summary>
        /// ActionType is a string, not a code, sent after Index.
        /// </summary>
        public int SetFormFieldResetAction(int Index, string ActionType)
        {
            return (int)comType.InvokeMember("SetFormFieldResetAction",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, ActionType });
        }

        /// <summary>
        /// Key and NewValue are both strings after Index, so their order matters and is not
        /// checked.
        /// </summary>
        public int SetFormFieldRichTextString(int Index, string Key, string NewValue)
        {
            return (int)comType.InvokeMember("SetFormFieldRichTextString",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, Key, NewValue });
        }

        /// <summary>
        /// Angle goes out as given; for example, 450 is not reduced to 90 here.
        /// </summary>
        public int SetFormFieldRotation(int Index, int Angle)
        {
            return (int)comType.InvokeMember("SetFormFieldRotation",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Angle });
        }

        /// <summary>
        /// ImageID and Options are ints after Index, and the image identifier is not checked on
        /// this side.
        /// </summary>
        public int SetFormFieldSignatureImage(int Index, int ImageID, int Options)
        {
            return (int)comType.InvokeMember("SetFormFieldSignatureImage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, ImageID, Options });
        }

        public int SetFormFieldStandardFont(int Index, int StandardFontID)
        {
            return (int)comType.InvokeMember("SetFormFieldStandardFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, StandardFontID });
        }

        /// <summary>
        /// ActionType and Link are two strings after Index, so a swapped call compiles.
        /// </summary>
        public int SetFormFieldSubmitAction(int Index,
                                            string ActionType,
                                            string Link)
        {
            return (int)comType.InvokeMember("SetFormFieldSubmitAction",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Index, ActionType, Link });
        }

        /// <summary>
        /// The Ex variant adds an int Flags after Link. Otherwise its first three arguments match
        /// SetFormFieldSubmitAction.
        /// </summary>
        public int SetFormFieldSubmitActionEx(int Index,
                                              string ActionType,
                                              string Link,
                                              int Flags)
        {
            return (int)comType.InvokeMember("SetFormFieldSubmitActionEx",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[4] { Index, ActionType, Link, Flags });
        }

        /// <summary>
        /// Tab order is an int after Index, with the same shape as SetFormFieldCalcOrder but sent
        /// to a different member.
        /// </summary>
        public int SetFormFieldTabOrder(int Index, int Order)
        {
            return (int)comType.InvokeMember("SetFormFieldTabOrder",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Order });
        }

        /// <summary>
        /// Five int switches follow Index in a fixed order, so a misplaced value compiles silently.
        /// </summary>
        public int SetFormFieldTextFlags(int Index,
                                         int Multiline,
                                         int Password,
                                         int FileSelect,
                                         int DoNotSpellCheck,
                                         int DoNotScroll)
        {
            return (int)comType.InvokeMember("SetFormFieldTextFlags",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[6] { Index, Multiline, Password, FileSelect,
                            DoNotSpellCheck, DoNotScroll });
        }

        /// <summary>
        /// NewTextSize is a double, so a whole size such as 12 is sent as 12.0.
        /// </summary>
        public int SetFormFieldTextSize(int Index, double NewTextSize)
        {
            return (int)comType.InvokeMember("SetFormFieldTextSize",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewTextSize });
        }

        /// <summary>
        /// NewTitle is a string after Index; it does not go through SetFormFieldChildTitle.
        /// </summary>
        public int SetFormFieldTitle(int Index, string NewTitle)
        {
            return (int)comType.InvokeMember("SetFormFieldTitle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewTitle });
        }

        public int SetFormFieldValue(int Index, string NewValue)
        {
            return (int)comType.InvokeMember("SetFormFieldValue",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, NewValue });
        }

        /// <summary>
        /// Addresses the field by a Title string instead of an Index. Two strings go out, so a
        /// swapped call compiles.
        /// </summary>
        public int SetFormFieldValueByTitle(string Title, string NewValue)
        {
            return (int)comType.InvokeMember("SetFormFieldValueByTitle",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Title, NewValue });
        }

        public int SetFormFieldVisible(int Index, int Visible)
        {
            return (int)comType.InvokeMember("SetFormFieldVisible",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { Index, Visible });
        }

        /// <summary>
        /// The DLL path is passed as a string and is not loaded or checked in C#.
        /// </summary>
        public int SetGDIPlusFileName(string DLLFileName)
        {
            return (int)comType.InvokeMember("SetGDIPlusFileName",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { DLLFileName });
        }

        /// <summary>
        /// OptionID and NewValue are both ints, so only their position tells them apart.
        /// </summary>
        public int SetGDIPlusOptions(int OptionID, int NewValue)
        {
            return (int)comType.InvokeMember("SetGDIPlusOptions",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { OptionID, NewValue });
        }

        /// <summary>
        /// The four HTML font setters share the (FontSet, FontID) layout and differ only in the
        /// member name invoked.
        /// </summary>
        public int SetHTMLBoldFont(string FontSet, int FontID)
        {
            return (int)comType.InvokeMember("SetHTMLBoldFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { FontSet, FontID });
        }

        public int SetHTMLBoldItalicFont(string FontSet, int FontID)
        {
            return (int)comType.InvokeMember("SetHTMLBoldItalicFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { FontSet, FontID });
        }

        public int SetHTMLItalicFont(string FontSet, int FontID)
        {
            return (int)comType.InvokeMember("SetHTMLItalicFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { FontSet, FontID });
        }

        public int SetHTMLNormalFont(string FontSet, int FontID)
        {
            return (int)comType.InvokeMember("SetHTMLNormalFont",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[2] { FontSet, FontID });
        }

        /// <summary>
        /// Like SetContentStreamFromVariant, the byte array goes as one variant argument holding an
        /// array of bytes.
        /// </summary>
        public int SetHeaderCommentsFromVariant(byte[] Source)
        {
            return (int)comType.InvokeMember("SetHeaderCommentsFromVariant",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { Source });
        }

        /// <summary>
        /// MaskType is an int code with no constants defined here.
        /// </summary>
        public int SetImageAsMask(int MaskType)
        {
            return (int)comType.InvokeMember("SetImageAsMask",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { MaskType });
        }

        /// <summary>
        /// Six doubles, the From triple before the To triple. SetImageMask(0.9, 0.9, 0.9, 1, 1, 1)
        /// sends {0.9, 0.9, 0.9, 1.0, 1.0, 1.0}, and a From/To mix-up compiles.
        /// </summary>
        public int SetImageMask(double FromRed,
                                double FromGreen,
                                double FromBlue,
                                double ToRed,
                                double ToGreen,
                                double ToBlue)
        {
            return (int)comType.InvokeMember("SetImageMask",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[6] { FromRed, FromGreen, FromBlue,
                            ToRed, ToGreen, ToBlue });
        }

        /// <summary>
        /// The CMYK mask takes eight doubles, four From values then four To values, each group in
        /// C, M, Y, K order.
        /// </summary>
        public int SetImageMaskCMYK(double FromC,
                                    double FromM,
                                    double FromY,
                                    double FromK,
                                    double ToC,
                                    double ToM,
                                    double ToY,
                                    double ToK)
        {
            return (int)comType.InvokeMember("SetImageMaskCMYK",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[8] { FromC, FromM, FromY, FromK, ToC, ToM, ToY, ToK });
        }

        /// <summary>
        /// Takes another image's ID, an int like every other identifier, so passing a font or
        /// document ID still compiles.
        /// </summary>
        public int SetImageMaskFromImage(int ImageID)
        {
            return (int)comType.InvokeMember("SetImageMaskFromImage",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { ImageID });
        }

        /// <summary>
        /// Like SetContentStreamOptional, only the group ID is passed; no argument names the target
        /// image.
        /// </summary>
        public int SetImageOptional(int OptionalContentGroupID)
        {
            return (int)comType.InvokeMember("SetImageOptional",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[1] { OptionalContentGroupID });
        }

        /// <summary>
        /// Horizontal, Vertical and Units are all ints. SetImageResolution(300, 300, 0) sends {300,
        /// 300, 0}, and the meaning of the unit code is left to comObject.
        /// </summary>
        public int SetImageResolution(int Horizontal, int Vertical, int Units)
        {
            return (int)comType.InvokeMember("SetImageResolution",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                comObject,
                new object[3] { Horizontal, Vertical, Units });
        }
    }
}
