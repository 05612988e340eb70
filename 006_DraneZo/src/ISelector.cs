/// <summary>
/// Chooses a ucx result from an array of candidate ObjectReference values for a target
/// ObjectReference.
/// </summary>
internal interface ISelector
{
    ucx Select(ObjectReference[] candidates, ObjectReference target);
}
