/// <summary>
/// Paints onto a wci target using the given handler registry.
/// </summary>
internal interface IPaintHandler {
void Paint(wci target, IHandlerRegistry registry);
}
