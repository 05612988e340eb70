/// <summary>
/// Maps integer numbers to IPageIndex objects in one dictionary, in one of two modes fixed at
/// construction. With dontReuseObjects, objects added while the table holds at most 19 entries get
/// counter-based numbers with the sign bit set, written back into the object. Later objects use
/// their own __nafeac7f80349f18be500cfe0 value. Remove keeps sign-bit numbers and deletes the rest.
/// In the other mode, numbers are reused: Remove empties a slot and Add fills the lowest empty one.
/// </summary>
internal sealed class HandleTable {
    private readonly bool dontReuseObjects;
    private int counter;
    private readonly System.Collections.Generic.Dictionary<int, IPageIndex> entries = new System.Collections.Generic.Dictionary<int, IPageIndex>();
    internal HandleTable(bool dontReuseObjects) => this.dontReuseObjects = dontReuseObjects;
    internal IPageIndex this[int num] => this.entries[num];
    internal void Add(IPageIndex imaginaryObj) {
        int num;
        if (dontReuseObjects){
            if (entries.Count <= 19){

                int next = counter;

                counter = next + 1;

                num = next;

                // Setting the sign bit makes, for example, counter 3 into int.MinValue + 3, a
                // negative number that Remove recognises and keeps.
                num |= int.MinValue;

                imaginaryObj.SetPageNumber(num);
            }
            else{
                num = imaginaryObj.__nafeac7f80349f18be500cfe0();
            }
        }
        else if (imaginaryObj == null){

            // In reuse mode only adding null creates a new number. A non-null object needs an
            // existing null slot, or FindFreeSlot throws.
            int next = counter;

            counter = next + 1;

            num = next;
        }
        else{
            num = this.FindFreeSlot();
        }

        entries[num] = imaginaryObj;
    }
    internal void Remove(int num) {
        if (dontReuseObjects){

            if ((num & int.MinValue) == int.MinValue){
                return;
            }

            this.entries.Remove(num);
        }
        else{
            // The key stays in the dictionary with a null value, so FindFreeSlot can hand the slot
            // out again.
            entries[num] = null;
        }
    }
    private int FindFreeSlot() {

        // Keys 0 to Count - 1 must all be present: a gap throws the first exception, and a table
        // with no null slot throws the second.
        for (int i = 0; i < entries.Count; i++)
        {
            if (!entries.ContainsKey(i)){
                throw new System.InvalidOperationException(StringDecoder2.GetString(1580865670));
            }

            if (entries[i] == null){
                return i;
            }
        }

        throw new System.InvalidOperationException(StringDecoder2.GetString(1580865696));
    }
}
