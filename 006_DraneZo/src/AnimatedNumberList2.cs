/*
 * Keeps a tracked list of animated numbers in step with another list. CreateNode wraps a float and
 * its change callback in a new AnimatedNumber. The copy method makes the target list match the
 * source's length: shared positions copy only BaseVal, extra source items are appended, and
 * surplus target items are removed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A list of animated numbers.
/// </summary>
internal class AnimatedNumberList2 : NodeTransformerBase<AnimatedNumber, float>
{
    /// <summary>
    /// Creates the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="onChanged">The on item changed.</param>
    /// <returns>TItem.</returns>
    protected override AnimatedNumber CreateNode(float value, Func<float, float> onChanged) => new AnimatedNumber(value, onChanged);

    /// <summary>
    /// Copies the items.
    /// </summary>
    /// <param name="values">The values.</param>
    protected override void __n5fedb73cb170a0acb1d745e0(IEnumerable<AnimatedNumber> values)
    {
        var target = (TrackedList<AnimatedNumber>)__ncb307a60288bfc4318d72642();
        // Both casts throw InvalidCastException unless the lists are TrackedList instances.
        var source = (TrackedList<AnimatedNumber>)values;
        if (target.Length == source.Length)
        {
            for (var i = 0ul; i < target.Length; i++)
            {
                target[i].BaseVal = source[i].BaseVal;
            }
        }
        else if (target.Length < source.Length)
        {
            for (var i = 0ul; i < target.Length; i++)
            {
                target[i].BaseVal = source[i].BaseVal;
            }

            // Appends the tail, e.g. target 2, source 5 copies indices 0–1 and appends 2–4.
            for (var i = target.Length; i < source.Length; i++)
            {
                target.AppendItem(source[i]);
            }
        }
        else
        {
            for (var i = 0ul; i < source.Length; i++)
            {
                target[i].BaseVal = source[i].BaseVal;
            }

            while (target.Length != source.Length)
            {
                // Trims from the end, e.g. target 5, source 3 removes indices 4 then 3.
                target.RemoveItem(target.Length - 1);
            }
        }
    }
}
