/// <summary>
/// Combines two ActionLists, either returning the result or writing it into a third list.
/// </summary>
internal interface IVectorMath
{
    ActionList Combine(ActionList first, ActionList second);

    void CombineInto(ActionList first, ActionList second, ActionList result);
}
