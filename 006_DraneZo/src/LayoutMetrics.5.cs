/// <summary>
/// Holds fifteen float metrics in internal fields, each zero until it is set, read directly without
/// accessors.
/// </summary>
internal sealed class LayoutMetrics
{
	internal float Metric1;

	internal float Metric2;

	internal float Metric3;

	internal float Metric4;

	internal float Metric5;

	internal float Metric6;

	internal float Metric7;

	internal float Metric8;

	internal float Metric9;

	internal float Metric10;

	internal float Metric11;

	internal float Metric12;

	internal float Metric13;

	internal float Metric14;

	internal float Metric15;
}
