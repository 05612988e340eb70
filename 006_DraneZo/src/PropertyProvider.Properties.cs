/*
 * Exposes four held settings as named property entries in a fixed order: mode, first brush, second
 * brush, style. It reports no child items.
 */
using System.Collections.Generic;

internal sealed partial class PropertyProvider : BaseElement
{
	private BrushHandle _firstBrush;
	private BrushHandle _secondBrush;
	private LineMode2 _lineMode = LineMode2.Auto;
	private LineStyle _lineStyle = LineStyle.Default;

	public PropertyProvider()
	{
	}

	public PropertyInfoEntry[] BuildProperties()
	{
		List<PropertyInfoEntry> properties = new List<PropertyInfoEntry>();
		// Mode and style pass through their converters; the brushes are cast to ILabeled, which
		// throws for a non-null brush that does not implement it.
		properties.Add(new PropertyInfoEntry(StringTable.Get(1815051133), ModeConverter.Convert(_lineMode)));
		properties.Add(new PropertyInfoEntry(StringTable.Get(1815052372), (ILabeled)_firstBrush));
		properties.Add(new PropertyInfoEntry(StringTable.Get(1815051075), (ILabeled)_secondBrush));
		properties.Add(new PropertyInfoEntry(StringTable.Get(1815051091), StyleConverter.Convert(_lineStyle)));
		return properties.ToArray();
	}

	/// <summary>
	/// A fresh empty array on each call, never null.
	/// </summary>
	public ChildItem3[] GetChildren()
	{
		return new ChildItem3[0];
	}
}
