/*
 * An element configured from a ConfigBlock, a ComparisonUnit list or a double; ratio and spacing
 * are each exposed as a get and set method pair, and Clone returns object.
 */
using System.Collections.Generic;

internal interface IScalableElement : ChangeRecord2
{
    void Configure(ConfigBlock config);

    void Configure(List<ComparisonUnit> units);

    void Configure(double value);

    double Ratio();

    void Ratio(double ratio);

    double Spacing();

    void Spacing(double spacing);

    object Clone();
}
