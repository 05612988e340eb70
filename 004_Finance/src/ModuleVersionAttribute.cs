using System;

/// <summary>
/// Module attribute carrying an integer value.
/// </summary>
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[MarkerAttribute2]
internal sealed class ModuleVersionAttribute : Attribute
{
	/// <summary>
	/// The integer value of the attribute.
	/// </summary>
	public readonly int Version;

	/// <summary>
	/// Initializes a ModuleVersionAttribute instance with the given value.
	/// </summary>
	public ModuleVersionAttribute(int value)
	{
		// Stored as given; the value is never checked.
		Version = value;
	}
}
