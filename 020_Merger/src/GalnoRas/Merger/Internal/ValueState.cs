/*
 * Holds a count and an enabled flag through get and set methods; a new instance starts with a
 * count of 0 and the flag off, until the setters change them.
 */
namespace GalnoRas.Merger.Internal
{
    internal sealed class ValueState
    {
        private int count;

        private bool enabled;

        public ValueState()
        {
        }

        public int GetCount()
        {
            return this.count;
        }

        public void SetCount(int value)
        {
            this.count = value;
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        public void SetEnabled(bool value)
        {
            this.enabled = value;
        }
    }
}
