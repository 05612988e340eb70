/*
 * Declares the seventeen fixed OptionEntry instances of OptionRegistry as public static fields.
 * Each is created from looked-up strings when the class initializes, in the order written, from
 * Option01 to Option17. Sixteen entries pass two strings to the constructor. Option09 passes one,
 * so it goes through a constructor overload that takes a single string.
 */
using System;

internal sealed partial class OptionRegistry : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class OptionEntry : CodeEnumBase
    {
        /// <summary>
        /// Static field initializers run in textual order, so an entry declared later can rely on
        /// earlier entries already being set, but not the reverse.
        /// </summary>
        public static OptionRegistry.OptionEntry Option01 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781414), ResourceLookup.etmo(487781846));
        public static OptionRegistry.OptionEntry Option02 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781830), ResourceLookup.etmo(487781879));
        public static OptionRegistry.OptionEntry Option03 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781863), ResourceLookup.etmo(487781783));
        public static OptionRegistry.OptionEntry Option04 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781767), ResourceLookup.etmo(487781808));
        public static OptionRegistry.OptionEntry Option05 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781792), ResourceLookup.etmo(487781716));
        public static OptionRegistry.OptionEntry Option06 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781700), ResourceLookup.etmo(487781749));
        public static OptionRegistry.OptionEntry Option07 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781733), ResourceLookup.etmo(487781653));
        public static OptionRegistry.OptionEntry Option08 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781637), ResourceLookup.etmo(487781685));
        /// <summary>
        /// Unlike its neighbours, this entry is built with one looked-up string, so it uses a
        /// different constructor overload.
        /// </summary>
        public static OptionRegistry.OptionEntry Option09 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781669));
        public static OptionRegistry.OptionEntry Option10 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487782107), ResourceLookup.etmo(487782090));
        public static OptionRegistry.OptionEntry Option11 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487782138), ResourceLookup.etmo(487782123));
        public static OptionRegistry.OptionEntry Option12 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487782043), ResourceLookup.etmo(487782021));
        public static OptionRegistry.OptionEntry Option13 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487782069), ResourceLookup.etmo(487782052));
        public static OptionRegistry.OptionEntry Option14 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781972), ResourceLookup.etmo(487781960));
        public static OptionRegistry.OptionEntry Option15 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487782008), ResourceLookup.etmo(487781999));
        public static OptionRegistry.OptionEntry Option16 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781919), ResourceLookup.etmo(487781903));
        /// <summary>
        /// The last entry; a new entry appended after it is initialized after all seventeen
        /// existing ones.
        /// </summary>
        public static OptionRegistry.OptionEntry Option17 = new OptionRegistry.OptionEntry(ResourceLookup.etmo(487781951), ResourceLookup.etmo(487781934));
    }
}
