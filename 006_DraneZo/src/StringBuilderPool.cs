/*
 * Static pass-through to one shared ValueHolder6 of StringBuilder: Rent reads its value and Return
 * sets it.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal static class StringBuilderPool
{
	/// <summary>
	/// Has no initializer here, so it must be assigned before Rent or Return is called.
	/// </summary>
	internal static ValueHolder6<StringBuilder> pool;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static StringBuilder Rent()
	{
		return pool.GetValue();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void Return(StringBuilder sb)
	{
		pool.SetValue(sb);
	}

	public static ValueHolder6<StringBuilder> GetPool()
	{
		return pool;
	}
}
