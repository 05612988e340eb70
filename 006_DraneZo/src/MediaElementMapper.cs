/*
 * Binds MediaElement for script with three read-write string properties over Type, Media and
 * Title. Getters wrap values through cxub. Setters convert the script value from apuz to string
 * with Convert.ChangeType.
 */
using System;

internal sealed class MediaElementMapper : ElementBinding<MediaElement>
{
    // Constructors
    public MediaElementMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880901165);
    }

    public override string Prefix()
    {
        // The prefix is the same entry EmptyMapper returns, not the one the label, font and
        // alignment mappers share.
        return StringTable.zlf(-880875790);
    }

    protected override void RegisterProperties(AttributeRegistry<MediaElement>.Builder builder)
    {
        // Type is registered under the same table string EventMapper uses for its event type
        // property.
        builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, new Func<MediaElement, ScriptValue2>(this.GetMediaType), new Action<MediaElement, ScriptValue2>(this.SetMediaType));
        // Media's setter is an inline lambda matching SetMedia.
        builder.cxuh(StringTable.zlf(-881248304), MemberKind.ReadWrite, new Func<MediaElement, ScriptValue2>(this.GetMedia), new Action<MediaElement, ScriptValue2>((MediaElement element, ScriptValue2 value) => { element.Media = (string)Convert.ChangeType(value.apuz(), typeof(string)); }));
        builder.cxuh(StringTable.zlf(-881155059), MemberKind.ReadWrite, new Func<MediaElement, ScriptValue2>(this.GetTitle), new Action<MediaElement, ScriptValue2>(this.SetTitle));
    }


    private ScriptValue2 GetMediaType(MediaElement element)
    {
        return this.cxub(element.Type);
    }

    private void SetMediaType(MediaElement element, ScriptValue2 value)
    {
        element.Type = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetMedia(MediaElement element)
    {
        return this.cxub(element.Media);
    }

    private void SetMedia(MediaElement element, ScriptValue2 value)
    {
        element.Media = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTitle(MediaElement element)
    {
        return this.cxub(element.Title);
    }

    private void SetTitle(MediaElement element, ScriptValue2 value)
    {
        element.Title = (string)Convert.ChangeType(value.apuz(), typeof(string));
    }
}
