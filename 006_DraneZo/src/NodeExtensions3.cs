/// <summary>
/// Treats a descriptor as visible only when its flags equal BindingFlags2.Default and it reports
/// being specified.
/// </summary>
internal static class NodeExtensions3 {
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	internal static bool IsVisible(this ValueDescriptor descriptor)
	{
		if (descriptor.GetFlags() != BindingFlags2.Default)
		{
			return false;
		}
		return descriptor.IsSpecified();
	}
}
