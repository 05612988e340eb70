/*
 * Takes aqn sources through AddSource; GetProviders returns a list of metrics providers.
 */
using System.Collections.Generic;

internal interface IFontSource2
{
    void AddSource(aqn source);

    List<IMetricsProvider> GetProviders();
}
