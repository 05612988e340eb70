/*
 * Defines diagnostic entries and a set that groups them. Diagnostic exposes five shared instances,
 * each named by a string from StringDecoder2; CountDiagnostic carries a positive count wrapped in
 * IndexedItem8; DiagnosticSet adds entries through Combine and reports a fixed pair of child
 * names.
 */
using System;
using static System.String;

internal abstract partial class Diagnostics4 : GroupNode3
{
    public sealed partial class Diagnostic : NodeGroup3, IDiagnosticEntry
    {
        public static readonly Diagnostic Primary =
            new Diagnostic(StringDecoder2.GetString(1581247370));
        public static readonly Diagnostic Secondary =
            new Diagnostic(StringDecoder2.GetString(1581247384));
        public static readonly Diagnostic Tertiary =
            new Diagnostic(StringDecoder2.GetString(1581247407));
        public static readonly Diagnostic Quaternary =
            new Diagnostic(StringDecoder2.GetString(1581247421));
        public static readonly Diagnostic Quinary =
            new Diagnostic(StringDecoder2.GetString(1580497591));
    }

    public sealed class CountDiagnostic : NodeGroup3, IDiagnosticEntry
    {
        /// <summary>
        /// The base constructor runs before the check, so an IndexedItem8 is built even for a count
        /// that is then rejected; 0 or -2 throws ArgumentException, while 1 passes.
        /// </summary>
        public CountDiagnostic(int count) : base(StringDecoder2.GetString(1581244545), new IndexedItem8(count))
        {
            if (count <= 0)
            {
                throw new System.ArgumentException(
                    String.Format(StringDecoder2.GetString(1581246271), count));
            }
        }
    }

    public sealed class DiagnosticSet : EnumBase, IDiagnosticGroup
    {
        /// <summary>
        /// The second child name uses the same key as CountDiagnostic's own name.
        /// </summary>
        private static readonly string[] childNames =
            {StringDecoder2.GetString(1581244813), StringDecoder2.GetString(1581244545)};

        public DiagnosticSet Combine(IDiagnosticEntry[] entries)
        {
            AddChildren(entries);
            return this;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        internal override string[] GetChildNames()
        {
            // This returns the static array itself, not a copy, so every caller shares one
            // instance.
            string[] result = childNames;
            return result;
        }
    }
}
