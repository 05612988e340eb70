/// <summary>
/// Styled-element lookup by index or by id, with a membership test, a default entry and a count.
/// </summary>
internal interface IPatternSet
{
    IStyledElement GetByIndex(int index);
    IStyledElement GetById(int id);
    bool Contains(int id);
    IStyledElement GetDefault();
    IntegerValue2 GetCount();
}
