using System;

/// <summary>
/// Holds a factor that is multiplied by a unit value for the stored box, and that unit value is
/// looked up from an Argument2. IsReady is always false. The parameterless MeasureScale and GetSlot
/// throw NotSupportedException.
/// </summary>
internal sealed class ScaledMetric : ElementBase9
{
	private double factor;

	private TreeNodeBase box;

	public ScaledMetric(double dfac, TreeNodeBase cbox)
	{
		factor = dfac;
		box = cbox;
	}

	public double Scale()
	{
		return factor;
	}

	public override bool IsReady()
	{
		return false;
	}

	public override double MeasureScale()
	{
		throw new NotSupportedException("DomainBoolCoordFunction cannot be used in Arithmetical context.");
	}

	public override double MeasureScale(Argument2 factory)
	{
		// For example, factor 2.5 with a unit value of 4 gives 10.0.
		return factor * factory.GetUnitValue(11, box);
	}

	public override int GetSlot()
	{
		throw new NotSupportedException("DomainBoolCoordFunction cannot be used in Arithmetical context.");
	}

	public override int GetSlot(Argument2 factory)
	{
		// The cast truncates toward zero, so 2.5 × 3 = 7.5 gives 7.
		return (int)(factor * factory.GetUnitValue(11, box));
	}

	public override string ToString()
	{
		return factor + " domain";
	}

	public override int GetHashCode()
	{
		int num = 1;
		// Uses the same box and factor that Equals compares, so equal instances hash alike.
		num = 31 * num + EqualityHelper.HashOf(box);
		return 31 * num + EqualityHelper.HashDouble(factor);
	}

	public override bool Equals(object thatObject)
	{
		if (this == thatObject)
		{
			return true;
		}
		ScaledMetric other = thatObject as ScaledMetric;
		if (other != null)
		{
			return EqualityHelper.ObjectsEqual(box, other.box) && EqualityHelper.DoublesEqual(factor, other.factor);
		}
		return false;
	}

	public override int GetCount()
	{
		return base.GetCount();
	}
}
