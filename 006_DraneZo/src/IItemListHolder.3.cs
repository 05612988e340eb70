/*
 * Holds two read-only lists, pgp primary items and btd secondary items, and each list is fetched
 * or replaced as a whole IReadOnlyList.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface IItemListHolder
    {
        System.Collections.Generic.IReadOnlyList<pgp > GetPrimaryItems();
        System.Collections.Generic.IReadOnlyList<btd > GetSecondaryItems();
        void SetSecondaryItems(System.Collections.Generic.IReadOnlyList<btd> items);
        void SetPrimaryItems(System.Collections.Generic.IReadOnlyList<pgp> items);
    }
