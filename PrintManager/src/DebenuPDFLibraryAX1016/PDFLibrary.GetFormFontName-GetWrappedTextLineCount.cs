/*
 * Forwards each typed C# call, by name, to a late-bound method of the same name, and converts the
 * untyped reply back to int, double, string or byte[]. Every method takes the same three steps: it
 * declares an object slot, calls Type.InvokeMember on the shared comType and comObject fields with
 * BindingFlags.InvokeMethod, the default binder and an argument array built from its own
 * parameters in declaration order, then casts or converts the reply. The only state used is those
 * two fields, and both must be set before any method here runs. Nothing here checks arguments,
 * caches lookups or catches errors, so every failure reaches the caller as a reflection or cast
 * exception.
 */
using System;
using System.Reflection;
using System.Text;

namespace DebenuPDFLibraryAX1016
{
	public partial class PDFLibrary
	{
		// int GetObjectCount ()
		public int GetObjectCount ()
		{
			// The reply is held as a plain object because InvokeMember is untyped; its C# type is
			// fixed only by the cast on the return line.
			object result;
			// The member is found by its string name on each call, with no cached delegate. A
			// misspelt name therefore compiles fine and fails only at run time with
			// MissingMethodException. The null binder selects the default binder, and comObject is
			// the instance the call is made on.
			result = comType.InvokeMember("GetObjectCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// Unboxing needs a boxed int exactly. A boxed 7 gives 7, but a boxed 7L or a boxed
			// short throws InvalidCastException even though the value fits, and a null reply
			// throws NullReferenceException.
			return (int)result;
		}
		// int GetObjectDecodeError (int ObjectNumber)
		public int GetObjectDecodeError (int ObjectNumber)
		{
			object result;
			// The one-element array {ObjectNumber} is matched to the target's parameters by
			// position. ObjectNumber is not range-checked, so a value such as -1 or one above
			// GetMaxObjectNumber goes straight through, and the target alone decides the outcome.
			result = comType.InvokeMember("GetObjectDecodeError",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ObjectNumber});
			return (int)result;
		}
		// int GetMaxObjectNumber ()
		public int GetMaxObjectNumber ()
		{
			object result;
			// Takes no arguments, so the empty array is what selects a parameterless member; an
			// array holding a single null would count as one argument instead.
			result = comType.InvokeMember("GetMaxObjectNumber",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// object GetObjectToVariant (int ObjectNumber)
		public byte[] GetObjectToVariant (int ObjectNumber)
		{
			object result;
			// The signature comment above gives the reply as object, but this wrapper narrows it
			// to byte[] on the return line, so callers never see other reply types.
			result = comType.InvokeMember("GetObjectToVariant",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ObjectNumber});
			// A null reply comes back as null, because a reference cast of null succeeds. Callers
			// must check for null before reading Length. A reply that is not a byte array, for
			// example an object[] whose items are bytes, throws InvalidCastException rather than
			// being copied element by element.
			return (byte[])result;
		}
		// string GetTempPath ()
		public string GetTempPath ()
		{
			object result;
			result = comType.InvokeMember("GetTempPath",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// Convert.ToString turns a null reply into an empty string rather than null, so a
			// missing value and an empty one look the same to callers. A non-string reply is
			// formatted with the current culture: a boxed 1.5 can come back as "1,5" on some
			// locales.
			return Convert.ToString(result);
		}
		// double GetPageUserUnit ()
		public double GetPageUserUnit ()
		{
			object result;
			result = comType.InvokeMember("GetPageUserUnit",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// Only a boxed double unboxes here. A boxed int 72 throws InvalidCastException even
			// though 72 is a valid double, so the target must reply with a double.
			return (double)result;
		}
		// double GetPageBox (int BoxType, int Dimension)
		public double GetPageBox (int BoxType, int Dimension)
		{
			object result;
			// BoxType and Dimension are both int, so a swapped pair at the call site still
			// compiles. GetPageBox(2, 3) sends 2 as the first argument and 3 as the second, and
			// the target reads them in that order.
			result = comType.InvokeMember("GetPageBox",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {BoxType, Dimension});
			return (double)result;
		}
		// string GetPageJavaScript (string ActionType)
		public string GetPageJavaScript (string ActionType)
		{
			object result;
			// ActionType is passed exactly as given, with no trimming or case folding, so the
			// target sees the caller's spelling unchanged.
			result = comType.InvokeMember("GetPageJavaScript",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ActionType});
			return Convert.ToString(result);
		}
		// string GetPageText (int ExtractOptions)
		public string GetPageText (int ExtractOptions)
		{
			object result;
			// Any exception thrown inside the invoked member surfaces here wrapped in
			// TargetInvocationException. The target's own error is in InnerException, which is
			// where callers should look.
			result = comType.InvokeMember("GetPageText",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ExtractOptions});
			return Convert.ToString(result);
		}
		// string GetPageMetricsToString (int StartPage, int EndPage, int Options)
		public string GetPageMetricsToString (int StartPage, int EndPage, int Options)
		{
			object result;
			// No check that StartPage is at most EndPage. A call such as (5, 2, 0) is forwarded
			// unchanged, and the target decides whether that yields an empty string or an error.
			result = comType.InvokeMember("GetPageMetricsToString",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {StartPage, EndPage, Options});
			return Convert.ToString(result);
		}
		// int GetPageMode ()
		public int GetPageMode ()
		{
			object result;
			// Each wrapper makes exactly one call and keeps nothing afterwards. Calling
			// GetPageMode twice queries the target twice, so any change made between calls is
			// seen.
			result = comType.InvokeMember("GetPageMode",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetPageLayout ()
		public int GetPageLayout ()
		{
			object result;
			result = comType.InvokeMember("GetPageLayout",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetViewerPreferences (int Option)
		public int GetViewerPreferences (int Option)
		{
			object result;
			// Option is boxed into the argument array as an int. The target receives the caller's
			// value without mapping or validation.
			result = comType.InvokeMember("GetViewerPreferences",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Option});
			return (int)result;
		}
		// int GetOpenActionDestination ()
		public int GetOpenActionDestination ()
		{
			object result;
			result = comType.InvokeMember("GetOpenActionDestination",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// The int reply is returned as is. Whether a value such as 0 or a negative number
			// means "none" is settled by the target, not by anything here.
			return (int)result;
		}
		// string GetOpenActionJavaScript ()
		public string GetOpenActionJavaScript ()
		{
			object result;
			result = comType.InvokeMember("GetOpenActionJavaScript",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return Convert.ToString(result);
		}
		// string GetGlobalJavaScript (string PackageName)
		public string GetGlobalJavaScript (string PackageName)
		{
			object result;
			// A null PackageName goes into the argument array as a null element, and the call
			// still goes ahead. How the target treats a null argument is outside this wrapper.
			result = comType.InvokeMember("GetGlobalJavaScript",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {PackageName});
			return Convert.ToString(result);
		}
		// string GetPrinterNames ()
		public string GetPrinterNames ()
		{
			object result;
			result = comType.InvokeMember("GetPrinterNames",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// The whole reply is converted as one string. This method does no splitting or
			// parsing, so callers that need separate entries must divide the text themselves.
			return Convert.ToString(result);
		}
		// object GetPrintPreviewBitmapToVariant (string PrinterName, int PreviewPage, int PrintOptions, int MaxDimension, int PreviewOptions)
		public byte[] GetPrintPreviewBitmapToVariant (string PrinterName, int PreviewPage, int PrintOptions, int MaxDimension, int PreviewOptions)
		{
			object result;
			// Five arguments are packed in declaration order: the string PrinterName first, then
			// four ints. Getting the order of PreviewPage, PrintOptions, MaxDimension and
			// PreviewOptions wrong still compiles, because all four share a type.
			result = comType.InvokeMember("GetPrintPreviewBitmapToVariant",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {PrinterName, PreviewPage, PrintOptions, MaxDimension, PreviewOptions});
			// As with the other ToVariant wrappers, the object reply from the signature comment is
			// narrowed to byte[]. A null reply yields null, and any other reply type throws
			// InvalidCastException.
			return (byte[])result;
		}
		// string GetPrinterBins (string PrinterName)
		public string GetPrinterBins (string PrinterName)
		{
			object result;
			// PrinterName is forwarded without any lookup against GetPrinterNames. An unknown name
			// is handled entirely by the target.
			result = comType.InvokeMember("GetPrinterBins",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {PrinterName});
			return Convert.ToString(result);
		}
		// string GetPrinterMediaTypes (string PrinterName)
		public string GetPrinterMediaTypes (string PrinterName)
		{
			object result;
			result = comType.InvokeMember("GetPrinterMediaTypes",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {PrinterName});
			return Convert.ToString(result);
		}
		// int GetPageViewPortCount ()
		public int GetPageViewPortCount ()
		{
			object result;
			// Count and ID wrappers are independent calls. If anything changes between a
			// GetPageViewPortCount call and a later GetPageViewPortID call, the index passed may
			// no longer match the count seen.
			result = comType.InvokeMember("GetPageViewPortCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetPageViewPortID (int Index)
		public int GetPageViewPortID (int Index)
		{
			object result;
			// Index is passed through unchecked. Whether it is zero- or one-based, and what
			// happens outside the range, is decided by the target.
			result = comType.InvokeMember("GetPageViewPortID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Index});
			return (int)result;
		}
		// string GetViewPortName (int ViewPortID)
		public string GetViewPortName (int ViewPortID)
		{
			object result;
			result = comType.InvokeMember("GetViewPortName",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ViewPortID});
			// A null reply becomes an empty string here, so a viewport with no name and a failed
			// lookup that returns null cannot be told apart.
			return Convert.ToString(result);
		}
		// double GetViewPortBBox (int ViewPortID, int Dimension)
		public double GetViewPortBBox (int ViewPortID, int Dimension)
		{
			object result;
			// Both ints go positionally: ViewPortID first, Dimension second. The double reply must
			// arrive boxed as double or the return line throws.
			result = comType.InvokeMember("GetViewPortBBox",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ViewPortID, Dimension});
			return (double)result;
		}
		// int GetViewPortMeasureDict (int ViewPortID)
		public int GetViewPortMeasureDict (int ViewPortID)
		{
			object result;
			// The reply is an int handle that this wrapper neither checks nor stores; the caller
			// must keep it if later calls need it.
			result = comType.InvokeMember("GetViewPortMeasureDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ViewPortID});
			return (int)result;
		}
		// int GetViewPortPtDataDict (int ViewPortID)
		public int GetViewPortPtDataDict (int ViewPortID)
		{
			object result;
			result = comType.InvokeMember("GetViewPortPtDataDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ViewPortID});
			return (int)result;
		}
		// double GetMeasureDictBoundsItem (int MeasureDictID, int ItemIndex)
		public double GetMeasureDictBoundsItem (int MeasureDictID, int ItemIndex)
		{
			object result;
			// MeasureDictID and ItemIndex are forwarded unchanged. Pairing an item index with the
			// count from GetMeasureDictBoundsCount is left to the caller, as nothing here checks
			// it.
			result = comType.InvokeMember("GetMeasureDictBoundsItem",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID, ItemIndex});
			return (double)result;
		}
		// int GetMeasureDictBoundsCount (int MeasureDictID)
		public int GetMeasureDictBoundsCount (int MeasureDictID)
		{
			object result;
			// The count is returned as given. A loop written as for (i = 0; i < count; i++)
			// assumes zero-based items, which this wrapper does not confirm.
			result = comType.InvokeMember("GetMeasureDictBoundsCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// int GetMeasureDictCoordinateSystem (int MeasureDictID)
		public int GetMeasureDictCoordinateSystem (int MeasureDictID)
		{
			object result;
			// The int reply is returned raw, with no enum mapping. Callers compare it with the
			// target's own codes.
			result = comType.InvokeMember("GetMeasureDictCoordinateSystem",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// int GetMeasureDictDCSDict (int MeasureDictID)
		public int GetMeasureDictDCSDict (int MeasureDictID)
		{
			object result;
			result = comType.InvokeMember("GetMeasureDictDCSDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// int GetMeasureDictGCSDict (int MeasureDictID)
		public int GetMeasureDictGCSDict (int MeasureDictID)
		{
			object result;
			result = comType.InvokeMember("GetMeasureDictGCSDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// double GetMeasureDictGPTSItem (int MeasureDictID, int ItemIndex)
		public double GetMeasureDictGPTSItem (int MeasureDictID, int ItemIndex)
		{
			object result;
			// The same positional pattern as the Bounds pair: ID first, index second. Swapping
			// them compiles, since both are int, but addresses a different item.
			result = comType.InvokeMember("GetMeasureDictGPTSItem",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID, ItemIndex});
			return (double)result;
		}
		// int GetMeasureDictGPTSCount (int MeasureDictID)
		public int GetMeasureDictGPTSCount (int MeasureDictID)
		{
			object result;
			result = comType.InvokeMember("GetMeasureDictGPTSCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// double GetMeasureDictLPTSItem (int MeasureDictID, int ItemIndex)
		public double GetMeasureDictLPTSItem (int MeasureDictID, int ItemIndex)
		{
			object result;
			result = comType.InvokeMember("GetMeasureDictLPTSItem",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID, ItemIndex});
			return (double)result;
		}
		// int GetMeasureDictLPTSCount (int MeasureDictID)
		public int GetMeasureDictLPTSCount (int MeasureDictID)
		{
			object result;
			result = comType.InvokeMember("GetMeasureDictLPTSCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID});
			return (int)result;
		}
		// int GetMeasureDictPDU (int MeasureDictID, int UnitIndex)
		public int GetMeasureDictPDU (int MeasureDictID, int UnitIndex)
		{
			object result;
			// UnitIndex is the second element of the array. A call such as GetMeasureDictPDU(4, 1)
			// sends {4, 1} to the target.
			result = comType.InvokeMember("GetMeasureDictPDU",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MeasureDictID, UnitIndex});
			return (int)result;
		}
		// string GetPageLabel (int Page)
		public string GetPageLabel (int Page)
		{
			object result;
			// Page is boxed as the only argument. No clamping to the document's page range happens
			// before the call.
			result = comType.InvokeMember("GetPageLabel",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Page});
			return Convert.ToString(result);
		}
		// int GetNextOutline (int OutlineID)
		public int GetNextOutline (int OutlineID)
		{
			object result;
			// Next, parent and previous lookups are three separate calls. Walking a tree by
			// chaining them costs one reflection call per step, and the stopping value comes from
			// the target.
			result = comType.InvokeMember("GetNextOutline",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetParentOutline (int OutlineID)
		public int GetParentOutline (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetParentOutline",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetPrevOutline (int OutlineID)
		public int GetPrevOutline (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetPrevOutline",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetImagePageCount (string FileName)
		public int GetImagePageCount (string FileName)
		{
			object result;
			// FileName is sent as a string path. Nothing here checks that the file exists or
			// normalises the path before the target uses it.
			result = comType.InvokeMember("GetImagePageCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {FileName});
			return (int)result;
		}
		// int GetImagePageCountFromString (string Source)
		public int GetImagePageCountFromString (string Source)
		{
			object result;
			// Source is a .NET string and is passed as a string argument. Whatever form the target
			// expects it to take is not enforced here.
			result = comType.InvokeMember("GetImagePageCountFromString",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Source});
			return (int)result;
		}
		// int GetImagePtDataDict (void)
		public int GetImagePtDataDict ()
		{
			object result;
			// The "(void)" in the signature comment maps to the empty argument array here; the C#
			// method takes no parameters.
			result = comType.InvokeMember("GetImagePtDataDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetImageMeasureDict (void)
		public int GetImageMeasureDict ()
		{
			object result;
			result = comType.InvokeMember("GetImageMeasureDict",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetOutlineID (int Index)
		public int GetOutlineID (int Index)
		{
			object result;
			result = comType.InvokeMember("GetOutlineID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Index});
			return (int)result;
		}
		// int GetOutlineDest (int OutlineID)
		public int GetOutlineDest (int OutlineID)
		{
			object result;
			// OutlineID is forwarded and the int reply is returned unboxed. A reply boxed as any
			// other integer type throws InvalidCastException.
			result = comType.InvokeMember("GetOutlineDest",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetOutlineActionID (int OutlineID)
		public int GetOutlineActionID (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineActionID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// string GetOutlineOpenFile (int OutlineID)
		public string GetOutlineOpenFile (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineOpenFile",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			// Convert.ToString yields an empty string when the target replies with null, so
			// callers testing for "no file" should test for an empty string rather than for null.
			return Convert.ToString(result);
		}
		// string GetOutlineWebLink (int OutlineID)
		public string GetOutlineWebLink (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineWebLink",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			// The string comes back unchanged apart from the null-to-empty conversion. No escaping
			// or validation is applied before callers use it.
			return Convert.ToString(result);
		}
		// string GetOutlineJavaScript (int OutlineID)
		public string GetOutlineJavaScript (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineJavaScript",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return Convert.ToString(result);
		}
		// int GetOutlinePage (int OutlineID)
		public int GetOutlinePage (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlinePage",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetOutlineObjectNumber (int OutlineID)
		public int GetOutlineObjectNumber (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineObjectNumber",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// int GetOutlineStyle (int OutlineID)
		public int GetOutlineStyle (int OutlineID)
		{
			object result;
			result = comType.InvokeMember("GetOutlineStyle",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID});
			return (int)result;
		}
		// double GetOutlineColor (int OutlineID, int ColorComponent)
		public double GetOutlineColor (int OutlineID, int ColorComponent)
		{
			object result;
			// ColorComponent selects one component per call. Reading several components therefore
			// takes one reflection call each; with three components that is three calls to build
			// one colour.
			result = comType.InvokeMember("GetOutlineColor",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OutlineID, ColorComponent});
			return (double)result;
		}
		// int GetNamedDestination (string DestName)
		public int GetNamedDestination (string DestName)
		{
			object result;
			// DestName is matched by the target, not here. Case, spacing and encoding rules are
			// whatever the target applies.
			result = comType.InvokeMember("GetNamedDestination",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {DestName});
			return (int)result;
		}
		// int GetTableRowCount (int TableID)
		public int GetTableRowCount (int TableID)
		{
			object result;
			result = comType.InvokeMember("GetTableRowCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID});
			return (int)result;
		}
		// int GetTableColumnCount (int TableID)
		public int GetTableColumnCount (int TableID)
		{
			object result;
			result = comType.InvokeMember("GetTableColumnCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID});
			return (int)result;
		}
		// string GetTableCellStrProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		public string GetTableCellStrProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			object result;
			// Four ints are packed in the order TableID, RowNumber, ColumnNumber, Tag. The Str,
			// Dbl and Int variants differ only in the member name and in the conversion on the
			// return line.
			result = comType.InvokeMember("GetTableCellStrProperty",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID, RowNumber, ColumnNumber, Tag});
			return Convert.ToString(result);
		}
		// double GetTableCellDblProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		public double GetTableCellDblProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			object result;
			result = comType.InvokeMember("GetTableCellDblProperty",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID, RowNumber, ColumnNumber, Tag});
			// Even if Tag names a property the target stores as an integer, this variant unboxes
			// as double only, so a boxed int reply throws InvalidCastException.
			return (double)result;
		}
		// int GetTableCellIntProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		public int GetTableCellIntProperty (int TableID, int RowNumber, int ColumnNumber, int Tag)
		{
			object result;
			result = comType.InvokeMember("GetTableCellIntProperty",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID, RowNumber, ColumnNumber, Tag});
			// The Int variant unboxes strictly to int. A boxed double such as 3.0 would throw
			// rather than be rounded.
			return (int)result;
		}
		// int GetTableLastDrawnRow (int TableID)
		public int GetTableLastDrawnRow (int TableID)
		{
			object result;
			result = comType.InvokeMember("GetTableLastDrawnRow",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TableID});
			return (int)result;
		}
		// int GetOrigin (void)
		public int GetOrigin ()
		{
			object result;
			// Parameterless query. The reply comes from whatever state the target holds at the
			// moment of the call.
			result = comType.InvokeMember("GetOrigin",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// int GetWrappedTextLineCount (double Width, string Text)
		public int GetWrappedTextLineCount (double Width, string Text)
		{
			object result;
			// Width is boxed as a double and Text as a string, in that order. An int passed for
			// Width at the call site is widened to double by C# before boxing, so the target
			// always receives a double.
			result = comType.InvokeMember("GetWrappedTextLineCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, Text});
			return (int)result;
		}
		// double GetWrappedTextHeight (double Width, string Text)
		public double GetWrappedTextHeight (double Width, string Text)
		{
			object result;
			result = comType.InvokeMember("GetWrappedTextHeight",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, Text});
			// The height comes back as a double. Calling this after GetWrappedTextLineCount makes
			// a second, independent call; nothing here ties the two results to the same text
			// state.
			return (double)result;
		}
		// string GetWrappedText (double Width, string Delimiter, string Text)
		public string GetWrappedText (double Width, string Delimiter, string Text)
		{
			object result;
			// Three arguments go in the order Width, Delimiter, Text. Delimiter and Text are both
			// strings, so swapping them compiles and silently sends the wrong values.
			result = comType.InvokeMember("GetWrappedText",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, Delimiter, Text});
			return Convert.ToString(result);
		}
		// string GetWrappedTextBreakString (double Width, string Delimiter, string Text)
		public string GetWrappedTextBreakString (double Width, string Delimiter, string Text)
		{
			object result;
			// Same argument layout as GetWrappedText, but a different member name. The wrapper
			// code is otherwise identical, so any difference in output comes only from the target.
			result = comType.InvokeMember("GetWrappedTextBreakString",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, Delimiter, Text});
			return Convert.ToString(result);
		}
		// double GetTextSize (void)
		public double GetTextSize ()
		{
			object result;
			result = comType.InvokeMember("GetTextSize",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (double)result;
		}
		// double GetTextWidth (string Text)
		public double GetTextWidth (string Text)
		{
			object result;
			// Text is the only argument. A null Text is sent as a null element, and the reply must
			// still be a boxed double or the return line throws.
			result = comType.InvokeMember("GetTextWidth",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Text});
			return (double)result;
		}
		// double GetTextHeight (void)
		public double GetTextHeight ()
		{
			object result;
			result = comType.InvokeMember("GetTextHeight",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (double)result;
		}
		// double GetTextAscent (void)
		public double GetTextAscent ()
		{
			object result;
			// Ascent, descent, height and size are four separate calls. Any change to target state
			// between them can make the values inconsistent with each other.
			result = comType.InvokeMember("GetTextAscent",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (double)result;
		}
		// double GetTextDescent (void)
		public double GetTextDescent ()
		{
			object result;
			result = comType.InvokeMember("GetTextDescent",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (double)result;
		}
		// int GetHTMLTextLineCount (double Width, string HTMLText)
		public int GetHTMLTextLineCount (double Width, string HTMLText)
		{
			object result;
			// HTMLText is forwarded as a raw string. No markup is parsed, escaped or checked here
			// before the target measures it.
			result = comType.InvokeMember("GetHTMLTextLineCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, HTMLText});
			return (int)result;
		}
		// double GetHTMLTextHeight (double Width, string HTMLText)
		public double GetHTMLTextHeight (double Width, string HTMLText)
		{
			object result;
			result = comType.InvokeMember("GetHTMLTextHeight",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Width, HTMLText});
			return (double)result;
		}
		// double GetHTMLTextWidth (double MaxWidth, string HTMLText)
		public double GetHTMLTextWidth (double MaxWidth, string HTMLText)
		{
			object result;
			// MaxWidth is boxed as a double. Unlike the Width parameters above, its role as an
			// upper limit rests with the target; nothing here compares it with the result.
			result = comType.InvokeMember("GetHTMLTextWidth",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {MaxWidth, HTMLText});
			return (double)result;
		}
		// int GetKerning (string CharPair)
		public int GetKerning (string CharPair)
		{
			object result;
			// CharPair is not checked for length. A string of one or three characters is forwarded
			// just as a two-character one is.
			result = comType.InvokeMember("GetKerning",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {CharPair});
			return (int)result;
		}
		// int GetSignProcessByteRange (int SignProcessID, int ArrayPosition)
		public int GetSignProcessByteRange (int SignProcessID, int ArrayPosition)
		{
			object result;
			// SignProcessID and ArrayPosition are sent positionally. Reading a full range takes
			// one call per position.
			result = comType.InvokeMember("GetSignProcessByteRange",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {SignProcessID, ArrayPosition});
			return (int)result;
		}
		// int GetSignProcessResult (int SignProcessID)
		public int GetSignProcessResult (int SignProcessID)
		{
			object result;
			result = comType.InvokeMember("GetSignProcessResult",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {SignProcessID});
			return (int)result;
		}
		// string GetUnicodeCharactersFromEncoding (int Encoding)
		public string GetUnicodeCharactersFromEncoding (int Encoding)
		{
			object result;
			// The parameter named Encoding is an int here and is unrelated to
			// System.Text.Encoding. Within this method the name shadows that type.
			result = comType.InvokeMember("GetUnicodeCharactersFromEncoding",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Encoding});
			return Convert.ToString(result);
		}
		// int GetStringListCount (int StringListID)
		public int GetStringListCount (int StringListID)
		{
			object result;
			result = comType.InvokeMember("GetStringListCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {StringListID});
			return (int)result;
		}
		// string GetStringListItem (int StringListID, int ItemIndex)
		public string GetStringListItem (int StringListID, int ItemIndex)
		{
			object result;
			// The ID and index pair is forwarded as {StringListID, ItemIndex}. The converted
			// string is returned, with null turned into an empty string.
			result = comType.InvokeMember("GetStringListItem",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {StringListID, ItemIndex});
			return Convert.ToString(result);
		}
		// string GetInformation (int Key)
		public string GetInformation (int Key)
		{
			object result;
			// Key is passed as an int. The meaning of each key value lives in the target, and this
			// wrapper accepts any int.
			result = comType.InvokeMember("GetInformation",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Key});
			return Convert.ToString(result);
		}
		// int GetPageImageList (int Options)
		public int GetPageImageList (int Options)
		{
			object result;
			// The int reply is returned without being kept. Callers needing the list later must
			// hold the value themselves, since this class does not record it.
			result = comType.InvokeMember("GetPageImageList",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Options});
			return (int)result;
		}
		// int GetImageListCount (int ImageListID)
		public int GetImageListCount (int ImageListID)
		{
			object result;
			result = comType.InvokeMember("GetImageListCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ImageListID});
			return (int)result;
		}
		// int GetImageID (int Index)
		public int GetImageID (int Index)
		{
			object result;
			result = comType.InvokeMember("GetImageID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Index});
			return (int)result;
		}
		// object GetImageListItemDataToVariant (int ImageListID, int ImageIndex, int Options)
		public byte[] GetImageListItemDataToVariant (int ImageListID, int ImageIndex, int Options)
		{
			object result;
			// Three ints are packed in the order ImageListID, ImageIndex, Options. The reply is
			// then narrowed to byte[] on the return line.
			result = comType.InvokeMember("GetImageListItemDataToVariant",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ImageListID, ImageIndex, Options});
			// A null reply passes through as null, and any non-byte[] reply throws
			// InvalidCastException. No copy or length check is made before the array is handed to
			// the caller.
			return (byte[])result;
		}
		// double GetImageListItemDblProperty (int ImageListID, int ImageIndex, int PropertyID)
		public double GetImageListItemDblProperty (int ImageListID, int ImageIndex, int PropertyID)
		{
			object result;
			result = comType.InvokeMember("GetImageListItemDblProperty",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ImageListID, ImageIndex, PropertyID});
			return (double)result;
		}
		// int GetImageListItemIntProperty (int ImageListID, int ImageIndex, int PropertyID)
		public int GetImageListItemIntProperty (int ImageListID, int ImageIndex, int PropertyID)
		{
			object result;
			// Same argument layout as the Dbl variant. Choosing between the two decides only the
			// unboxing target on the return line: int here, double there.
			result = comType.InvokeMember("GetImageListItemIntProperty",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {ImageListID, ImageIndex, PropertyID});
			return (int)result;
		}
		// string GetLatestPrinterNames (void)
		public string GetLatestPrinterNames ()
		{
			object result;
			// Parameterless. As with GetPrinterNames, the reply is converted as a single string
			// and not split here.
			result = comType.InvokeMember("GetLatestPrinterNames",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return Convert.ToString(result);
		}
		// object GetPrinterDevModeToVariant (string PrinterName)
		public byte[] GetPrinterDevModeToVariant (string PrinterName)
		{
			object result;
			result = comType.InvokeMember("GetPrinterDevModeToVariant",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {PrinterName});
			// PrinterName is the only argument. The byte[] returned is whatever array the
			// reflection call produced; this wrapper makes no copy of its own.
			return (byte[])result;
		}
		// double GetRenderScale (void)
		public double GetRenderScale ()
		{
			object result;
			result = comType.InvokeMember("GetRenderScale",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (double)result;
		}
		// string GetTabOrderMode (void)
		public string GetTabOrderMode ()
		{
			object result;
			// The reply is converted with Convert.ToString even though the target is expected to
			// return text, so a null becomes an empty string rather than null.
			result = comType.InvokeMember("GetTabOrderMode",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return Convert.ToString(result);
		}
		// object GetPageContentToVariant (void)
		public byte[] GetPageContentToVariant ()
		{
			object result;
			result = comType.InvokeMember("GetPageContentToVariant",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			// Takes no arguments and returns the reply cast to byte[]. A caller that gets null
			// should treat it as no data, since reading Length on it throws
			// NullReferenceException.
			return (byte[])result;
		}
		// int GetOptionalContentConfigCount (void)
		public int GetOptionalContentConfigCount ()
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentConfigCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// string GetFormFontName (int FontIndex)
		public string GetFormFontName (int FontIndex)
		{
			object result;
			// FontIndex is forwarded unchecked, so an index past the target's last font reaches
			// the target unchanged.
			result = comType.InvokeMember("GetFormFontName",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {FontIndex});
			return Convert.ToString(result);
		}
		// int GetOptionalContentGroupID (int Index)
		public int GetOptionalContentGroupID (int Index)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentGroupID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Index});
			return (int)result;
		}
		// string GetOptionalContentGroupName (int OptionalContentGroupID)
		public string GetOptionalContentGroupName (int OptionalContentGroupID)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentGroupName",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentGroupID});
			return Convert.ToString(result);
		}
		// int GetOptionalContentConfigOrderCount (int OptionalContentConfigID)
		public int GetOptionalContentConfigOrderCount (int OptionalContentConfigID)
		{
			object result;
			// The order count and the per-item calls below are separate reflection calls.
			// Iterating over ItemIndex values from a count taken once assumes nothing changes in
			// between.
			result = comType.InvokeMember("GetOptionalContentConfigOrderCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID});
			return (int)result;
		}
		// int GetOptionalContentConfigOrderItemID (int OptionalContentConfigID, int ItemIndex)
		public int GetOptionalContentConfigOrderItemID (int OptionalContentConfigID, int ItemIndex)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentConfigOrderItemID",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, ItemIndex});
			return (int)result;
		}
		// string GetOptionalContentConfigOrderItemLabel (int OptionalContentConfigID, int ItemIndex)
		public string GetOptionalContentConfigOrderItemLabel (int OptionalContentConfigID, int ItemIndex)
		{
			object result;
			// Label, Level and Type for one item take three separate calls, each with the same
			// {OptionalContentConfigID, ItemIndex} argument pair.
			result = comType.InvokeMember("GetOptionalContentConfigOrderItemLabel",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, ItemIndex});
			return Convert.ToString(result);
		}
		// int GetOptionalContentConfigOrderItemLevel (int OptionalContentConfigID, int ItemIndex)
		public int GetOptionalContentConfigOrderItemLevel (int OptionalContentConfigID, int ItemIndex)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentConfigOrderItemLevel",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, ItemIndex});
			return (int)result;
		}
		// int GetOptionalContentConfigOrderItemType (int OptionalContentConfigID, int ItemIndex)
		public int GetOptionalContentConfigOrderItemType (int OptionalContentConfigID, int ItemIndex)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentConfigOrderItemType",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, ItemIndex});
			return (int)result;
		}
		// int GetOptionalContentConfigLocked (int OptionalContentConfigID, int OptionalContentGroupID)
		public int GetOptionalContentConfigLocked (int OptionalContentConfigID, int OptionalContentGroupID)
		{
			object result;
			// Two IDs are passed, config first and group second. Both are int, so reversing them
			// compiles and queries a different pair.
			result = comType.InvokeMember("GetOptionalContentConfigLocked",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, OptionalContentGroupID});
			return (int)result;
		}
		// int GetOptionalContentConfigState (int OptionalContentConfigID, int OptionalContentGroupID)
		public int GetOptionalContentConfigState (int OptionalContentConfigID, int OptionalContentGroupID)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentConfigState",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentConfigID, OptionalContentGroupID});
			return (int)result;
		}
		// int GetOptionalContentGroupPrintable (int OptionalContentGroupID)
		public int GetOptionalContentGroupPrintable (int OptionalContentGroupID)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentGroupPrintable",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentGroupID});
			// The int reply is returned raw. Whether a non-zero value means true is left to the
			// caller's reading of the target's codes.
			return (int)result;
		}
		// int GetOptionalContentGroupVisible (int OptionalContentGroupID)
		public int GetOptionalContentGroupVisible (int OptionalContentGroupID)
		{
			object result;
			result = comType.InvokeMember("GetOptionalContentGroupVisible",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {OptionalContentGroupID});
			return (int)result;
		}
		// string GetPageColorSpaces (int Options)
		public string GetPageColorSpaces (int Options)
		{
			object result;
			// Options is forwarded as an int. The string reply is converted with the current
			// culture if the target returns something other than a string.
			result = comType.InvokeMember("GetPageColorSpaces",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Options});
			return Convert.ToString(result);
		}
		// string GetPageLGIDictContent (int DictIndex)
		public string GetPageLGIDictContent (int DictIndex)
		{
			object result;
			// DictIndex pairs with the count from GetPageLGIDictCount only by caller convention;
			// nothing here checks the index against that count.
			result = comType.InvokeMember("GetPageLGIDictContent",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {DictIndex});
			return Convert.ToString(result);
		}
		// int GetPageLGIDictCount (void)
		public int GetPageLGIDictCount ()
		{
			object result;
			result = comType.InvokeMember("GetPageLGIDictCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {});
			return (int)result;
		}
		// string GetInstalledFontsByCharset (int CharsetIndex, int Options)
		public string GetInstalledFontsByCharset (int CharsetIndex, int Options)
		{
			object result;
			// CharsetIndex and Options are forwarded in that order. The font list comes back as
			// one string, which this method does not split.
			result = comType.InvokeMember("GetInstalledFontsByCharset",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {CharsetIndex, Options});
			return Convert.ToString(result);
		}
		// string GetInstalledFontsByCodePage (int CodePage, int Options)
		public string GetInstalledFontsByCodePage (int CodePage, int Options)
		{
			object result;
			result = comType.InvokeMember("GetInstalledFontsByCodePage",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {CodePage, Options});
			return Convert.ToString(result);
		}
		// double GetTextBlockBound (int TextBlockListID, int Index, int BoundIndex)
		public double GetTextBlockBound (int TextBlockListID, int Index, int BoundIndex)
		{
			object result;
			// Three ints go in the order TextBlockListID, Index, BoundIndex. Reading all the
			// bounds of one block takes one call per BoundIndex value.
			result = comType.InvokeMember("GetTextBlockBound",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index, BoundIndex});
			return (double)result;
		}
		// double GetTextBlockCharWidth (int TextBlockListID, int Index, int CharIndex)
		public double GetTextBlockCharWidth (int TextBlockListID, int Index, int CharIndex)
		{
			object result;
			// CharIndex is the third argument. A width lookup for every character in a block costs
			// one reflection call per character.
			result = comType.InvokeMember("GetTextBlockCharWidth",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index, CharIndex});
			return (double)result;
		}
		// double GetTextBlockColor (int TextBlockListID, int Index, int ColorComponent)
		public double GetTextBlockColor (int TextBlockListID, int Index, int ColorComponent)
		{
			object result;
			result = comType.InvokeMember("GetTextBlockColor",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index, ColorComponent});
			return (double)result;
		}
		// int GetTextBlockColorType (int TextBlockListID, int Index)
		public int GetTextBlockColorType (int TextBlockListID, int Index)
		{
			object result;
			// The colour type is returned as a raw int. Callers reading components through
			// GetTextBlockColor must interpret this value themselves, as nothing here links the
			// two calls.
			result = comType.InvokeMember("GetTextBlockColorType",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index});
			return (int)result;
		}
		// int GetTextBlockCount (int TextBlockListID)
		public int GetTextBlockCount (int TextBlockListID)
		{
			object result;
			// The block count is returned as is. An empty list would give whatever count the
			// target reports, and callers should loop from that value rather than assume a fixed
			// size.
			result = comType.InvokeMember("GetTextBlockCount",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID});
			return (int)result;
		}
		// string GetTextBlockFontName (int TextBlockListID, int Index)
		public string GetTextBlockFontName (int TextBlockListID, int Index)
		{
			object result;
			// TextBlockListID and Index are forwarded as a pair. A null reply becomes an empty
			// string, so a block without a font name reads as "".
			result = comType.InvokeMember("GetTextBlockFontName",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index});
			return Convert.ToString(result);
		}
		// double GetTextBlockFontSize (int TextBlockListID, int Index)
		public double GetTextBlockFontSize (int TextBlockListID, int Index)
		{
			object result;
			result = comType.InvokeMember("GetTextBlockFontSize",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index});
			return (double)result;
		}
		// string GetTextBlockText (int TextBlockListID, int Index)
		public string GetTextBlockText (int TextBlockListID, int Index)
		{
			object result;
			// The block text is converted with Convert.ToString, which returns an already-string
			// reply unchanged and turns null into an empty string.
			result = comType.InvokeMember("GetTextBlockText",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {TextBlockListID, Index});
			return Convert.ToString(result);
		}
		// double GetTextBound (int Edge)
		public double GetTextBound (int Edge)
		{
			object result;
			// Edge is the only argument. The reply must be a boxed double; any other boxed numeric
			// type throws InvalidCastException on the return line.
			result = comType.InvokeMember("GetTextBound",
				BindingFlags.InvokeMethod,
				null,
				comObject,
				new object [] {Edge});
			return (double)result;
		}
	}
}
