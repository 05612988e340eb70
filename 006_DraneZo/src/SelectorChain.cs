/*
 * Matches elements against a selector compiled into a singly linked chain of steps, starting at
 * the root step. Simple steps set the cursor's Brush to their selector node, test one
 * ConditionMatchers predicate, and continue with next on the same cursor. Combinator steps rent a
 * cursor from ElementCursor.Pool, copy Theme, Brush and IsDetached into it, move it to a parent,
 * ancestor or earlier sibling, and ask next to match there. The chain therefore walks outward from
 * the subject element, and each rented cursor is returned before its result is reported.
 */
using System;

internal sealed partial class SelectorChain
{
    internal abstract class SelectorStep
    {
        /// <summary>
        /// The kind is used only by ToString: combinator kinds render fixed text, and the Selector
        /// kind renders its selector node.
        /// </summary>
        readonly StepKind kind;
        protected readonly SelectorNode selectorValue;
        /// <summary>
        /// This is the next step to test. Simple steps treat null as the end of the chain, but
        /// combinator steps call it without a check, so it must be set for them.
        /// </summary>
        public SelectorStep next;

        /// <summary>
        /// Steps built this way have no selector node, so selectorValue stays null.
        /// </summary>
        protected SelectorStep(StepKind kind)
        {
            this.kind = kind;
        }

        protected SelectorStep(StepKind kind, SelectorNode selectorValue)
        {
            this.kind = kind;
            this.selectorValue = selectorValue;
        }

        public abstract bool Matches(ElementCursor cursor);

        public override string ToString()
        {
            switch (kind)
            {
                case StepKind.All:
                    return StringDecoder2.GetString(1580383313);
                case StepKind.Child:
                    return StringDecoder2.GetString(1580380371);
                case StepKind.Adjacent:
                    return StringDecoder2.GetString(1580486293);
                case StepKind.Sibling:
                    return StringDecoder2.GetString(1580380389);
                case StepKind.Descendant:
                    return StringDecoder2.GetString(1580706615);
                case StepKind.Selector:
                    return selectorValue.ToText();
            }

            // Kinds outside the listed cases throw.
            throw new NotSupportedException();
        }
    }

    internal sealed class StepFactory
    {
        public SelectorStep CreatePseudoStep(SelectorNode adj)
        {
            return new PseudoClassStep(adj);
        }

        public SelectorStep CreateAttributeStep(SelectorNode adj)
        {
            return new AttributeStep(adj);
        }

        public SelectorStep CreateTypeStep(SelectorNode adj)
        {
            return new TypeStep(adj);
        }

        public SelectorStep CreateScopeStep(SelectorNode adj)
        {
            return new ScopeStep(adj);
        }

        public SelectorStep CreateElementStep()
        {
            return new ElementStep();
        }

        public SelectorStep CreateClassStep()
        {
            return new ClassStep();
        }

        /// <summary>
        /// Maps each of the four combinators to its step: Child tests only the parent, Descendant
        /// tests every ancestor, AdjacentSibling tests the nearest earlier sibling, and Sibling
        /// tests all earlier siblings. Any other value throws.
        /// </summary>
        public SelectorStep CreateCombinator(Combinator adj)
        {
            switch (adj)
            {
                case Combinator.Child:
                    return new ParentStep();
                case Combinator.Descendant:
                    return new DescendantStep();
                case Combinator.AdjacentSibling:
                    return new AdjacentSiblingStep();
                case Combinator.Sibling:
                    return new PreviousSiblingsStep();
                default:
                    throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580383359));
            }
        }
    }

    public SelectorChain(SelectorStep adm)
    {
        root = adm;
    }

    public static readonly StepFactory Factory = new StepFactory();

    readonly SelectorStep root;

    /// <summary>
    /// The root step tests its own condition and recurses through next, so one call evaluates the
    /// whole chain.
    /// </summary>
    public bool Matches(ElementCursor adk)
    {
        return root.Matches(adk);
    }

    private sealed partial class ScopeStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            // Brush passes this step's selector node to the matcher. It stays set on the cursor
            // for later steps and is copied into any probe cursor made from it.
            cursor.Brush = selectorValue;

            if (!ConditionMatchers.MatchesAnyCandidate(cursor))
            {
                return false;
            }

            // A null next ends the chain with success.
            return next == null || next.Matches(cursor);
        }
    }

    private sealed partial class PreviousSiblingsStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            // A separate pooled cursor keeps the caller's cursor on its own element while the
            // siblings are tried.
            var probe = ElementCursor.Pool.Rent();
            probe.Theme = cursor.Theme;
            probe.Brush = cursor.Brush;
            probe.IsDetached = cursor.IsDetached;

            // Siblings are tried nearest first, and the first match wins: for earlier siblings A B
            // C, C is tested, then B, then A.
            for (var sibling = cursor.Element.PreviousElementSibling; sibling != null; sibling = sibling.PreviousElementSibling)
            {
                probe.MoveTo(sibling);

                if (next.Matches(probe))
                {
                    // Both exits return the probe to the pool before returning.
                    ElementCursor.Pool.Return(probe);
                    return true;
                }
            }

            ElementCursor.Pool.Return(probe);
            return false;
        }
    }

    private sealed partial class ElementStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            cursor.Brush = selectorValue;

            // If the condition fails, the later steps are never evaluated.
            if (!ConditionMatchers.HasDefaultKind(cursor))
            {
                return false;
            }

            return next == null || next.Matches(cursor);
        }
    }

    private sealed partial class ClassStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            cursor.Brush = selectorValue;

            if (!ConditionMatchers.IsUnknownKind(cursor))
            {
                return false;
            }

            return next == null || next.Matches(cursor);
        }
    }

    private sealed partial class AdjacentSiblingStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            // Only the nearest earlier element sibling is considered, and without one the step
            // fails without renting a cursor.
            var sibling = cursor.Element.PreviousElementSibling;

            if (sibling == null)
            {
                return false;
            }

            var probe = ElementCursor.Pool.Rent();
            probe.Theme = cursor.Theme;
            probe.Brush = cursor.Brush;
            probe.IsDetached = cursor.IsDetached;
            probe.MoveTo(sibling);

            if (next.Matches(probe))
            {
                ElementCursor.Pool.Return(probe);
                return true;
            }

            ElementCursor.Pool.Return(probe);
            return false;
        }
    }

    private sealed partial class PseudoClassStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            cursor.Brush = selectorValue;

            if (!ConditionMatchers.MatchesInheritedRule(cursor))
            {
                return false;
            }

            return next == null || next.Matches(cursor);
        }
    }

    private sealed partial class AttributeStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            cursor.Brush = selectorValue;

            if (!ConditionMatchers.MatchesNameSet(cursor))
            {
                return false;
            }

            return next == null || next.Matches(cursor);
        }
    }

    private sealed partial class ParentStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            var parent = ElementCursor.Pool.Rent();
            parent.Theme = cursor.Theme;
            parent.Brush = cursor.Brush;
            parent.IsDetached = cursor.IsDetached;
            // Only the direct parent is tested, unlike DescendantStep, which walks every ancestor.
            parent.MoveTo(cursor.Element.ParentElement);

            // The result is captured first so the cursor can go back to the pool before the result
            // is reported.
            var result = next.Matches(parent);
            ElementCursor.Pool.Return(parent);
            return result;
        }
    }

    private sealed partial class DescendantStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            var ancestor = ElementCursor.Pool.Rent();
            ancestor.Theme = cursor.Theme;
            ancestor.Brush = cursor.Brush;
            ancestor.IsDetached = cursor.IsDetached;

            // Ancestors are tried from the parent upward until one matches or the chain of parents
            // ends.
            for (var element = cursor.Element.ParentElement; element != null; element = element.ParentElement)
            {
                ancestor.MoveTo(element);

                if (next.Matches(ancestor))
                {
                    ElementCursor.Pool.Return(ancestor);
                    return true;
                }
            }

            ElementCursor.Pool.Return(ancestor);
            return false;
        }
    }

    private sealed partial class TypeStep : SelectorStep
    {
        public override bool Matches(ElementCursor cursor)
        {
            cursor.Brush = selectorValue;

            if (!ConditionMatchers.MatchesNameValue(cursor))
            {
                return false;
            }

            return next == null || next.Matches(cursor);
        }
    }
}
