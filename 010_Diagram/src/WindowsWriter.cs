/*
 * Writes a window collection as XML: a false literal, then the collection element with client
 * width and height attributes, one element per window, the closing tag, an optional line break and
 * a flush. Each window element carries identity, placement, owner and view attributes, a stencil
 * group value, display and snap settings, optional snap angles and two trailing values. Settings
 * of enum type are cast to int before writing.
 */
using Aspose.Diagram;

internal sealed class WindowsWriter
{
	// FieldOfs
	private WindowCollection windows;

	// Constructors
	internal WindowsWriter(WindowCollection selections)
	{
		this.windows = selections;
	}

	// Functions
	internal void WriteWindows(XmlStreamWriter writer)
	{
		writer.WriteBoolLiteral(false);
		writer.StartElement(StringTable.GetString2(-231436807));
		// Client size is written right after StartElement, so its attributes come before any
		// window element.
		WriteClientSize(writer);
		foreach (Window window in windows)
		{
			WriteWindow(window, writer);
		}
		writer.EndEmptyOrFullElement();
		writer.WriteLineIfIndented();
		writer.Flush();
	}
	
	[ConditionalWrite(true)]
	private void WriteClientSize(XmlStreamWriter writer)
	{
		// A negative width or height is written as a fixed table string instead of the number;
		// zero and above are written as invariant integers.
		if (windows.ClientWidth < 0)
		{
			writer.WriteNonEmptyAttribute(StringTable.GetString2(-231438155), StringTable.GetString2(-231417702));
		}
		else
		{
			writer.WriteNonEmptyAttribute(StringTable.GetString2(-231438155), DataConversionHelper.Int32ToInvariantString(windows.ClientWidth));
		}
		if (windows.ClientHeight < 0)
		{
			writer.WriteNonEmptyAttribute(StringTable.GetString2(-231438201), StringTable.GetString2(-231417702));
		}
		else
		{
			writer.WriteNonEmptyAttribute(StringTable.GetString2(-231438201), DataConversionHelper.Int32ToInvariantString(windows.ClientHeight));
		}
		// AttributeWriter.WriteHeader runs only after both size attributes are written.
		AttributeWriter.WriteHeader(writer);
	}
	
	[ConditionalWrite(true)]
	private void WriteWindow(Window window, XmlStreamWriter writer)
	{
		writer.StartElement(StringTable.GetString2(-231436849));
		// Attributes come first, then the stencil group through WriteElement, then the remaining
		// settings through WriteAttribute2 in this fixed order.
		WriteWindowAttributes(window, writer);
		writer.WriteElement(StringTable.GetString2(-231375400), window.StencilGroup);
		writer.WriteAttribute2(StringTable.GetString2(-231375445), window.StencilGroupPos);
		writer.WriteAttribute2(StringTable.GetString2(-231375439), window.ShowRulers);
		writer.WriteAttribute2(StringTable.GetString2(-231375486), window.ShowGrid);
		writer.WriteAttribute2(StringTable.GetString2(-231375471), window.ShowPageBreaks);
		writer.WriteAttribute2(StringTable.GetString2(-231375746), window.ShowGuides);
		writer.WriteAttribute2(StringTable.GetString2(-231375793), window.ShowConnectionPoints);
		writer.WriteAttribute2(StringTable.GetString2(-231424074), (int) window.GlueSettings);
		writer.WriteAttribute2(StringTable.GetString2(-231424127), (int) window.SnapSettings);
		writer.WriteAttribute2(StringTable.GetString2(-231424404), (int) window.SnapExtensions);
		
		WriteSnapAngles(window, writer);
		writer.WriteAttribute2(StringTable.GetString2(-231424439), window.DynamicGridEnabled);
		writer.WriteAttribute2(StringTable.GetString2(-231375790), window.TabSplitterPos);
		writer.EndEmptyOrFullElement();
	}
	
	public void WriteSnapAngles(Window window, XmlStreamWriter writer)
	{
		// Snap angles are written only when the collection is not default, each angle under the
		// same name inside one element.
		if (!window.SnapAngles.IsDefault)
		{
			writer.StartElement(StringTable.GetString2(-231424656));
			foreach (double num in window.SnapAngles)
			{
				writer.WriteAttribute2(StringTable.GetString2(-231424391), num);
			}
			writer.EndEmptyOrFullElement();
		}
	}
	
	private void WriteWindowAttributes(Window window, XmlStreamWriter writer)
	{
		writer.WriteAttribute(StringTable.GetString2(-231419230), window.ID);
		// Window type and container type are turned into text by DiagramValueConverter and go
		// through WriteNonEmptyAttribute, like the document name.
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231375809), DiagramValueConverter.FormatWindowType(window.WindowType));
		writer.WriteAttribute(StringTable.GetString2(-231375864), (int) window.WindowState);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231385290), window.Document);
		writer.WriteAttribute(StringTable.GetString2(-231375846), window.WindowLeft);
		writer.WriteAttribute(StringTable.GetString2(-231375637), window.WindowTop);
		writer.WriteAttribute(StringTable.GetString2(-231375621), window.WindowWidth);
		writer.WriteAttribute(StringTable.GetString2(-231375675), window.WindowHeight);
		// Master and Page are optional, and their IDs are written only when set, so a window
		// without them lacks those attributes.
		if (window.Master != null)
		{
			writer.WriteAttribute(StringTable.GetString2(-231437025), window.Master.ID);
		}
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231375664), DiagramValueConverter.FormatContainerType(window.ContainerType));
		writer.WriteAttribute(StringTable.GetString2(-231414201), window.Container);
		writer.WriteAttribute(StringTable.GetString2(-231364745), window.Sheet);
		writer.WriteAttribute(StringTable.GetString2(-231419079), window.ReadOnly);
		writer.WriteAttribute(StringTable.GetString2(-231375684), window.ParentWindow);
		if (window.Page != null)
		{
			writer.WriteAttribute(StringTable.GetString2(-231434739), window.Page.ID);
		}
		// Scale and view centre close the attribute list.
		writer.WriteAttribute(StringTable.GetString2(-231388752), window.ViewScale);
		writer.WriteAttribute(StringTable.GetString2(-231388800), window.ViewCenterX);
		writer.WriteAttribute(StringTable.GetString2(-231388782), window.ViewCenterY);
	}
}
