/// <summary>
/// Sets an oby source, then Break returns aaou, optionally with a char argument.
/// </summary>
internal interface ITextBreaker
{
    void SetSource(oby p0);

    aaou Break(dif p0);
    aaou Break(dif p0, char p1);
}
