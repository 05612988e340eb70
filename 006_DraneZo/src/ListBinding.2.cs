/*
 * Exposes LengthValue to the binding layer as two read-only counts and seven callable methods.
 * DefineMappings registers Length and NumberOfItems through fazh with null setters, then registers
 * the methods through fazg. Reset calls edvg and ignores its arguments. The six lookups pull a cun
 * key, a ulong index or both from the argument array, ask LengthValue for a DomNode2, and convert
 * a found node through ValueConverter.
 */
using System;

internal sealed class ListBinding : BindingBase<LengthValue>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74642119);
    }

	#pragma warning restore 109
	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<LengthValue>.PropertyBuilder builder)
    {
        // ReadOnly entries pass null where ReadWrite bindings pass a setter delegate.
        builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, new System.Func<LengthValue, BindingValue>(this.GetLength), null);
        builder.fazh(StringTable.xmn(-74618984), ValueKind.ReadOnly, new System.Func<LengthValue, BindingValue>(this.GetNumberOfItems), null);
        builder.fazg(StringTable.xmn(-74893327), new System.Action<LengthValue, BindingValue[]>(this.Reset));
        builder.fazg(StringTable.xmn(-74618996), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByKey));
        builder.fazg(StringTable.xmn(-74618947), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByIndex));
        builder.fazg(StringTable.xmn(-74618961), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByKeyAndIndex));
        builder.fazg(StringTable.xmn(-74618922), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByKeyAndIndex2));
        builder.fazg(StringTable.xmn(-74618940), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByIndex2));
        builder.fazg(StringTable.xmn(-74618891), new System.Func<LengthValue, BindingValue[], BindingValue>(this.FindByKey2));
    }

	#pragma warning restore 1591
	#pragma warning disable 1591
        private BindingValue GetLength(LengthValue item)
        {
            return fazb((object)item.Length);
        }

        private BindingValue GetNumberOfItems(LengthValue item)
        {
            return fazb((object)item.NumberOfItems);
        }

        private void Reset(LengthValue item, BindingValue[] args)
        {
            item.edvg();
        }

        private BindingValue FindByKey(LengthValue item, BindingValue[] args)
        {
            // The result of abcg is cast directly, so an argument that is not a cun throws
            // InvalidCastException. An empty args array throws IndexOutOfRangeException before the
            // lookup runs.
            cun key = (cun)args[0].abcg();
            DomNode2 node = item.edvh(key);
            if (node == null)
            {
                // A miss returns a null BindingValue rather than a wrapped null, so callers see
                // null itself.
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue FindByIndex(LengthValue item, BindingValue[] args)
        {
            // Convert.ChangeType rounds doubles to the nearest integer with ties to even, so 2.5
            // gives 2 and 3.7 gives 4, while -1 throws OverflowException.
            ulong index = (ulong)System.Convert.ChangeType(args[0].abcg(), typeof(ulong));
            DomNode2 node = item.edvi(index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue FindByKeyAndIndex(LengthValue item, BindingValue[] args)
        {
            cun key = (cun)args[0].abcg();
            // The key comes from args[0] and the index from args[1]. Both slots must be present,
            // or the array access throws.
            ulong index = (ulong)System.Convert.ChangeType(args[1].abcg(), typeof(ulong));
            DomNode2 node = item.edvj(key, index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue FindByKeyAndIndex2(LengthValue item, BindingValue[] args)
        {
            cun key = (cun)args[0].abcg();
            ulong index = (ulong)System.Convert.ChangeType(args[1].abcg(), typeof(ulong));
            // This has the same two-argument shape as FindByKeyAndIndex, but the lookup goes to
            // edvk instead of edvj.
            DomNode2 node = item.edvk(key, index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue FindByIndex2(LengthValue item, BindingValue[] args)
        {
            ulong index = (ulong)System.Convert.ChangeType(args[0].abcg(), typeof(ulong));
            DomNode2 node = item.edvl(index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue FindByKey2(LengthValue item, BindingValue[] args)
        {
            cun key = (cun)args[0].abcg();
            DomNode2 node = item.edvm(key);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }
		#pragma warning restore 1591
}
