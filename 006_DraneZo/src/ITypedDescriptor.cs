/// <summary>
/// Describes a System.Type and gives it an int priority.
/// </summary>
internal interface ITypedDescriptor
{
    int GetPriority();
    System.Type GetDescribedType();
}
