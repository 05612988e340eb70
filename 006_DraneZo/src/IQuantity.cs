/// <summary>
/// Double value with a settable factor, plus a read-only offset, range, alignment and source.
/// </summary>
internal interface IQuantity
{
    ContentSource GetSource();
    double Value();
    void SetValue(double value);
    double Offset();
    adv GetRange();
    IBounds GetAlignment();
    double Factor();
    void SetFactor(double factor);
    string ToString();
}
