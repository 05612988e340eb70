/// <summary>
/// Receives an index, ratios given per index and a title, and reports an lby source.
/// </summary>
internal interface IValueSink
{
    void SetIndex(int index);

    void SetRatio(int index, double ratio);

    void SetTitle(string title);

    lby GetSource();
}
