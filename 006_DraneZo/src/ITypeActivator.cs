/// <summary>
/// Returns constructor metadata for a type and an argument array.
/// </summary>
internal interface ITypeActivator {
	System.Reflection.ConstructorInfo CreateInstance(System.Type type, object[] arguments);
}
