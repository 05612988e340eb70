/// <summary>
/// Host element with a settable OperationStatus target and Element6 options.
/// </summary>
internal interface IStyleLink : HostElement
{
OperationStatus GetTarget();
void SetTarget(OperationStatus target);
Element6 GetOptions();
}
