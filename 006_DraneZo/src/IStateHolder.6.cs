/// <summary>
/// Gets and sets an rue style and exposes an Element2, on top of uqq.
/// </summary>
internal interface IStateHolder : uqq
{
    rue GetStyle();
    void SetStyle(rue style);
    Element2 GetElement();
}
