/// <summary>
/// Injects a value into a target using a context object and a serializable type.
/// </summary>
internal interface IValueInjector
{
void Inject(InjectionTarget info, object context, System.Type serializableType);
} // END interface
