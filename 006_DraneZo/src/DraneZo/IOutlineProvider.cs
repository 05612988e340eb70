/*
 * COM-visible provider of outline data: outlines, destinations, actions and named items. It also
 * manages bii items, which can be fetched by acu key, enumerated, read as the current item, added,
 * or inserted relative to a vxh target. Item entries and annotations are enumerable as well.
 */
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Config(ElementFlags.Interface)]
    internal interface IOutlineProvider
    {
        SourceLocation GetOutlines();

        CharStream GetDestinations();

        oxo GetActions();

        ltn GetNamedItems();

        bii GetItem(acu key);

        global::System.Collections.Generic.IEnumerable<bii> GetAllItems();

        bii GetCurrentItem();

        void AddItem(bii item);

        void Insert(bii item, vxh target);

        void Insert(vxh target);

        global::System.Collections.Generic.IEnumerable<ItemEntry> GetEntries();

        global::System.Collections.Generic.IEnumerable<ElementFilter> GetAnnotations();
    }
}
