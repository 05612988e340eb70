/*
 * Builds a decoder node that gathers items from two child decoders into one ResourceHolder. The
 * constructor sets two groups of ASCII byte sequences and registers a tew and an rhv child. The
 * reset override first replaces content with a new holder. AddItem then appends each tew or rhv
 * result to that holder and keeps the holder's count at the largest value seen.
 */
using System.Text;

internal sealed class JumpHandler : BaseNode
{
    private ResourceHolder content;

    public JumpHandler(EncoderOptions options, BaseNode parent) : base(options, parent)
    {
        dmfc(true);
        // One ASCII sequence goes in dmeg and six in dmef. Encoding.ASCII turns any non-ASCII
        // character into a question mark byte.
        dmeg = new byte[][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778006)) };
        dmef = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844777986)),
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778108)),
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783147)),
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783141)),
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783303)),
            Encoding.ASCII.GetBytes(StringTable5.Lookup(-844783153))
        };
        // Order matters: AddItem casts slot 0 to tew, so that child must stay first.
        dmeu(new DecoderBase[] { new tew(options, this), new rhv(options, this) });
    }

    public ResourceHolder GetContent()
    {
        return content;
    }

    public void SetContent(ResourceHolder value)
    {
        content = value;
    }

    public override void __n9d2197e2c4a7425accd1acb8()
    {
        // The new holder is created before the base reset runs, so items that arrive afterwards
        // land in an empty holder.
        content = new ResourceHolder();
        base.__n9d2197e2c4a7425accd1acb8();
    }

    protected override void OnLevelChanged(int level)
    {
        base.OnLevelChanged(level);
    }

    public override void AddItem(object item)
    {
        rhv resource = item as rhv;
        if (resource != null)
        {
            ((tew)dmet()[0]).dmew(false);
            content.GetResource().Add(resource.elel());
            // Keeps the larger of the stored count and the item's count. Example: stored 3 with
            // item 5 gives 5, while stored 3 with item 2 stays 3. content must be set by reset or
            // SetContent first, or this throws.
            content.SetCount(content.GetCount() >= resource.elel().cqkm() ? content.GetCount() : resource.elel().cqkm());
        }
        else
        {
            tew entry = item as tew;
            if (entry != null)
            {
                content.GetResource().Add(entry.faum());
                content.SetCount(content.GetCount() >= entry.faum().cqkm() ? content.GetCount() : entry.faum().cqkm());
            }
        }
        // Every item, including types matched by neither branch, still reaches the base handler.
        base.AddItem(item);
    }
}
