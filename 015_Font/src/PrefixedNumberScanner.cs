/*
 * Scans input for a number. TryMatchAt reports a match wherever the input starts with a digit, and
 * every byte passed to Advance is collected. NotifyHost stores the collected bytes in the slot,
 * tagged as numeric, then disables the scanner before notifying the base; Reset creates a fresh
 * slot and buffer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class PrefixedNumberScanner : GuardedDecoder
{
    public PrefixedNumberScanner(ParseOptions a, GuardedDecoder b) : base(a, b)
    {
        this.Suffixes = new byte[0][];
        // Sets one prefix, the ASCII bytes of a decoded string, and no suffixes.
        this.Prefixes = new[] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182671)) };
    }

    public StreamSlot GetSlot()
    {
        return this.slot;
    }

    public void SetSlot(StreamSlot a)
    {
        this.slot = a;
    }

    public override void Reset()
    {
        this.slot = new StreamSlot();
        this.buffer = new List<byte>();

        base.Reset();
    }

    protected override bool TryMatchAt(int a, out byte[] b, out int c)
    {
        c = -1;
        b = null;

        if (NumericText.StartsWithDigit(this.Input, a))
        {
            c = a;
            // A match reports its start at position a with an empty byte marker.
            b = new byte[0];
            return true;
        }

        return false;
    }

    protected override void Advance(int a)
    {
        this.buffer.Add(this.Input[a]);
        base.Advance(a);
    }

    protected override void NotifyHost()
    {
        this.slot.SetData(this.buffer.ToArray());
        this.slot.SetOwner(EncodingEntryKind.Numeric);

        this.SetEnabled(false);
        base.NotifyHost();
    }

    private StreamSlot slot;
    private List<byte> buffer;
}
