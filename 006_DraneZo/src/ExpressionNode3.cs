/*
 * Abstract tree node that reads four timing values from the context in ReadIdentity. In the later
 * __n719701aefac49ebdb4abe2dc step, it builds four descriptors from its style's layers, using a
 * priority taken from the AssignNode that ResolveTarget finds. The nested ValueEvaluator turns
 * resolved values into numeric ids, drawing fresh ids from the owner's IdAllocator when the kind
 * is 75 or 76.
 */
using System;

internal abstract class ExpressionNode3 : TreeNodeBase
{
    private ITimingValues slot1;
    private ITimingValues slot0;
    private ITimingValues slot3;
    private ITimingValues slot2;
    internal ValueTriple triple0;
    internal ValueTriple triple1;
    internal FoTagDescriptor tag2;
    internal FoTagDescriptor tag3;
    internal PriorityStrategy priority;

    public abstract StyleSpec GetStyle();

    public override void ReadIdentity(ParseContext context) {
        base.ReadIdentity(context);
        // Fields are named by GetSlot index, not by read order: GetSlot(0) returns the value from
        // position 24, 1 from position 20, 2 from 48 and 3 from 34.
        slot1 = context.alau(20).AsValue();
        slot0 = context.alau(24).AsValue();
        slot3 = context.alau(34).AsValue();
        slot2 = context.alau(48).AsValue();
        // Reports only for kinds other than 71 and 75 whose style has sized content under the
        // shared DefaultSizeLimiter.
        if (__nb0fc1762fcd06c7650533179() != 71) {
            if (__nb0fc1762fcd06c7650533179() != 75 && GetStyle().HasSizedContent(DefaultSizeLimiter.GetInstance())) {
                ObjectCaster.CastTo(ajwn().fbvr()).__n4e5091e2b4276cf7e1daff39(this, ajxd(), ajwm());
            }
        }
    }

    public ITimingValues GetSlot(int index) {
        switch (index) {
            case 0:
                return slot0;
            case 1:
                return slot1;
            case 2:
                return slot2;
            case 3:
                return slot3;
            default:
                return null;
        }
    }

    /// <summary>
    /// The default defers to ajwi, cast to ExpressionNode3, and so on up the chain until an
    /// override answers; a parent of another type fails the cast.
    /// </summary>
    public virtual AssignNode ResolveTarget() {
        return ((ExpressionNode3)ajwi).ResolveTarget();
    }

    public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext context) {
        base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, context);
        AssignNode target = ResolveTarget();
        if (!__n1d300a3e0d658ffa8f0c6a79()) {
            if (!target.dlxv()) {
                // priority must be set before BuildStreams, because layers 0 and 1 wrap their
                // descriptor in a ValueTriple together with it.
                priority = PriorityStrategy.ForFlag(target.dlxu());
                BuildStreams();
            }
        }
    }

    protected void BuildStreams() {
        BuildStream(2);
        BuildStream(3);
        BuildStream(0);
        BuildStream(1);
    }

    private void BuildStream(int index) {
        FoTagDescriptor descriptor = new FoTagDescriptor(GetStyle().GetLayer(index), __nb0fc1762fcd06c7650533179());
        switch (index) {
            case 0:
                triple0 = new ValueTriple(descriptor, priority);
                return;
            case 1:
                triple1 = new ValueTriple(descriptor, priority);
                return;
            case 2:
                tag2 = descriptor;
                return;
            case 3:
                tag3 = descriptor;
                return;
            default:
                return;
        }
    }

    internal sealed class ValueEvaluator : ResolverNode
    {
        public override Value2 ResolveTarget(ParseContext context) {
            return NumberFactory.dedz(((IOwnerRef)context.alap().ajwp()).__n3dd5e727accaf910d7b8d733().GetNextId());
        }

        public override Value2 ResolveTarget(ParseContext context, string name, TreeNodeBase node) {
            Value2 result = base.ResolveTarget(context, name, node);
            int first = result.AsValue().GetSlot();
            int count = context.alau(165).AsValue().GetSlot();
            int kind = context.alap().__nb0fc1762fcd06c7650533179();
            if (kind == 76 || kind == 75) {
                IdAllocator allocator = ((IOwnerRef)context.alaq()).__n3dd5e727accaf910d7b8d733();
                // The range runs from first to first+count-1, so first 10 with count 3 checks ids
                // 10, 11 and 12, and a count of 0 checks none.
                int last = first - 1 + count;
                for (int id = first; id <= last; id++) {
                    if (allocator.IsAllocated(id)) {
                        ObjectCaster.CastTo(node.ajwn().fbvr()).__n8411de11d5515261e91202f2(this, context.alap().ajxd(), id, context.alap().ajwm());
                    }
                }
            }
            return result;
        }

        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node) {
            if (value is InternedKey) {
                return CutWrapper.Wrap(value);
            }
            object raw = value.GetRawValue();
            if (raw != null) {
                // raw must be a boxed float or int, since any other type fails the unboxing;
                // floats round half to even, so 2.5 becomes 2.
                int number = (int)Math.Round(raw is float ? (float)raw : (int)raw);
                int kind = context.alap().__nb0fc1762fcd06c7650533179();
                // Non-positive numbers become a fresh id for kinds 75 and 76, or 1 otherwise, and
                // the raw value is reported along with its replacement.
                if (number <= 0) {
                    if (kind == 75 || kind == 76) {
                        number = ((IOwnerRef)context.alaq()).__n3dd5e727accaf910d7b8d733().GetNextId();
                    } else {
                        number = 1;
                    }
                    ObjectCaster.CastTo(node.ajwn().fbvr()).__n6b44cce58123763a11e7b0bd(this, context.alap().ajxd(), raw, number, context.alap().ajwm());
                }
                return NumberFactory.dedz(number);
            }
            return AdjustResult(value, context, node);
        }
    }
}
