using GalnoRas.Conversion.Resources;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Base class for flag enumerations.
    /// </summary>
    [SuppressMessage(nameof(Properties), GlobalStrings.MicrosoftDesign, Justification = GlobalStrings.JustificationMetaclass)]
    [DebuggerNonUserCode]
    public abstract class FlagsEnumeration : Enumeration
    {
        /// <summary>
        /// Flags of the Flag Enumerations
        /// </summary>
        private readonly int _flags;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlagsEnumeration"/> class.
        /// </summary>
        /// <param name="flags">The flags.</param>
        /// <param name="key">The key.</param>
        /// <param name="description">The description.</param>
        protected FlagsEnumeration(int flags, string key, string description) : base(key, description)
        {
            // Bit mask for this value; combined values hold the union of their bits.
            _flags = flags;
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        /// <value>
        /// The flags.
        /// </value>
        protected int Flags => _flags;

        /// <summary>
        /// Combines the flags.
        /// </summary>
        /// <typeparam name="T">Type of enumeration to combine flags into</typeparam>
        /// <param name="flag">The flag.</param>
        /// <returns>The combined flag enumeration.</returns>
        private T CombineFlags<T>(T flag) where T : FlagsEnumeration
        {
            // If every bit of flag is already set, this instance is returned unchanged. Otherwise
            // the type is built through its non-public constructor with arguments (flags, key,
            // description). Example: 1 combined with 2 gives 3 with key "a with b".
            return this.HasFlag(flag)
                ? (T)this
                : (T)Activator.CreateInstance(typeof(T), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                    new object[] { this.Flags | flag.Flags, this.Key + " with " + flag.Key, string.Empty }, null);
        }

        /// <summary>
        /// True only when every bit of flag is present; a flag of 0 always matches and a null flag
        /// never does.
        /// </summary>
        [SuppressMessage(nameof(Properties), GlobalStrings.JetBrainsAnnotationsNotNullEqualityMethod, Justification = GlobalStrings.JetBrainsAnnotationsNotNullEqualityJustification)]
        public virtual bool HasFlag<T>(T flag) where T : FlagsEnumeration
        {
            return flag != null && (this.Flags & flag.Flags) == flag.Flags;
        }

        /// <summary>
        /// Determines whether the specified flag value is set.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if all bits of the value are set; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool HasFlagValue(int value)
        {
            // A value of 0 is always reported as set.
            return (this.Flags & value) == value;
        }

        /// <inheritdoc />
        /// <returns>A <see cref="T:System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return this.Key;
        }
    }
}
