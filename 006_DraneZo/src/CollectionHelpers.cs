/*
 * Provides small dictionary and bit-mask helpers, plus a flow layout that places visible children
 * left to right and wraps them onto a new row when the remaining width runs out. The layout keeps
 * three fields that persist through the loop: the horizontal cursor, the top of the current row
 * and the tallest child on that row. Nested containers are laid out before they are placed, so
 * their sizes are known at placement time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal static class CollectionHelpers
{
	/// <summary>
	/// Reads the array as alternating key and value entries, and ignores an odd trailing element. A
	/// repeated key, or a repeated value when reverse is given, makes Add throw, and the pairs
	/// added before it stay inserted.
	/// </summary>
	public static void AddPairs(object[] pairs, IDictionary<object, object> forward, IDictionary<object, object> reverse)
	{
		for (int count = pairs.Length / 2, i = 0; i < count; i++)
		{
			object key = pairs[i * 2];
			object value = pairs[i * 2 + 1];
			forward.Add(key, value);
			if (reverse != null)
			{
				reverse.Add(value, key);
			}
		}
	}

	/// <summary>
	/// Falls back to defaultValue when the key is null, missing, or mapped to null. It throws only
	/// when that fallback is null as well.
	/// </summary>
	public static TValue GetOrDefault<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue) where TValue : class
	{
		if (key != null)
		{
			dictionary.TryGetValue(key, out var value);
			if (value != null)
			{
				return value;
			}
		}

		if (defaultValue != null)
		{
			return defaultValue;
		}

		throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580498368), key));
	}

	public static TValue GetOrNull<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key) where TValue : class
	{
		// A null key returns null without reaching TryGetValue.
		if (key == null)
		{
			return default;
		}

		dictionary.TryGetValue(key, out var value);
		return value;
	}

	public static bool HasFlag(int value, int flag)
	{
		// True only when every bit of flag is set in value, so a zero flag always yields true.
		return (value & flag) == flag;
	}
}

internal class FlowLayoutBlock2 : LayoutContainer2
{
	/// <summary>
	/// Current Offset from Top.
	/// </summary>
	protected float LineY;

	/// <summary>
	/// Current line height.
	/// </summary>
	protected float LineHeight;

	/// <summary>
	/// Current Width offset.
	/// </summary>
	protected float CursorX;

	internal override void ApplyLayout()
	{
		if (spacing != null)
		{
			LineY += spacing.GetTop();
		}

		foreach (LayoutBox9 child in children)
		{
			if (child.IsHidden())
				continue;

			LayoutContainer2 container = child as LayoutContainer2;
			if (container != null)
			{
				// Child containers lay out their own contents first, so that GetEffectiveSize
				// below reflects them.
				container.ApplyLayout();
			}

			float right = CursorX + child.GetEffectiveSize().Width;
			float available = RemainingWidth();
			// Rounding to two decimals keeps float noise from forcing a wrap. A child at CursorX 0
			// is placed even if it is wider than the space. Example: with 100 available, cursor 60
			// and a child width of 50, right is 110, so the child wraps to a new row.
			if (Math.Round((double)right, 2) <= Math.Round((double)available, 2) || CursorX.Equals(0f))
			{
				child.SetPosition(new PointF(CursorX, LineY));
				CursorX += child.GetEffectiveSize().Width;
				accumulatedWidth = Math.Max(CursorX, accumulatedWidth);
				LineHeight = Math.Max(LineHeight, child.GetEffectiveSize().Height);
				continue;
			}

			// A wrap moves down by the tallest child of the finished row, and the new row starts
			// with this child's width and height.
			LineY += LineHeight;
			child.SetPosition(new PointF(0f, LineY));
			CursorX = child.GetEffectiveSize().Width;
			LineHeight = child.GetEffectiveSize().Height;
			accumulatedWidth = Math.Max(CursorX, accumulatedWidth);
		}

		// Total height is the top of the last row plus that row's height.
		accumulatedHeight = LineY + LineHeight;
		AccumulateMargins();
	}
}
