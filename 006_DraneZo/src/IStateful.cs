/// <summary>
/// Gets and sets a kdw state value.
/// </summary>
internal interface IStateful
{
    void SetState(kdw state);
    kdw State();
}
