/*
 * Line lookup by index or float position, plus line heights and offsets.
 */
using System;

internal interface ILayoutMetrics
{
    bool IsEmpty();

    IWatchable GetLine(int arg0);

    Tuple<int, IWatchable> FindLine(float arg0);

    float GetLineHeight(int arg0);

    float GetOffset(float arg0);
}
