internal sealed partial class ChartAxisLayout
{
}
