/// <summary>
/// Describes a type by its System.Type and an int size.
/// </summary>
interface ITypeDescriptor
{
    int Size();
    System.Type Type();
}
