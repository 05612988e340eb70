/// <summary>
/// Empty nested classes used only as distinct types.
/// </summary>
internal sealed class TypeGroup
{
	internal sealed class MarkerTypeA { }

	internal sealed class MarkerTypeB { }

	internal sealed class MarkerTypeC { }
}
