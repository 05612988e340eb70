/*
 * Gets a List of pud entries, or replaces it as a whole.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface IEntryHolder
    {
        System.Collections.Generic.List<pud > GetEntries();
        void SetEntries(System.Collections.Generic.List<pud> entries);
    }
