/// <summary>
/// Finds a ConstructorInfo for the given Type and an object argument array.
/// </summary>
internal interface IConstructorLocator
{
    System.Reflection.ConstructorInfo FindConstructor(System.Type p0, object[] p1);
}
