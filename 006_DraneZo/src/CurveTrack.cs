/// <summary>
/// Keeps a list of slots that map frame numbers to 3D vectors, read from and written back to a flat
/// node list. Load turns that list into array slots or bounded ranges, Evaluate and HasEntryAt
/// query the slots in order, SetValue writes into the first slot that accepts a frame, and ToCurve
/// concatenates every slot back into one list.
/// </summary>
internal sealed class CurveTrack {
    private readonly DocumentContext context;
    private readonly System.Collections.Generic.List<BoundedSlots> slots = new System.Collections.Generic.List<BoundedSlots>();
    private static Vector3D defaultValue = new Vector3D(-1000d, 500d, 880d);

    public CurveTrack(DocumentContext context) {
        this.context = context;
    }

    /// <summary>
    /// The entries object is cast to DocumentContext, so it must be one or the cast throws
    /// InvalidCastException.
    /// </summary>
    public CurveTrack(IMutableNodeList entries): this ((DocumentContext)entries) {
        Load(entries);
    }

    private void Load(IMutableNodeList entries) {
        // Each record starts with a frame number: an entry with an array becomes an ArraySlot,
        // while a numeric entry is a slot value followed by x, y and z, consuming five items; any
        // other entry just consumes two.
        for (int index = 0; index < entries.GetCount (); ) {
            INumericValue frame = entries[index++].GetSm ();
            IStreamObject entry = entries[index++];
            if (entry.HasSdl ()) {
                slots.Add(new ArraySlot(frame.IntValue (), entry.GetSdl ()));
            } else if (entry.HasSm ()) {
                INumericValue slot = entry.GetSm ();
                INumericValue x = entries[index++].GetSm ();
                INumericValue y = entries[index++].GetSm ();
                INumericValue z = entries[index++].GetSm ();
                slots.Add(new BoundedRange(frame.IntValue (), slot.IntValue (), new Vector3D(x.DoubleValue (), y.DoubleValue (), z.DoubleValue ())));
            }
        }
    }

    public Vector3D Evaluate(int frame) {
        Vector3D value = default(Vector3D);

        for (int index = 0; index < slots.Count; index++) {
            BoundedSlots slot = slots[index];
            value = slot.GetSlot (frame);
            // A match whose X is zero is skipped as if unset; with no match at all the result is
            // (-1000, 500, 880).
            if (slot.IsSlotUsed (frame) && value.X != 0d) {
                return value;
            }
        }

        return defaultValue;
    }

    public bool HasEntryAt(int frame) {
        for (int index = 0; index < slots.Count; index++) {
            if (slots[index].IsSlotUsed (frame)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The first slot that accepts the frame takes the value; if none does, a new array slot
    /// is appended for the frame and the value is stored in it.
    /// </summary>
    public void SetValue(int frame, Vector3D value) {
        for (int index = 0; index < slots.Count; index++) {
            ISlotTable slot = slots[index];
            if (slot.TrySetSlot (frame, value)) {
                slot.SetSlot (frame, value);
                return;
            }
        }

        ArraySlot added = new ArraySlot(frame, PdfObjectFactory.CreateArray (context));
        added.SetSlot (frame, value);
        slots.Add(added);
    }

    public IMutableNodeList ToCurve() {
        IMutableNodeList result = PdfObjectFactory.CreateArray (context);

        for (int index = 0; index < slots.Count; index++) {
            result.AddRange (slots[index].GetSlots ());
        }

        return result;
    }
}
