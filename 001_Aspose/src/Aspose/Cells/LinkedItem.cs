/*
 * Singly linked node holding a label, a flag and the next node; the constructor puts the new node
 * in front of next.
 */
namespace Aspose.Cells
{
    internal sealed class LinkedItem
    {
        internal bool Flag;

        internal LinkedItem Next;

        internal string Label;

        internal LinkedItem(string label, LinkedItem next)
        {
            Label = label;
            Next = next;
        }

        internal static void Initialize()
        {
            ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), StringTable.xjd(-301273107));
        }

        /// <summary>
        /// The cast throws if the loader's result is not a boxed bool.
        /// </summary>
        internal static bool CheckFlag(string value)
        {
            return (bool)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), StringTable.xjd(-301272978), value);
        }
    }
}
