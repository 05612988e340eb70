/// <summary>
/// Gets and sets a ValuePair paint.
/// </summary>
internal interface IPaintHolder
{
    void SetPaint(ValuePair paint);
    ValuePair GetPaint();
}
