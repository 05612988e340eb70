/*
 * Abstract registrar for ListenerMessage listeners; subclasses supply Register.
 */
#nullable disable
#pragma warning disable CS1591
internal abstract class ListenerSourceBase : IRegistrar2<ListenerMessage>
{
  public abstract void Register(Listener<ListenerMessage> listener);
}
