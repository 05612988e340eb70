/// <summary>
/// Picks a ConstructorInfo on a given type that fits a given argument array, for creating objects
/// through reflection.
/// </summary>
internal interface IConstructorLocator
{
    System.Reflection.ConstructorInfo FindConstructor(System.Type type, object[] arguments);
}
