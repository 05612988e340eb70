/*
 * A record built either from bytes at an offset or from a column, a row and a string index, with a
 * fixed format template. Writing sends the given metrics to every User of the target shape whose
 * name index matches this record's string index.
 */
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

internal sealed class UserSectionRecord : FormattedValueBase
{
	public UserSectionRecord(byte[] data, int offset, ShapeTextResolver resolver)
		: base(data, offset, resolver)
	{
	}

	public UserSectionRecord(int column, int row, int stringIndex, ShapeTextResolver resolver, StringCollection names)
		: base(column, row, stringIndex, resolver, names)
	{
	}

	[SpecialName]
	protected override string FormatTemplate()
	{
		return StringTable.GetString2(-231301200);
	}

	public override void WriteTo(LayoutMetrics2 metrics)
	{
		// Without a shape id, -1 is passed on. If the diagram returns no shape for an id, nothing
		// is written.
		this.WriteToIndex(-1, metrics);
	}

	public override void WriteToIndex(int shapeId, LayoutMetrics2 metrics)
	{
		Diagram diagram = this.GetDocument();
		Shape shape = diagram.GetShape(shapeId);
		if (shape != null)
		{
			foreach (User item in shape.GetUsers())
			{
				if (item.NameIndex == this.GetStringIndex())
				{
					metrics.SetBottom(this.GetColumnIndex());
					// SetBottom changes the caller's metrics object before cloning. Each matching
					// user therefore gets its own separate copy carrying this column index as its
					// bottom.
					item.SetMetrics((LayoutMetrics2)metrics.Clone());
				}
			}
		}
	}
}
