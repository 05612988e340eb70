/*
 * Supplies display strings and a layout box for options held in the inherited cqmi table, and
 * builds one ResourceBase handler per option through HandlerFactory3 into cqmk. CreateBounds
 * insets the given rectangle by Metrics slots and reads three options to set a width and a line
 * value. Refresh rebuilds the handlers only when the option and handler counts differ.
 */
using System;
using System.Collections;

internal sealed class ResourceMapper : ProcessOptions
{
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844727041);
    }

    public override string GetDescription()
    {
        return StringTable5.Lookup(-844730083);
    }

    public override void Initialize()
    {
        cqmx(this);
    }
    public override void SetContext(ChangeArgs a)
    {
        cqmt = a;
    }
    public override string GetTitle()
    {
        return StringTable5.Lookup(-844730159);
    }

    public override GeometryDescriptor CreateBounds(int a, int b, int c, int d)
    {
        Metrics metrics = new Metrics();
        ViewportSize size = new ViewportSize(a + metrics.Slot2, b - metrics.Slot4, c - metrics.Slot2 - metrics.Slot3, d - metrics.Slot4 - metrics.Slot1);
        int bitsPerComponent = Convert.ToInt32(cqmi[StringTable5.Lookup(-844676862)]);
        string value = cqmi[StringTable5.Lookup(-844727005)] as string;
        int width = 1;

        // Only text starting with a digit is parsed, so "12x" fails in Convert and leaves width 1;
        // null or empty text throws on value[0] and also lands in the catch.
        try
        {
            if (value[0] >= '0' && value[0] <= '9')
            {
                width = Convert.ToInt32(value);
            }
        }
        catch (Exception)
        {
            width = 1;
        }
        if (width > 1 && bitsPerComponent == 101)
        {
            width = 1;
        }

        size.SetWidth(width);
        int lineValue = Convert.ToInt32(cqmi[StringTable5.Lookup(-844726992)]);
        size.__n0b2421f5f4bd2280b0faed75(lineValue);
        return size;
    }

    public override void Refresh(ChangeArgs a)
    {
        // Only the counts are compared, so a changed option whose count still matches keeps its
        // old handler.
        if (cqmi.Count != cqmk.Count)
        {
            CreateHandlers();
        }
    }
    /// <summary>
    /// Handlers are stored by key, so existing entries are replaced and none are removed.
    /// </summary>
    private void CreateHandlers()
    {
        HandlerFactory3 factory = new HandlerFactory3();
        foreach (DictionaryEntry item in cqmi)
        {
            string key = item.Key as string;
            string text = item.Value as string;
            ResourceBase resource = null;
            resource = factory.CreateHandler(key, text, this);
            resource.__n4ca8cf9009f605ed4059d796();
            cqmk[key] = resource;
        }
    }
}
