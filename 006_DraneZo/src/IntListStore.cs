/*
 * A component that keeps integer lists keyed by GroupKey. The Slot0 to Slot4 accessors are
 * shortcuts over GetList and SetList. A key without an entry reads as null, and storing null
 * removes the entry, so null and absent mean the same thing. Run discards every stored list.
 */
using System.Collections.Generic;

internal sealed class IntListStore : ComponentBase3 {
    /// <summary>
    /// Lists are kept by reference, so changes a caller makes to a list after SetList are visible
    /// here.
    /// </summary>
    private Dictionary<GroupKey, List<int>> lists = new Dictionary<GroupKey, List<int>>();

    internal IntListStore(byte a) : base(ComponentKind.IntList, TokenKind3.IntList, a) {
    }

    internal List<int> GetSlot0() {
        return GetList(GroupKey.Slot0);
    }

    internal void SetSlot0(List<int> a) {
        SetList(GroupKey.Slot0, a);
    }

    internal List<int> GetSlot1() {
        return GetList(GroupKey.Slot1);
    }

    internal void SetSlot1(List<int> a) {
        SetList(GroupKey.Slot1, a);
    }

    internal List<int> GetSlot2() {
        return GetList(GroupKey.Slot2);
    }

    internal void SetSlot2(List<int> a) {
        SetList(GroupKey.Slot2, a);
    }

    internal List<int> GetSlot3() {
        return GetList(GroupKey.Slot3);
    }

    internal void SetSlot3(List<int> a) {
        SetList(GroupKey.Slot3, a);
    }

    internal List<int> GetSlot4() {
        return GetList(GroupKey.Slot4);
    }

    internal void SetSlot4(List<int> a) {
        SetList(GroupKey.Slot4, a);
    }

    internal List<int> GetList(GroupKey a) {
        List<int> value;
        // Returns null, not an empty list, for a key that was never set or was cleared.
        return lists.TryGetValue(a, out value) ? value : null;
    }

    internal void SetList(GroupKey a, List<int> b) {
        // Null clears the key instead of storing a null entry.
        if (b != null) {
            lists[a] = b;
        } else if (lists.ContainsKey(a)) {
            lists.Remove(a);
        }
    }

    internal override void Run() {
        lists.Clear();
    }
}
