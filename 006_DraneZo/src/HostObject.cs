/*
 * COM-visible object that ties together a frame, a document model and a page-element context. It
 * also keeps a string-keyed property bag and a list of text-buffer children. Instances are made
 * only through Create. Attach registers the object with the document model, and Release reports it
 * once with Released status.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Window)]
internal sealed class HostObject
{
    private readonly Dictionary<string, object> properties;

    private readonly IDocumentModel2 documentModel;

    private bool released;

    private VisitableNode2 frame;

    private PageElementHandler context;

    private readonly List<TextBuffer> children = new List<TextBuffer>();

    private HostObject(VisitableNode2 frame, IDocumentModel2 documentModel, PageElementHandler context)
    {
        SetFrame(frame);
        this.documentModel = documentModel;
        properties = new Dictionary<string, object>();
        SetContext(context);
    }

    public VisitableNode2 GetFrame()
    {
        return frame;
    }

    private void SetFrame(VisitableNode2 value)
    {
        frame = value;
    }

    public PageElementHandler GetContext()
    {
        return context;
    }

    private void SetContext(PageElementHandler value)
    {
        context = value;
    }

    internal static HostObject Create(VisitableNode2 frame, IDocumentModel2 documentModel, PageElementHandler context)
    {
        return new HostObject(frame, documentModel, context);
    }

    public bool ContainsProperty(string name)
    {
        return properties.ContainsKey(name);
    }

    /// <summary>
    /// A missing name yields default(T). A stored value of an incompatible type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public T GetProperty<T>(string name)
    {
        object value;
        if (properties.TryGetValue(name, out value))
        {
            return (T)value;
        }
        return default(T);
    }

    /// <summary>
    /// Both branches leave the name mapped to the new value, whether or not it was already present.
    /// </summary>
    public void SetProperty<T>(string name, T value)
    {
        if (properties.ContainsKey(name))
        {
            properties[name] = value;
        }
        else
        {
            properties.Add(name, value);
        }
    }

    /// <summary>
    /// Returns the live dictionary itself, so a caller sees later changes to it.
    /// </summary>
    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        return properties;
    }

    /// <summary>
    /// Returns this, so several AddChild calls can be chained.
    /// </summary>
    public HostObject AddChild(TextBuffer child)
    {
        children.Add(child);
        return this;
    }

    public ICollection<TextBuffer> GetChildren()
    {
        return children;
    }

    public void Attach()
    {
        documentModel.Attach(this);
    }

    public void Release()
    {
        // Repeated calls return here, so the document model is notified only once.
        if (released)
        {
            return;
        }
        // The flag is set only after Process returns, so if Process throws, a later Release tries
        // again.
        documentModel.Process(this, IDelimiterRule.Released);
        released = true;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580267650), GetFrame().GetNodeName());
    }
}
