/// <summary>
/// Path builder with MoveTo, emission into a context and a symbol handle.
/// </summary>
internal interface IPathBuilder4
{
void MoveTo(double x, double y);
void Emit(EmitContext2 context);
SymbolHandle GetHandle();
}
