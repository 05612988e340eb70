/*
 * Declares six getters that give render code its builder, item provider, font lookup, metric
 * provider, registry and data provider.
 */
using DraneZo;

internal interface IRenderEnvironment
{
    IBuilder2 GetLayout();
    IItemProvider GetStyle();
    IFontLookup2 GetTheme();
    IMetricProvider GetRenderer();
    IRegistry GetRegistry();
    IDataProvider GetOptions();
}
