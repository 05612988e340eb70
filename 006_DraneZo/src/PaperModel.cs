/*
 * Defines the paper entries and paper sizes of the model. Each entry type has two shared instances
 * built from looked-up names. A PaperCount is created per value, after its count is checked to be
 * positive. Options 2 to 4 of PaperSize are built with one entry each and sealed straight away,
 * while Option1 and Option5 start with no entries and unsealed. WithEntries appends to the
 * receiver and returns it; Clone gives a separate instance to change.
 */
using System;

internal abstract partial class PaperModel : ModelBase
{
    public sealed partial class PaperFlag : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperFlag First = new PaperFlag(StringLookup.Get(-1128120752)),
            Second = new PaperFlag(StringLookup.Get(-1128120768));
    }
    public sealed partial class PaperMode : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperMode First = new PaperMode(StringLookup.Get(-1128122213)),
            Second = new PaperMode(StringLookup.Get(-1128122230));
    }
    public sealed partial class PaperEdge : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        /// <summary>
        /// Built from the same two lookup keys as PaperSide, but as a distinct type.
        /// </summary>
        public static readonly PaperEdge First = new PaperEdge(StringLookup.Get(-1128122181)), 
            Second = new PaperEdge(StringLookup.Get(-1127628126));
    }
    public sealed partial class PaperReference : NamedReference, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperReference First = new PaperReference(StringLookup.Get(-1128122061)), 
            Second = new PaperReference(StringLookup.Get(-1128121889));
    }
    public sealed partial class PaperSide : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        /// <summary>
        /// Uses the same keys as PaperEdge, but the instances are separate objects of another type.
        /// </summary>
        public static readonly PaperSide First = new PaperSide(StringLookup.Get(-1128122181)), 
            Second = new PaperSide(StringLookup.Get(-1127628126));
    }
    public sealed partial class PaperFeed : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperFeed First = new PaperFeed(StringLookup.Get(-1128122123)),
            Second = new PaperFeed(StringLookup.Get(-1128122136));
    }
    public sealed class PaperCount : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        /// <summary>
        /// The base constructor runs before the check, so an invalid count is only rejected
        /// afterwards. For example, 2 is accepted, while 0 or -1 throws ArgumentException and no
        /// instance is returned.
        /// </summary>
        public PaperCount(int count) : base(StringLookup.Get(-1128122252), new IntegerValue(count), Array.Empty<ValueArgument>())
        {
            if (count <= 0) throw new ArgumentException(string.Format(StringLookup.Get(-1128121202), count));
        }
    }
    public sealed partial class PaperSize : NamedItem, IPaperSize, IPaperSizeSource, IPrintable
    {
        /// <summary>
        /// The sixth name uses the same lookup key as the name of a PaperCount entry.
        /// </summary>
        static readonly string[] PropertyNames = { StringLookup.Get(-1128122048), StringLookup.Get(-1128121957),
            StringLookup.Get(-1128121978), StringLookup.Get(-1128121938), StringLookup.Get(-1128122285), StringLookup.Get(-1128122252),
            StringLookup.Get(-1128122343), StringLookup.Get(-1128121912), StringLookup.Get(-1128122101) };
        /// <summary>
        /// Seal's result is cast back to PaperSize so it can be stored. PaperFlag and PaperFinish
        /// initialize on first access, so it does not matter that they are declared further down.
        /// </summary>
        public static readonly PaperSize Option1 = new PaperSize(StringLookup.Get(-1127412812)),
            Option2 = (PaperSize)new PaperSize(StringLookup.Get(-1128122363), new IPaperEntry[]{PaperFlag.Second}).Seal(),
            Option3 = (PaperSize)new PaperSize(StringLookup.Get(-1128122318), new IPaperEntry[]{PaperFinish.Second}).Seal(),
            Option4 = (PaperSize)new PaperSize(StringLookup.Get(-1128122335), new IPaperEntry[]{PaperFinish.First}).Seal(),
            Option5 = new PaperSize(StringLookup.Get(-1128122161));
        public PaperSize WithEntries(IPaperEntry[] items)
        {
            // Array covariance lets the IPaperEntry[] pass as PropertyEntry[] without copying.
            PropertyEntry[] entries = items;
            AddEntries(entries);
            return this;
        }
        public PaperSize Clone()
        {
            // Goes through the copy constructor, so shared options can stay as they are while the
            // copy is extended.
            PaperSize copy = new PaperSize(this);
            return copy;
        }
    }
    public sealed partial class PaperLink : NamedReference, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperLink First = new PaperLink(StringLookup.Get(-1128121865)),
            Second = new PaperLink(StringLookup.Get(-1128121880));
    }
    public sealed partial class PaperFinish : NamedValue, IPaperEntry, PropertyEntry, IPrintable
    {
        public static readonly PaperFinish First = new PaperFinish(StringLookup.Get(-1128122002)), 
            Second = new PaperFinish(StringLookup.Get(-1128122085));
    }
}
