/// <summary>
/// Sets the stroke and fill paints, both of type ltl.
/// </summary>
internal interface IStrokeSetter
{
    void SetStroke(ltl paint);

    void SetFill(ltl paint);
}
