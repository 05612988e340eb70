/*
 * Turns a source that is an ElementListBase into a Schema. It pairs primary label items with
 * secondary value items by index, and for each pair it renders the label into a StreamCanvas built
 * from the value's data.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
internal sealed class TableBuilder2 : IStyleResolver2, System.IDisposable
{
	
	public Schema Resolve(Source source)
	{
        ElementListBase elements = null;
		// Null sources and sources of any other type are both rejected with an ArgumentException.
		if (source == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-843643122), StringTable5.Lookup(-843643100));
		}
		ElementListBase candidate = source as ElementListBase;
		if (candidate == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-843643095), StringTable5.Lookup(-843642889));
		}
		elements = candidate;
		return Build(elements);
	}

	private Schema Build(ElementListBase elements)
	{
		Schema schema = new Schema();
		for (int i = 0; i < elements.GetPrimaryItems().Count; i++)
		{
			IContextProvider labelItem = elements.GetPrimaryItems()[i];
			// Each label is checked before the value count, so a trailing label without a value
			// must still be a Label.
			if (labelItem.GetSettings() != ContextSettings.Label)
			{
				throw new ArgumentException(StringTable5.Lookup(-843642884), StringTable5.Lookup(-843642982));
			}
			string label = ((LabelHolder)labelItem).GetLabel();
			// Example: with 3 labels and 2 values, pairs 0 and 1 produce canvases, label 2 is
			// checked, and the loop stops. Values beyond the label count are ignored.
			if (i >= elements.GetSecondaryItems().Count)
			{
				break;
			}
			IContextProvider valueItem = elements.GetSecondaryItems()[i];
			if (valueItem.GetSettings() != ContextSettings.Value)
			{
				throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-843642952));
			}
			StreamCanvas canvas = new StreamCanvas(((ValueNode2)valueItem).GetData());
			schema.GetItems().Add((IValueHolder5)canvas);
			// The current canvas's buffer is attached before Generate runs, so each pair renders
			// with its own buffer.
			elements.AttachBuffer(canvas.GetBuffer());
			ReportGenerator generator = elements.GetContext();
			generator.WriteLog(BindFlags.Embed);
			// The size returned by Generate becomes the canvas size.
			canvas.SetSize(generator.Generate(label, canvas.GetStream(), (Options2)elements));
		}
		return schema;
	}

	/// <summary>
	/// Releases nothing.
	/// </summary>
	public void Dispose()
	{
	}
}
