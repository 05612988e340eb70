/// <summary>
/// One-method contract whose Reset takes and returns nothing.
/// </summary>
interface IResettable
{

    void Reset();
}
