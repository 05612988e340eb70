/// <summary>
/// Plain value struct of fourteen numeric fields, thirteen of them uint, with Metric5 the only
/// ushort.
/// </summary>
internal struct PageMetrics {
internal uint Metric1;
internal uint Metric2;
internal uint Metric3;
internal uint Metric4;
internal ushort Metric5;
internal uint Metric6;
internal uint Metric7;
internal uint Metric8;
internal uint Metric9;
internal uint Metric10;
internal uint Metric11;
internal uint Metric12;
internal uint Metric13;
internal uint Metric14;
}
