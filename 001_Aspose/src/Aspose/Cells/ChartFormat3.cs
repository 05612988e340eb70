/*
 * Resolves a chart format's six sub-formats (fill, border, marker, data label, error bar, font) by
 * inheriting from a parent format, or from a registered object named by each slot's key.
 * Close(context) first closes the parent found through parentKey, so a chain of formats is
 * resolved from the root down. It then runs one resolver per slot, and finally merges the
 * data-label base state into the marker. The Closed flag makes later calls return at once.
 * Close(other, applyBase) merges another format of the same kind slot by slot, and CopyFrom copies
 * keys, flag and slots.
 */
using System.IO;

namespace Aspose.Cells;

internal sealed class ChartFormat3 : RegisteredState
{
	internal string Title = string.Empty;

	/// <summary>
	/// Empty means no parent. Any other value is looked up and cast to ChartFormat3, so the key
	/// must name a format of this type.
	/// </summary>
	internal string parentKey = string.Empty;

	internal DefaultFontCollection FillFormat;

	/// <summary>
	/// Each slot key starts at the sentinel value its resolver compares against. With the sentinel,
	/// the slot inherits from the parent; any other value is looked up by name.
	/// </summary>
	internal string fillKey = "Area";

	internal PairedReferenceNode BorderFormat;

	internal string borderKey = string.Empty;

	internal NodeMergeRecord MarkerFormat;

	internal MergeableGroup DataLabelFormat;

	internal string markerKey = "Border";

	internal string dataLabelKey = string.Empty;

	internal Operator ErrorBarFormat;

	internal string errorBarKey = "Name";

	internal ControlState FontFormat;

	internal string fontKey = string.Empty;

	internal ChartFormat3()
		: base(ItemKind.dwq)
	{
	}

	/// <summary>
	/// Order matters: the parent is closed before its slots are read, and the marker is merged with
	/// the data-label base state only after both slots are resolved. A marker is created for that
	/// merge only when a data label exists.
	/// </summary>
	internal override void Close(Context3 context)
	{
		if (Closed)
		{
			return;
		}
		ChartFormat3 parent = null;
		if (parentKey != string.Empty)
		{
			parent = (ChartFormat3)Lookup(parentKey);
			parent.Close(context);
		}
		ResolveFill(parent, context);
		ResolveBorder(parent, context);
		ResolveMarker(parent, context);
		ResolveDataLabel(parent, context);
		ResolveErrorBar(parent, context);
		ResolveFont(parent, context);
		if (MarkerFormat == null)
		{
			if (DataLabelFormat != null)
			{
				MarkerFormat = NodeMergeRecord.CreateDefault();
				MarkerFormat.Close(DataLabelFormat.baseState, false);
			}
		}
		else if (DataLabelFormat != null)
		{
			MarkerFormat.Close(DataLabelFormat.baseState, false);
		}
		Closed = true;
	}

	/// <summary>
	/// Source is the parent's fill when fillKey holds its default, and null when there is no
	/// parent. Otherwise the keyed object is looked up and closed first. A missing own fill is
	/// created as a default and filled from the source with applyBase false. An existing fill is
	/// merged with applyBase true.
	/// </summary>
	internal void ResolveFill(ChartFormat3 parent, Context3 context)
	{
		DefaultFontCollection source = null;
		if (fillKey == "Area")
		{
			if (parent != null)
			{
				source = parent.FillFormat;
			}
		}
		else
		{
			source = (DefaultFontCollection)Lookup(fillKey);
			source.Close(context);
		}
		if (FillFormat == null)
		{
			FillFormat = DefaultFontCollection.CreateDefault();
			if (source != null)
			{
				FillFormat.Close(source, false);
			}
		}
		else
		{
			FillFormat.Close(source, true);
		}
	}

	internal void ResolveBorder(ChartFormat3 parent, Context3 context)
	{
		PairedReferenceNode source = null;
		if (borderKey == string.Empty)
		{
			if (parent != null)
			{
				source = parent.BorderFormat;
			}
		}
		else
		{
			source = (PairedReferenceNode)Lookup(borderKey);
			source.Close(context);
		}
		if (BorderFormat == null)
		{
			BorderFormat = PairedReferenceNode.CreateInitialized();
			if (source != null)
			{
				BorderFormat.Close(source, false);
			}
		}
		else
		{
			BorderFormat.Close(source, true);
		}
	}

	internal void ResolveMarker(ChartFormat3 parent, Context3 context)
	{
		NodeMergeRecord source = null;
		if (markerKey == "Border")
		{
			if (parent != null)
			{
				source = parent.MarkerFormat;
			}
		}
		else
		{
			source = (NodeMergeRecord)Lookup(markerKey);
			source.Close(context);
		}
		if (MarkerFormat == null)
		{
			MarkerFormat = NodeMergeRecord.CreateDefault();
			if (source != null)
			{
				MarkerFormat.Close(source, false);
			}
		}
		else
		{
			MarkerFormat.Close(source, true);
		}
	}

	/// <summary>
	/// Unlike the other resolvers, this one leaves DataLabelFormat null when there is neither an
	/// own value nor a source. That null lets Close skip building a marker from label state.
	/// </summary>
	internal void ResolveDataLabel(ChartFormat3 parent, Context3 context)
	{
		MergeableGroup source = null;
		if (dataLabelKey == string.Empty)
		{
			if (parent != null)
			{
				source = parent.DataLabelFormat;
			}
		}
		else
		{
			source = (MergeableGroup)Lookup(dataLabelKey);
			source.Close(context);
		}
		if (DataLabelFormat == null)
		{
			if (source != null)
			{
				DataLabelFormat = MergeableGroup.CreateDefault();
				DataLabelFormat.Close(source, false);
			}
		}
		else
		{
			DataLabelFormat.Close(source, true);
		}
	}

	internal void ResolveErrorBar(ChartFormat3 parent, Context3 context)
	{
		Operator source = null;
		if (errorBarKey == "Name")
		{
			if (parent != null)
			{
				source = parent.ErrorBarFormat;
			}
		}
		else
		{
			source = (Operator)Lookup(errorBarKey);
			source.Close(context);
		}
		if (ErrorBarFormat == null)
		{
			ErrorBarFormat = Operator.aqvp();
			if (source != null)
			{
				ErrorBarFormat.Close(source, false);
			}
		}
		else
		{
			ErrorBarFormat.Close(source, true);
		}
	}

	internal void ResolveFont(ChartFormat3 parent, Context3 context)
	{
		ControlState source = null;
		if (fontKey == string.Empty)
		{
			if (parent != null)
			{
				source = parent.FontFormat;
			}
		}
		else
		{
			source = (ControlState)Lookup(fontKey);
			source.Close(context);
		}
		if (FontFormat == null)
		{
			FontFormat = ControlState.Create();
			if (source != null)
			{
				FontFormat.Close(source, false);
			}
		}
		else
		{
			FontFormat.Close(source, true);
		}
	}

	/// <summary>
	/// Does nothing for null, or for an object whose State is not dwq. For each slot the other
	/// format has set, a default is created here if missing and then merged with the given
	/// applyBase. Slots that are null on the other side are left as they are.
	/// </summary>
	internal override void Close(RegisteredState other, bool applyBase)
	{
		if (other == null || other.State != ItemKind.dwq)
		{
			return;
		}
		if (other is ChartFormat3 format)
		{
			if (format.FillFormat != null)
			{
				if (FillFormat == null)
				{
					FillFormat = DefaultFontCollection.CreateDefault();
				}
				FillFormat.Close(format.FillFormat, applyBase);
			}
			if (format.BorderFormat != null)
			{
				if (BorderFormat == null)
				{
					BorderFormat = PairedReferenceNode.CreateInitialized();
				}
				BorderFormat.Close(format.BorderFormat, applyBase);
			}
			if (format.MarkerFormat != null)
			{
				if (MarkerFormat == null)
				{
					MarkerFormat = NodeMergeRecord.CreateDefault();
				}
				MarkerFormat.Close(format.MarkerFormat, applyBase);
			}
			if (format.DataLabelFormat != null)
			{
				if (DataLabelFormat == null)
				{
					DataLabelFormat = MergeableGroup.CreateDefault();
				}
				DataLabelFormat.Close(format.DataLabelFormat, applyBase);
			}
			if (format.ErrorBarFormat != null)
			{
				if (ErrorBarFormat == null)
				{
					ErrorBarFormat = Operator.aqvp();
				}
				ErrorBarFormat.Close(format.ErrorBarFormat, applyBase);
			}
			if (format.FontFormat != null)
			{
				if (FontFormat == null)
				{
					FontFormat = ControlState.Create();
				}
				FontFormat.Close(format.FontFormat, applyBase);
			}
		}
	}

	/// <summary>
	/// Copies nothing unless the argument is a ChartFormat3. Keys, the Closed flag and all six slot
	/// references are taken from it before the base copy runs.
	/// </summary>
	internal override void CopyFrom(RegisteredState other)
	{
		ChartFormat3 format = other as ChartFormat3;
		if (format != null)
		{
			parentKey = format.parentKey;
			fillKey = format.fillKey;
			borderKey = format.borderKey;
			markerKey = format.markerKey;
			dataLabelKey = format.dataLabelKey;
			errorBarKey = format.errorBarKey;
			fontKey = format.fontKey;
			Closed = format.Closed;
			FillFormat = format.FillFormat;
			BorderFormat = format.BorderFormat;
			MarkerFormat = format.MarkerFormat;
			DataLabelFormat = format.DataLabelFormat;
			ErrorBarFormat = format.ErrorBarFormat;
			FontFormat = format.FontFormat;
			base.CopyFrom(other);
		}
	}

	/// <summary>
	/// Marked closed from the start, so Close(context) does nothing for it. Only fill, marker and
	/// error bar are set; border, data label and font stay null.
	/// </summary>
	internal static ChartFormat3 CreateDefault()
	{
		ChartFormat3 result = new ChartFormat3();
		result.Closed = true;
		result.FillFormat = DefaultFontCollection.CreateDefault();
		result.MarkerFormat = NodeMergeRecord.CreateDefault();
		result.ErrorBarFormat = Operator.aqvp();
		return result;
	}
}
