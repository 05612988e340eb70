/// <summary>
/// Helpers for ScriptValue2 arrays: a shared empty array, element access that returns a fallback
/// instead of throwing when the index is out of range, and copying the tail of an array from a
/// start index.
/// </summary>
internal static class MfnArrayExtensions {
	public static readonly ScriptValue2[] Empty = System.Array.Empty<ScriptValue2>();

	/// <summary>
	/// Returns the same array reference and does not copy it.
	/// </summary>
	public static ScriptValue2[] Identity(ScriptValue2[] values) {
		return values;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public static ScriptValue2 ElementAtOrDefault(this ScriptValue2[] array, int index, ScriptValue2 defaultValue) {
#pragma warning disable 0675
		// Casting both sides to uint covers negative indexes with a single comparison. For
		// example, -1 becomes 4294967295, which is never below a Length, so defaultValue is
		// returned.
		return ((uint)index < (uint)array.Length) ? array[index] : defaultValue;
#pragma warning restore 0675
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public static ScriptValue2 ElementAt(this ScriptValue2[] array, int index) {
		// An index outside the array yields ScriptValue2.dpwy instead of an exception.
		return array.ElementAtOrDefault(index, ScriptValue2.dpwy);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public static ScriptValue2[] SliceFrom(this ScriptValue2[] array, int start) {
		// Example: with length 5 and start 2, count is 3 and elements 2 to 4 are copied. With
		// start 5 or more, count is 0 or less.
		var count = array.Length - start;
		// start must not be negative. A negative start makes count larger than the length, and
		// Array.Copy then rejects the negative source index.
		if (count <= 0) return System.Array.Empty<ScriptValue2>();
		var result = new ScriptValue2[count];
		System.Array.Copy(array, start, result, 0, count);
		return result;
	}
}
