/*
 * Abstract keyed access to SlotValue entries plus a current slot, disposed through the usual
 * pattern that routes to ReleaseResources. Empty is a no-op implementation whose getters all
 * return SlotValue.crag, whose key is an empty string and whose SetCurrent ignores its input.
 */
using System;

internal abstract class ValueSlot : System.IDisposable {
    public abstract string GetKey();

    public abstract SlotValue
        GetSlot(string name);

    public abstract SlotValue
        GetSlotOrDefault(string name);

    public abstract SlotValue
        GetCurrent();

    public abstract void
        SetCurrent(
            SlotValue value);

    public void Dispose() {
        // Subclasses release what they hold by overriding ReleaseResources; the base version does
        // nothing.
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }

    protected virtual void ReleaseResources(bool a) { }

    public static readonly ValueSlot Empty = new NullValueSlot();

    private sealed class NullValueSlot : ValueSlot {
        [System.Runtime.CompilerServices.SpecialName]
        public override string
            GetKey() {
            return string.Empty;
        }

        public override SlotValue GetSlot(string a) {
            return SlotValue.crag;
        }

        public override SlotValue GetSlotOrDefault(string a) {
            return SlotValue.crag;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override SlotValue
            GetCurrent() {
            return SlotValue.crag;
        }

        public override void
            SetCurrent(
                SlotValue a) {
        }

        /// <summary>
        /// A separate object from Empty, so comparing the two by reference gives false.
        /// </summary>
        internal static readonly ValueSlot.NullValueSlot Instance = new NullValueSlot();
    }
}
