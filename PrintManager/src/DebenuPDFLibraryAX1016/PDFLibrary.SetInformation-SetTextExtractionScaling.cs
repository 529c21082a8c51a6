/*
 * Wraps a late-bound COM object: each public method forwards its arguments to the COM method of
 * the same name through Type.InvokeMember on this class's comType and comObject fields, then
 * unboxes the result to Int32. These methods keep no state of their own and check no arguments, so
 * any validation, range rule or required order of calls is left to the COM object. Arguments are
 * packed into an Object array in the declared parameter order and bound by position, so that order
 * must match the COM method's parameter list. A result that is not a boxed Int32 makes the cast
 * throw InvalidCastException, and a null result makes it throw NullReferenceException.
 */
using System;

namespace DebenuPDFLibraryAX1016 {
	public partial class PDFLibrary {
		/// <summary>
		/// The InvokeMethod flag and null binder make InvokeMember call a method by the name given
		/// as a string, so renaming this C# method does not change which COM method is reached.
		/// </summary>
		public Int32 SetInformation (Int32 Key, String NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetInformation",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Key, NewValue }); }


		/// <summary>
		/// Quality is passed as a boxed Int32 and is not range-checked here; any limit on it comes
		/// from the COM method.
		/// </summary>
		public Int32 SetJPEGQuality (Int32 Quality)
			{ return (Int32) this.comType.InvokeMember ("SetJPEGQuality",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Quality }); }


		/// <summary>
		/// JSMode is forwarded unchanged, and its meaning is set by the COM object, not by this
		/// class.
		/// </summary>
		public Int32 SetJavaScriptMode (Int32 JSMode)
			{ return (Int32) this.comType.InvokeMember ("SetJavaScriptMode",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { JSMode }); }


		/// <summary>
		/// CharPair is forwarded as given, including null or empty, because nothing here inspects
		/// it; Adjustment follows as the second positional argument.
		/// </summary>
		public Int32 SetKerning (String CharPair, Int32 Adjustment)
			{ return (Int32) this.comType.InvokeMember ("SetKerning",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { CharPair, Adjustment }); }


		/// <summary>
		/// The returned Int32 is whatever the COM method returns; this wrapper neither interprets
		/// nor checks it.
		/// </summary>
		public Int32 SetLineCap (Int32 LineCap)
			{ return (Int32) this.comType.InvokeMember ("SetLineCap",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { LineCap }); }


		/// <summary>
		/// Because the parameters are Double, a call such as SetLineColor(1, 0, 0) boxes 1.0, 0.0
		/// and 0.0, so the COM method receives doubles even when integer literals are written.
		/// </summary>
		public Int32 SetLineColor (Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetLineColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Red, Green, Blue }); }


		/// <summary>
		/// Same pattern as the RGB form, with four boxed doubles in C, M, Y, K order.
		/// </summary>
		public Int32 SetLineColorCMYK (Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetLineColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { C, M, Y, K }); }


		/// <summary>
		/// ColorName and Tint go in that order, and the string is not checked for null or
		/// emptiness.
		/// </summary>
		public Int32 SetLineColorSep (String ColorName, Double Tint)
			{ return (Int32) this.comType.InvokeMember ("SetLineColorSep",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { ColorName, Tint }); }


		/// <summary>
		/// DashOn precedes DashOff in the array; exchanging them would still compile but pass each
		/// value in the other's position.
		/// </summary>
		public Int32 SetLineDash (Double DashOn, Double DashOff)
			{ return (Int32) this.comType.InvokeMember ("SetLineDash",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { DashOn, DashOff }); }


		/// <summary>
		/// DashValues is handed over as one unparsed string, and any format it must follow is
		/// checked on the COM side if anywhere.
		/// </summary>
		public Int32 SetLineDashEx (String DashValues)
			{ return (Int32) this.comType.InvokeMember ("SetLineDashEx",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { DashValues }); }


		/// <summary>
		/// The integer code is passed through boxed, with no enum or mapping applied in this
		/// wrapper.
		/// </summary>
		public Int32 SetLineJoin (Int32 LineJoin)
			{ return (Int32) this.comType.InvokeMember ("SetLineJoin",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { LineJoin }); }


		/// <summary>
		/// ShaderName is forwarded as a String; nothing here confirms that it names anything.
		/// </summary>
		public Int32 SetLineShader (String ShaderName)
			{ return (Int32) this.comType.InvokeMember ("SetLineShader",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { ShaderName }); }


		/// <summary>
		/// LineWidth is passed as a boxed Double, and zero or negative values are not rejected
		/// here.
		/// </summary>
		public Int32 SetLineWidth (Double LineWidth)
			{ return (Int32) this.comType.InvokeMember ("SetLineWidth",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { LineWidth }); }


		/// <summary>
		/// Index comes first, then the three colour components and Transparency; because
		/// InvokeMember binds by position, this array order must match the COM method's parameter
		/// order.
		/// </summary>
		public Int32 SetMarkupAnnotStyle (Int32 Index, Double Red, Double Green, Double Blue, Double Transparency)
			{ return (Int32) this.comType.InvokeMember ("SetMarkupAnnotStyle",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Index, Red, Green, Blue, Transparency }); }


		/// <summary>
		/// These wrappers do not track counts or items, so any order needed between the Count and
		/// Item calls below is enforced only by the COM object, if at all.
		/// </summary>
		public Int32 SetMeasureDictBoundsCount (Int32 MeasureDictID, Int32 NewCount)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictBoundsCount",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, NewCount }); }


		/// <summary>
		/// ItemIndex is passed without a bounds check against any count set earlier.
		/// </summary>
		public Int32 SetMeasureDictBoundsItem (Int32 MeasureDictID, Int32 ItemIndex, Double NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictBoundsItem",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, ItemIndex, NewValue }); }


		/// <summary>
		/// Both IDs are plain Int32 handles passed by value; nothing here checks that they belong
		/// together.
		/// </summary>
		public Int32 SetMeasureDictCoordinateSystem (Int32 MeasureDictID, Int32 CoordinateSystemID)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictCoordinateSystem",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, CoordinateSystemID }); }


		/// <summary>
		/// Has the same shape as SetMeasureDictBoundsCount; only the dispatched name differs.
		/// </summary>
		public Int32 SetMeasureDictGPTSCount (Int32 MeasureDictID, Int32 NewCount)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictGPTSCount",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, NewCount }); }


		/// <summary>
		/// Uses the item layout of SetMeasureDictBoundsItem: ID, then index, then the Double value.
		/// </summary>
		public Int32 SetMeasureDictGPTSItem (Int32 MeasureDictID, Int32 ItemIndex, Double NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictGPTSItem",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, ItemIndex, NewValue }); }


		/// <summary>
		/// Same two-Int32 layout as the other count wrappers.
		/// </summary>
		public Int32 SetMeasureDictLPTSCount (Int32 MeasureDictID, Int32 NewCount)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictLPTSCount",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, NewCount }); }


		/// <summary>
		/// Same ID, index, Double layout as the other item wrappers.
		/// </summary>
		public Int32 SetMeasureDictLPTSItem (Int32 MeasureDictID, Int32 ItemIndex, Double NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictLPTSItem",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, ItemIndex, NewValue }); }


		/// <summary>
		/// Four Int32 values are passed in order: MeasureDictID, LinearUnit, AreaUnit, AngularUnit;
		/// the unit codes are not checked here.
		/// </summary>
		public Int32 SetMeasureDictPDU (Int32 MeasureDictID, Int32 LinearUnit, Int32 AreaUnit, Int32 AngularUnit)
			{ return (Int32) this.comType.InvokeMember ("SetMeasureDictPDU",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasureDictID, LinearUnit, AreaUnit, AngularUnit }); }


		/// <summary>
		/// A wrong return type from the COM side surfaces as an InvalidCastException at the cast,
		/// not as a return value.
		/// </summary>
		public Int32 SetMeasurementUnits (Int32 MeasurementUnits)
			{ return (Int32) this.comType.InvokeMember ("SetMeasurementUnits",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MeasurementUnits }); }


		/// <summary>
		/// NewValue is an Int32, not a Boolean, so callers pass whatever integer the COM method
		/// expects; no bool conversion happens here.
		/// </summary>
		public Int32 SetNeedAppearances (Int32 NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetNeedAppearances",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewValue }); }


		/// <summary>
		/// The Byte array is placed in the argument array as an object, and COM interop marshals it
		/// for the call; a null array is forwarded without a check.
		/// </summary>
		public Int32 SetObjectFromVariant (Int32 ObjectNumber, Byte[] NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetObjectFromVariant",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { ObjectNumber, NewValue }); }


		/// <summary>
		/// OpenPage and Zoom are forwarded in that order, with no page-range check.
		/// </summary>
		public Int32 SetOpenActionDestination (Int32 OpenPage, Int32 Zoom)
			{ return (Int32) this.comType.InvokeMember ("SetOpenActionDestination",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OpenPage, Zoom }); }


		/// <summary>
		/// Takes seven positional arguments: three Int32 values, then Left, Top, Right, Bottom as
		/// doubles. Mixing up the Double order would send coordinates to the wrong parameters with
		/// no compile error.
		/// </summary>
		public Int32 SetOpenActionDestinationFull (Int32 OpenPage, Int32 Zoom, Int32 DestType, Double Left, Double Top, Double Right, Double Bottom)
			{ return (Int32) this.comType.InvokeMember ("SetOpenActionDestinationFull",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OpenPage, Zoom, DestType, Left, Top, Right, Bottom }); }


		/// <summary>
		/// The JavaScript text is forwarded as an opaque string; nothing here parses or escapes it.
		/// </summary>
		public Int32 SetOpenActionJavaScript (String JavaScript)
			{ return (Int32) this.comType.InvokeMember ("SetOpenActionJavaScript",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { JavaScript }); }


		/// <summary>
		/// MenuItem is passed unchanged as the only argument.
		/// </summary>
		public Int32 SetOpenActionMenu (String MenuItem)
			{ return (Int32) this.comType.InvokeMember ("SetOpenActionMenu",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MenuItem }); }


		/// <summary>
		/// Takes the config ID, the group ID, then NewLocked as an Int32 flag, all bound by
		/// position.
		/// </summary>
		public Int32 SetOptionalContentConfigLocked (Int32 OptionalContentConfigID, Int32 OptionalContentGroupID, Int32 NewLocked)
			{ return (Int32) this.comType.InvokeMember ("SetOptionalContentConfigLocked",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionalContentConfigID, OptionalContentGroupID, NewLocked }); }


		/// <summary>
		/// Same three-Int32 layout as SetOptionalContentConfigLocked, with NewState in place of
		/// NewLocked.
		/// </summary>
		public Int32 SetOptionalContentConfigState (Int32 OptionalContentConfigID, Int32 OptionalContentGroupID, Int32 NewState)
			{ return (Int32) this.comType.InvokeMember ("SetOptionalContentConfigState",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionalContentConfigID, OptionalContentGroupID, NewState }); }


		/// <summary>
		/// Takes the group ID, then the new name; a null name is forwarded without a check.
		/// </summary>
		public Int32 SetOptionalContentGroupName (Int32 OptionalContentGroupID, String NewGroupName)
			{ return (Int32) this.comType.InvokeMember ("SetOptionalContentGroupName",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionalContentGroupID, NewGroupName }); }


		/// <summary>
		/// Printable is an Int32 flag rather than a bool, passed as the second argument.
		/// </summary>
		public Int32 SetOptionalContentGroupPrintable (Int32 OptionalContentGroupID, Int32 Printable)
			{ return (Int32) this.comType.InvokeMember ("SetOptionalContentGroupPrintable",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionalContentGroupID, Printable }); }


		/// <summary>
		/// Same layout as SetOptionalContentGroupPrintable, with Visible as the flag.
		/// </summary>
		public Int32 SetOptionalContentGroupVisible (Int32 OptionalContentGroupID, Int32 Visible)
			{ return (Int32) this.comType.InvokeMember ("SetOptionalContentGroupVisible",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionalContentGroupID, Visible }); }


		/// <summary>
		/// Origin is a plain integer code forwarded unchanged.
		/// </summary>
		public Int32 SetOrigin (Int32 Origin)
			{ return (Int32) this.comType.InvokeMember ("SetOrigin",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Origin }); }


		/// <summary>
		/// OutlineID comes first, then the three colour doubles in red, green, blue order.
		/// </summary>
		public Int32 SetOutlineColor (Int32 OutlineID, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, Red, Green, Blue }); }


		/// <summary>
		/// DestPage is an Int32 and DestPosition a Double, so a call like (id, 2, 300) boxes 2 as
		/// an Int32 and 300 as 300.0.
		/// </summary>
		public Int32 SetOutlineDestination (Int32 OutlineID, Int32 DestPage, Double DestPosition)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineDestination",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, DestPage, DestPosition }); }


		/// <summary>
		/// Takes eight positional arguments; the four trailing doubles are Left, Top, Right,
		/// Bottom, the same order SetOpenActionDestinationFull uses.
		/// </summary>
		public Int32 SetOutlineDestinationFull (Int32 OutlineID, Int32 DestPage, Int32 Zoom, Int32 DestType, Double Left, Double Top, Double Right, Double Bottom)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineDestinationFull",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, DestPage, Zoom, DestType, Left, Top, Right, Bottom }); }


		/// <summary>
		/// Zoom comes last here, after DestPosition, unlike SetOutlineDestinationFull where it
		/// follows DestPage.
		/// </summary>
		public Int32 SetOutlineDestinationZoom (Int32 OutlineID, Int32 DestPage, Double DestPosition, Int32 Zoom)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineDestinationZoom",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, DestPage, DestPosition, Zoom }); }


		/// <summary>
		/// Takes the outline ID, then the script text, forwarded without inspection.
		/// </summary>
		public Int32 SetOutlineJavaScript (Int32 OutlineID, String JavaScript)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineJavaScript",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, JavaScript }); }


		/// <summary>
		/// DestName is passed as given, with no check that such a name exists.
		/// </summary>
		public Int32 SetOutlineNamedDestination (Int32 OutlineID, String DestName)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineNamedDestination",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, DestName }); }


		/// <summary>
		/// FileName is passed only as a string; this wrapper does not touch the file system.
		/// </summary>
		public Int32 SetOutlineOpenFile (Int32 OutlineID, String FileName)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineOpenFile",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, FileName }); }


		/// <summary>
		/// Takes ten positional arguments, the longest list here: ID, file name, three Int32
		/// values, four coordinate doubles, then NewWindow as an Int32 flag.
		/// </summary>
		public Int32 SetOutlineRemoteDestination (Int32 OutlineID, String FileName, Int32 OpenPage, Int32 Zoom, Int32 DestType, Double PntLeft, Double PntTop, Double PntRight, Double PntBottom, Int32 NewWindow)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineRemoteDestination",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, FileName, OpenPage, Zoom, DestType, PntLeft, PntTop, PntRight, PntBottom, NewWindow }); }


		/// <summary>
		/// SetItalic comes before SetBold in the array, so their positions must stay in that order.
		/// </summary>
		public Int32 SetOutlineStyle (Int32 OutlineID, Int32 SetItalic, Int32 SetBold)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineStyle",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, SetItalic, SetBold }); }


		/// <summary>
		/// NewTitle is forwarded as a .NET String, and how it is stored is decided by the COM side.
		/// </summary>
		public Int32 SetOutlineTitle (Int32 OutlineID, String NewTitle)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineTitle",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, NewTitle }); }


		/// <summary>
		/// Link is passed through as an unchecked string.
		/// </summary>
		public Int32 SetOutlineWebLink (Int32 OutlineID, String Link)
			{ return (Int32) this.comType.InvokeMember ("SetOutlineWebLink",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OutlineID, Link }); }


		/// <summary>
		/// Takes three Int32 values in stroking, other, mode order.
		/// </summary>
		public Int32 SetOverprint (Int32 StrokingOverprint, Int32 OtherOverprint, Int32 OverprintMode)
			{ return (Int32) this.comType.InvokeMember ("SetOverprint",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { StrokingOverprint, OtherOverprint, OverprintMode }); }


		/// <summary>
		/// NewMode is forwarded unchanged, with no validation here.
		/// </summary>
		public Int32 SetPDFAMode (Int32 NewMode)
			{ return (Int32) this.comType.InvokeMember ("SetPDFAMode",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewMode }); }


		/// <summary>
		/// Despite the Byte in their names, the three colour parts are boxed as Int32 values,
		/// unlike the Double colour setters, so no narrowing happens here.
		/// </summary>
		public Int32 SetPNGTransparencyColor (Int32 RedByte, Int32 GreenByte, Int32 BlueByte)
			{ return (Int32) this.comType.InvokeMember ("SetPNGTransparencyColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { RedByte, GreenByte, BlueByte }); }


		/// <summary>
		/// MenuItem is the only argument, as in SetOpenActionMenu.
		/// </summary>
		public Int32 SetPageActionMenu (String MenuItem)
			{ return (Int32) this.comType.InvokeMember ("SetPageActionMenu",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { MenuItem }); }


		/// <summary>
		/// Takes BoxType, then Left, Top, Width, Height; this group uses a width and height, unlike
		/// the Right/Bottom form of the destination setters.
		/// </summary>
		public Int32 SetPageBox (Int32 BoxType, Double Left, Double Top, Double Width, Double Height)
			{ return (Int32) this.comType.InvokeMember ("SetPageBox",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { BoxType, Left, Top, Width, Height }); }


		/// <summary>
		/// Handles the byte array as SetObjectFromVariant does, with the array as the only
		/// argument.
		/// </summary>
		public Int32 SetPageContentFromVariant (Byte[] NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetPageContentFromVariant",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewValue }); }


		/// <summary>
		/// Width precedes height in the argument array.
		/// </summary>
		public Int32 SetPageDimensions (Double NewPageWidth, Double NewPageHeight)
			{ return (Int32) this.comType.InvokeMember ("SetPageDimensions",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewPageWidth, NewPageHeight }); }


		/// <summary>
		/// An integer code is passed as the only argument.
		/// </summary>
		public Int32 SetPageLayout (Int32 NewPageLayout)
			{ return (Int32) this.comType.InvokeMember ("SetPageLayout",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewPageLayout }); }


		/// <summary>
		/// The integer code is forwarded, and the result is unboxed like every other wrapper here.
		/// </summary>
		public Int32 SetPageMode (Int32 NewPageMode)
			{ return (Int32) this.comType.InvokeMember ("SetPageMode",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewPageMode }); }


		/// <summary>
		/// PaperName is passed as a string, and nothing on this side maps it to dimensions.
		/// </summary>
		public Int32 SetPageSize (String PaperName)
			{ return (Int32) this.comType.InvokeMember ("SetPageSize",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { PaperName }); }


		/// <summary>
		/// Passes null instead of an argument array, which InvokeMember treats as a call with no
		/// arguments.
		/// </summary>
		public Int32 SetPageThumbnail()
			{ return (Int32) this.comType.InvokeMember ("SetPageThumbnail",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, null); }


		/// <summary>
		/// CS, Isolate and Knockout go through as three Int32 values in that order.
		/// </summary>
		public Int32 SetPageTransparencyGroup (Int32 CS, Int32 Isolate, Int32 Knockout)
			{ return (Int32) this.comType.InvokeMember ("SetPageTransparencyGroup",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { CS, Isolate, Knockout }); }


		/// <summary>
		/// UserUnit is a Double, so an integer argument such as 2 arrives boxed as 2.0.
		/// </summary>
		public Int32 SetPageUserUnit (Double UserUnit)
			{ return (Int32) this.comType.InvokeMember ("SetPageUserUnit",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { UserUnit }); }


		/// <summary>
		/// NewPrecision is forwarded as a boxed Int32.
		/// </summary>
		public Int32 SetPrecision (Int32 NewPrecision)
			{ return (Int32) this.comType.InvokeMember ("SetPrecision",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewPrecision }); }


		/// <summary>
		/// The byte array is handled as in the other FromVariant wrappers.
		/// </summary>
		public Int32 SetPrinterDevModeFromVariant (Byte[] Source)
			{ return (Int32) this.comType.InvokeMember ("SetPrinterDevModeFromVariant",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Source }); }


		/// <summary>
		/// An integer code is forwarded unchanged.
		/// </summary>
		public Int32 SetRenderCropType (Int32 NewCropType)
			{ return (Int32) this.comType.InvokeMember ("SetRenderCropType",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewCropType }); }


		/// <summary>
		/// An Int32 flag, not a bool, is forwarded as given.
		/// </summary>
		public Int32 SetRenderDCErasePage (Int32 NewErasePage)
			{ return (Int32) this.comType.InvokeMember ("SetRenderDCErasePage",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewErasePage }); }


		/// <summary>
		/// Takes two Int32 offsets, X before Y; unlike most coordinate setters here they are
		/// integers, not doubles.
		/// </summary>
		public Int32 SetRenderDCOffset (Int32 NewOffsetX, Int32 NewOffsetY)
			{ return (Int32) this.comType.InvokeMember ("SetRenderDCOffset",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewOffsetX, NewOffsetY }); }


		/// <summary>
		/// OptionID and NewValue bind by position; nothing here restricts which option IDs are
		/// allowed.
		/// </summary>
		public Int32 SetRenderOptions (Int32 OptionID, Int32 NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetRenderOptions",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionID, NewValue }); }


		/// <summary>
		/// The Double scale is forwarded, and zero or negative values are not checked here.
		/// </summary>
		public Int32 SetRenderScale (Double NewScale)
			{ return (Int32) this.comType.InvokeMember ("SetRenderScale",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewScale }); }


		/// <summary>
		/// Same shape as SetRenderScale but dispatched to a different COM method name.
		/// </summary>
		public Int32 SetScale (Double NewScale)
			{ return (Int32) this.comType.InvokeMember ("SetScale",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewScale }); }


		/// <summary>
		/// SignProcessID is an Int32 handle the caller must already hold; this wrapper does not
		/// track it.
		/// </summary>
		public Int32 SetSignProcessField (Int32 SignProcessID, String SignatureFieldName)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessField",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, SignatureFieldName }); }


		/// <summary>
		/// The bounds use Left, Top, Width, Height order, matching SetPageBox.
		/// </summary>
		public Int32 SetSignProcessFieldBounds (Int32 SignProcessID, Double Left, Double Top, Double Width, Double Height)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessFieldBounds",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, Left, Top, Width, Height }); }


		/// <summary>
		/// The image file name is passed only as text, and no file access happens in this wrapper.
		/// </summary>
		public Int32 SetSignProcessFieldImageFromFile (Int32 SignProcessID, String ImageFileName, Int32 Options)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessFieldImageFromFile",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, ImageFileName, Options }); }


		/// <summary>
		/// The page number is forwarded with no range check.
		/// </summary>
		public Int32 SetSignProcessFieldPage (Int32 SignProcessID, Int32 SignaturePage)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessFieldPage",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, SignaturePage }); }


		/// <summary>
		/// Three strings follow the ID in Reason, Location, ContactInfo order; as far as this code
		/// is concerned, any of them may be null.
		/// </summary>
		public Int32 SetSignProcessInfo (Int32 SignProcessID, String Reason, String Location, String ContactInfo)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessInfo",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, Reason, Location, ContactInfo }); }


		/// <summary>
		/// Two Int32 handles are passed positionally.
		/// </summary>
		public Int32 SetSignProcessKeyset (Int32 SignProcessID, Int32 KeysetID)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessKeyset",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, KeysetID }); }


		/// <summary>
		/// Takes the file name, then the password, both as plain strings bound by position.
		/// </summary>
		public Int32 SetSignProcessPFXFromFile (Int32 SignProcessID, String PFXFileName, String PFXPassword)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessPFXFromFile",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, PFXFileName, PFXPassword }); }


		/// <summary>
		/// SignatureLength goes through as an Int32, with no bound applied here.
		/// </summary>
		public Int32 SetSignProcessPassthrough (Int32 SignProcessID, Int32 SignatureLength)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessPassthrough",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, SignatureLength }); }


		/// <summary>
		/// SubFilter is an integer code forwarded unchanged.
		/// </summary>
		public Int32 SetSignProcessSubFilter (Int32 SignProcessID, Int32 SubFilter)
			{ return (Int32) this.comType.InvokeMember ("SetSignProcessSubFilter",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { SignProcessID, SubFilter }); }


		/// <summary>
		/// Mode is a String here, unlike the Int32 mode codes of the other setters.
		/// </summary>
		public Int32 SetTabOrderMode (String Mode)
			{ return (Int32) this.comType.InvokeMember ("SetTabOrderMode",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Mode }); }


		/// <summary>
		/// TableID and BorderIndex precede the RGB doubles.
		/// </summary>
		public Int32 SetTableBorderColor (Int32 TableID, Int32 BorderIndex, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTableBorderColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, BorderIndex, Red, Green, Blue }); }


		/// <summary>
		/// CMYK counterpart of SetTableBorderColor: the same leading IDs, then four doubles.
		/// </summary>
		public Int32 SetTableBorderColorCMYK (Int32 TableID, Int32 BorderIndex, Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTableBorderColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, BorderIndex, C, M, Y, K }); }


		/// <summary>
		/// NewWidth is a Double that follows the two Int32 indices.
		/// </summary>
		public Int32 SetTableBorderWidth (Int32 TableID, Int32 BorderIndex, Double NewWidth)
			{ return (Int32) this.comType.InvokeMember ("SetTableBorderWidth",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, BorderIndex, NewWidth }); }


		/// <summary>
		/// The cell-range wrappers share a FirstRow, FirstColumn, LastRow, LastColumn block after
		/// TableID, with rows and columns alternating, so rows 1 to 3 of column 2 are passed as
		/// (id, 1, 2, 3, 2, ...).
		/// </summary>
		public Int32 SetTableCellAlignment (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Int32 NewCellAlignment)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellAlignment",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, NewCellAlignment }); }


		/// <summary>
		/// The range block is followed by three colour doubles, eight arguments in all.
		/// </summary>
		public Int32 SetTableCellBackgroundColor (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellBackgroundColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, Red, Green, Blue }); }


		/// <summary>
		/// The range block is followed by C, M, Y, K, nine arguments in all.
		/// </summary>
		public Int32 SetTableCellBackgroundColorCMYK (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellBackgroundColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, C, M, Y, K }); }


		/// <summary>
		/// BorderIndex sits between the range block and the colour values here.
		/// </summary>
		public Int32 SetTableCellBorderColor (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Int32 BorderIndex, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellBorderColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, Red, Green, Blue }); }


		/// <summary>
		/// Takes ten arguments: ID, range block, BorderIndex, then four CMYK doubles.
		/// </summary>
		public Int32 SetTableCellBorderColorCMYK (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Int32 BorderIndex, Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellBorderColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, C, M, Y, K }); }


		/// <summary>
		/// Same leading layout as SetTableCellBorderColor, with a single Double width at the end.
		/// </summary>
		public Int32 SetTableCellBorderWidth (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Int32 BorderIndex, Double NewWidth)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellBorderWidth",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, NewWidth }); }


		/// <summary>
		/// Addresses one cell by RowNumber and ColumnNumber rather than a range; HTMLText is
		/// forwarded unparsed.
		/// </summary>
		public Int32 SetTableCellContent (Int32 TableID, Int32 RowNumber, Int32 ColumnNumber, String HTMLText)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellContent",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, RowNumber, ColumnNumber, HTMLText }); }


		/// <summary>
		/// Padding also takes a BorderIndex after the range block, like the border setters.
		/// </summary>
		public Int32 SetTableCellPadding (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Int32 BorderIndex, Double NewPadding)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellPadding",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, BorderIndex, NewPadding }); }


		/// <summary>
		/// The range block is followed by red, green, blue doubles.
		/// </summary>
		public Int32 SetTableCellTextColor (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellTextColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, Red, Green, Blue }); }


		/// <summary>
		/// The range block is followed by four CMYK doubles.
		/// </summary>
		public Int32 SetTableCellTextColorCMYK (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellTextColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, C, M, Y, K }); }


		/// <summary>
		/// NewTextSize is the Double after the range block.
		/// </summary>
		public Int32 SetTableCellTextSize (Int32 TableID, Int32 FirstRow, Int32 FirstColumn, Int32 LastRow, Int32 LastColumn, Double NewTextSize)
			{ return (Int32) this.comType.InvokeMember ("SetTableCellTextSize",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn, NewTextSize }); }


		/// <summary>
		/// A column-only range, FirstColumn and LastColumn, is followed by the width.
		/// </summary>
		public Int32 SetTableColumnWidth (Int32 TableID, Int32 FirstColumn, Int32 LastColumn, Double NewWidth)
			{ return (Int32) this.comType.InvokeMember ("SetTableColumnWidth",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstColumn, LastColumn, NewWidth }); }


		/// <summary>
		/// A row-only range, FirstRow and LastRow, is followed by the height.
		/// </summary>
		public Int32 SetTableRowHeight (Int32 TableID, Int32 FirstRow, Int32 LastRow, Double NewHeight)
			{ return (Int32) this.comType.InvokeMember ("SetTableRowHeight",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, FirstRow, LastRow, NewHeight }); }


		/// <summary>
		/// ThinBorders is an Int32 flag placed before the colour values.
		/// </summary>
		public Int32 SetTableThinBorders (Int32 TableID, Int32 ThinBorders, Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTableThinBorders",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, ThinBorders, Red, Green, Blue }); }


		/// <summary>
		/// CMYK form of SetTableThinBorders, with six arguments.
		/// </summary>
		public Int32 SetTableThinBordersCMYK (Int32 TableID, Int32 ThinBorders, Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTableThinBordersCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TableID, ThinBorders, C, M, Y, K }); }


		/// <summary>
		/// Only a string is passed; any file creation or access happens in the COM object.
		/// </summary>
		public Int32 SetTempFile (String FileName)
			{ return (Int32) this.comType.InvokeMember ("SetTempFile",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { FileName }); }


		/// <summary>
		/// NewPath is forwarded unchecked, with no separator handling here.
		/// </summary>
		public Int32 SetTempPath (String NewPath)
			{ return (Int32) this.comType.InvokeMember ("SetTempPath",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { NewPath }); }


		/// <summary>
		/// An integer alignment code is forwarded.
		/// </summary>
		public Int32 SetTextAlign (Int32 TextAlign)
			{ return (Int32) this.comType.InvokeMember ("SetTextAlign",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { TextAlign }); }


		/// <summary>
		/// CharSpacing is a Double, and negative values are passed through.
		/// </summary>
		public Int32 SetTextCharSpacing (Double CharSpacing)
			{ return (Int32) this.comType.InvokeMember ("SetTextCharSpacing",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { CharSpacing }); }


		/// <summary>
		/// The RGB doubles go in the same order as in SetLineColor.
		/// </summary>
		public Int32 SetTextColor (Double Red, Double Green, Double Blue)
			{ return (Int32) this.comType.InvokeMember ("SetTextColor",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Red, Green, Blue }); }


		/// <summary>
		/// The CMYK doubles go in the same order as in SetLineColorCMYK.
		/// </summary>
		public Int32 SetTextColorCMYK (Double C, Double M, Double Y, Double K)
			{ return (Int32) this.comType.InvokeMember ("SetTextColorCMYK",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { C, M, Y, K }); }


		/// <summary>
		/// Takes the colour name, then the tint, matching SetLineColorSep.
		/// </summary>
		public Int32 SetTextColorSep (String ColorName, Double Tint)
			{ return (Int32) this.comType.InvokeMember ("SetTextColorSep",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { ColorName, Tint }); }


		/// <summary>
		/// Uses Left, Top, Width, Height order, the same width/height form as SetPageBox.
		/// </summary>
		public Int32 SetTextExtractionArea (Double Left, Double Top, Double Width, Double Height)
			{ return (Int32) this.comType.InvokeMember ("SetTextExtractionArea",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Left, Top, Width, Height }); }


		/// <summary>
		/// Option ID and value bind positionally, as in SetRenderOptions.
		/// </summary>
		public Int32 SetTextExtractionOptions (Int32 OptionID, Int32 NewValue)
			{ return (Int32) this.comType.InvokeMember ("SetTextExtractionOptions",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { OptionID, NewValue }); }


		/// <summary>
		/// Options is an Int32 followed by two Doubles, so a call with (0, 1, 1) boxes 0 as an
		/// Int32 and then 1.0 and 1.0 as doubles.
		/// </summary>
		public Int32 SetTextExtractionScaling (Int32 Options, Double Horizontal, Double Vertical)
			{ return (Int32) this.comType.InvokeMember ("SetTextExtractionScaling",
			System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new Object[] { Options, Horizontal, Vertical }); }
	}
}
