/*
 * Collects up to three attribute bindings by parameter kind. When applied to a context, it uses
 * them to set the fill style and alpha of the context's current shape and an opacity on the
 * context. Unrecognised parameters are ignored. Serialize writes the three bindings in a fixed
 * order and then a trailing byte equal to the value GetKey formats, so those two values must stay
 * in step.
 */
using System;

internal sealed class MeasureAttributes : GraphicsObjectBase
{
	public override void Accept(IGraphicsContext3 context)
	{
		IShape shape = context.GetBlend();
		if (this.measure != null)
		{
			int mode = ((IntegerNode)this.measure).GetValue();
			// Only modes 0 to 2 are mapped onto FillStyle. Any other value leaves the shape
			// untouched, and the units step runs only inside this range.
			if (mode >= 0 && mode <= 2)
			{
				shape.SetFill((FillStyle)mode);
				if (this.unitsPerMeasure != null)
				{
					float units = this.GetUnits();
					shape.SetAlpha(PageGeometry.ConvertByUnitKind(units, shape.GetFill()));
					float opacity = PageGeometry.InverseScaleFromPoints(shape.GetAlpha());
					((Canvas4)context.GetBlend()).SetOpacity2(opacity);
				}
			}
		}
	}

	/// <summary>
	/// Accepts a point with two equal coordinates, or a slice whose start equals its end, and
	/// returns that single value. For example, a point (72, 72) yields 72, while (72, 96) throws
	/// NotSupportedException. Any other binding type throws ArgumentException.
	/// </summary>
	private float GetUnits()
	{
		if (this.unitsPerMeasure is Point2Node point)
		{
			float x = point.GetX();
			float y = point.GetY();
			if (x != y)
			{
				throw new NotSupportedException(StringDecoder2.GetString(1581196223) + x.ToString() + StringDecoder2.GetString(1581195789) + y.ToString());
			}
			Console.Out.WriteLine(StringDecoder2.GetString(1581195776) + x.ToString());
			return x;
		}
		if (this.unitsPerMeasure is SliceNode slice)
		{
			int start = slice.GetStart();
			int end = slice.GetEnd();
			if (start != end)
			{
				throw new NotSupportedException(StringDecoder2.GetString(1581196223) + start.ToString() + StringDecoder2.GetString(1581195789) + end.ToString());
			}
			return start;
		}
		throw new ArgumentException(StringDecoder2.GetString(1581195811) + DataTypeNames.GetTypeName(this.unitsPerMeasure.GetHost()));
	}

	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(65);
	}

	public override void Serialize(CompactBinaryWriter writer)
	{
		GraphicsObjectBase.WriteAttribute(this.measure, writer);
		GraphicsObjectBase.WriteAttribute(this.unitsPerMeasure, writer);
		GraphicsObjectBase.WriteAttribute(this.errorReport, writer);
		writer.WriteByte(65);
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		if (attribute.GetLink() == PclParameter.Measure)
		{
			this.measure = attribute;
			return;
		}
		if (attribute.GetLink() == PclParameter.UnitsPerMeasure)
		{
			this.unitsPerMeasure = attribute;
			return;
		}
		if (attribute.GetLink() == PclParameter.ErrorReport)
		{
			this.errorReport = attribute;
		}
	}

	public NodeBinding2 Measure()
	{
		return this.measure;
	}

	public void SetMeasure(NodeBinding2 value)
	{
		this.measure = value;
	}

	public NodeBinding2 UnitsPerMeasure()
	{
		return this.unitsPerMeasure;
	}

	public void SetUnitsPerMeasure(NodeBinding2 value)
	{
		this.unitsPerMeasure = value;
	}

	public NodeBinding2 ErrorReport()
	{
		return this.errorReport;
	}

	public void SetErrorReport(NodeBinding2 value)
	{
		this.errorReport = value;
	}

	private NodeBinding2 measure;

	private NodeBinding2 unitsPerMeasure;

	private NodeBinding2 errorReport;
}
