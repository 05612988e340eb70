/// <summary>
/// Sealed bfn that holds another bfn in its internal Inner field.
/// </summary>
internal sealed class Wrapper : bfn
{
	internal bfn Inner;
}
