/*
 * Converts a value through the base converter and then decides whether to replace the result with
 * ResolveTarget. A pair of properties, 183 and 186, gets special handling when both come out with
 * a count of 64. For that pair, the count of property 267 and the rotation slot of property 197
 * pick which one resolves, and the other keeps its base result.
 */
using System;

internal sealed class RotationAwareConverter :
    ElementBase9.ElementConverter
{
    public override
        Value2
        Convert(
            int index,
            ParseContext context,
            bool inherited,
            bool strict)
    {
        // The base conversion always gets index 0, whatever index was passed in.
        Value2
            result =
                base
                    .Convert(
                        0,
                        context,
                        inherited,
                        strict);
        TreeNodeBase
            node =
                context.GetCurrentNode();
        // Property 183 resolves against the node's primary name; any other id resolves against its
        // secondary name.
        string
            name =
                PropertyId ==
                183
                    ? node.GetInfo().GetPrimaryName()
                    : node.GetInfo().GetSecondaryName();
        if (result.GetCount() ==
            64)
        {
            int
                otherId =
                    PropertyId ==
                    183
                        ? 186
                        : 183;
            int
                mode =
                    context.GetProperty(
                            267)
                        .GetCount();
            int
                rotation =
                    context.GetProperty(
                            197)
                        .GetValue()
                        .GetSlot();
            // If the counterpart property is absent, or its count is not 64, nothing resolves and
            // the base result is returned.
            if (context.FindProperty(otherId) !=
                null &&
                context.FindProperty(
                        otherId)
                    .GetCount() ==
                64
               )
            {
                // When mode is not 140, swapped is true at rotations 0 and ±180; when mode is 140,
                // it is true at 90, 270 and -270. Any other angle, such as 45, leaves it false.
                bool
                    swapped =
                        mode != 140
                            ? rotation == 0 ||
                              rotation == 180 ||
                              rotation == -180
                            : rotation == 90 ||
                              rotation == 270 ||
                              rotation == -270;
                // Of the pair, 186 resolves when swapped and 183 resolves otherwise. For example,
                // mode 0 with rotation 90 gives swapped false, so 183 resolves and 186 keeps its
                // base result.
                if (swapped
                        ? PropertyId == 186
                        : PropertyId == 183)
                {
                    return
                        ResolveTarget(
                            context,
                            name,
                            node);
                }
            }
        }
        else if (result.IsDefined(
                )
                )
        {
            // A result whose count is not 64 resolves only when it is defined; an undefined result
            // falls through unchanged.
            return
                ResolveTarget(
                    context,
                    name,
                    node);
        }

        return result;
    }
}
