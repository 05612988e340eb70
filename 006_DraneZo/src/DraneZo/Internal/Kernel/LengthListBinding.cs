/*
 * Exposes a LengthListElement to the binding layer as two read-only count properties and a set of
 * methods. Each method unpacks positional arguments (an ItemKey, a ulong index, or both) and calls
 * one edv member on the element. Any node that comes back is wrapped through ValueConverter, and
 * null is returned when the element returns none.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.ComponentModel;

namespace DraneZo.Internal.Kernel
{
    sealed class LengthListBinding : BindingBase<LengthListElement>
    {
        [System.Runtime.CompilerServices.SpecialName]
        public override string ElementName() => StringTable.xmn(-74619788);

        protected override void RegisterMethods(BindingContext<LengthListElement>.PropertyBuilder builder)
        {
            // Both count properties are registered with no setter and wrap Length and
            // NumberOfItems through fazb.
            builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, new Func<LengthListElement, BindingValue>(this.GetLength), null);
            builder.fazh(StringTable.xmn(-74618984), ValueKind.ReadOnly, new Func<LengthListElement, BindingValue>(GetNumberOfItems), null);
            // Clear is the only method registered as an Action, so it returns no value; every
            // other method is a Func that returns a BindingValue or null.
            builder.fazg(StringTable.xmn(-74893327), new Action<LengthListElement, BindingValue[]>(Clear));
            builder.fazg(StringTable.xmn(-74618996), new Func<LengthListElement, BindingValue[], BindingValue>(Initialize));
            builder.fazg(StringTable.xmn(-74618947), new Func<LengthListElement, BindingValue[], BindingValue>(GetItem));
            // The key must be args[0] and the index args[1]; with fewer than two arguments,
            // IndexOutOfRangeException is thrown before the element is touched.
            builder.fazg(StringTable.xmn(-74618961), (LengthListElement element, BindingValue[] args) => {
                ItemKey key = (ItemKey)args[0].abcg();
                // Convert.ChangeType rejects negative input: an int of -1 throws
                // OverflowException, so no index below zero reaches edvj.
                ulong index = (ulong)Convert.ChangeType(args[1].abcg(), typeof(ulong));
                DomNode2 node = element.edvj(key, index);
                if (node == null)
                {
                    return null;
                }
                return ValueConverter.cill(node, bybm()).cilj();
            });
            builder.fazg(StringTable.xmn(-74618922), new Func<LengthListElement, BindingValue[], BindingValue>(ReplaceItem));
            builder.fazg(StringTable.xmn(-74618940), new Func<LengthListElement, BindingValue[], BindingValue>(RemoveItem));
            builder.fazg(StringTable.xmn(-74618891), new Func<LengthListElement, BindingValue[], BindingValue>(AppendItem));
        }

        private BindingValue GetLength(LengthListElement element) => fazb(element.Length);
        

        private BindingValue GetNumberOfItems(LengthListElement element) => fazb(element.NumberOfItems);
        

        /// <summary>
        /// The arguments are ignored and edvg is called on the element directly.
        /// </summary>
        private void Clear(LengthListElement element, BindingValue[] args) {
            element.edvg();
            
        }

        /// <summary>
        /// args[0] must unwrap to an ItemKey; any other type throws InvalidCastException at the
        /// cast.
        /// </summary>
        private BindingValue Initialize(LengthListElement element, BindingValue[] args) {
            ItemKey key = (ItemKey)args[0].abcg();
            DomNode2 node = element.edvh(key);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue GetItem(LengthListElement element, BindingValue[] args) {
            // The single index argument is converted to ulong, and Convert rounds rather than
            // truncates: a double 2.6 becomes 3.
            ulong index = (ulong)Convert.ChangeType(args[0].abcg(), typeof(ulong));
            DomNode2 node = element.edvi(index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        /// <summary>
        /// Takes the key first and the index second, the same order as the lambda registered above.
        /// </summary>
        private BindingValue ReplaceItem(LengthListElement element, BindingValue[] args) {
            ItemKey key = (ItemKey)args[0].abcg();
            ulong index = (ulong)Convert.ChangeType(args[1].abcg(), typeof(ulong));
            DomNode2 node = element.edvk(key, index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private BindingValue RemoveItem(LengthListElement element, BindingValue[] args) {
            ulong index = (ulong)Convert.ChangeType(args[0].abcg(), typeof(ulong));
            DomNode2 node = element.edvl(index);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        /// <summary>
        /// Like Initialize, this reads only args[0] as an ItemKey, but passes it to edvm.
        /// </summary>
        private BindingValue AppendItem(LengthListElement element, BindingValue[] args) {
            ItemKey key = (ItemKey)args[0].abcg();
            DomNode2 node = element.edvm(key);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }
    }
}
