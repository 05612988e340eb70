/*
 * Base for mail content wrappers that pair a typed document node with an optional parent. Requests
 * for items, output format and message are forwarded to the parent, so a chain of wrappers answers
 * them at an ancestor that overrides these methods.
 */
using System.Collections.Generic;
using Aspose.Email;
using GalnoRas.Editor.Options;

/// <summary>
/// T needs a parameterless constructor because two of the constructors create the node themselves.
/// </summary>
internal abstract class ContentBase<T> : MailSourceBase where T : DocumentNode, new()
{
    protected T node;
    protected MailSourceBase parent;
    protected List<MailSourceBase> children;

    protected ContentBase()
    {
        node = new T();
    }

    protected ContentBase(MailSourceBase parent)
    {
        this.parent = parent;
        // The fresh node is passed through the parent's AttachNode, and the returned node is kept;
        // the cast throws InvalidCastException when the result is not a T.
        node = (T)parent.AttachNode(new T());
    }

    protected ContentBase(T node)
    {
        this.node = node;
        children = new List<MailSourceBase>();
    }

    protected ContentBase(T node, MailSourceBase parent) : this(node)
    {
        this.parent = parent;
        children = new List<MailSourceBase>();
    }

    internal virtual StringSet CreateDefaultPart()
    {
        return null;
    }

    public virtual NamedItemCollection GetItems()
    {
        return parent.GetItems();
    }

    public virtual MailMessageOutput GetOutputFormat()
    {
        return parent.GetOutputFormat();
    }

    public virtual MailMessage GetMessage()
    {
        return parent.GetMessage();
    }

    public virtual void SetMessage(MailMessage message)
    {
        parent.SetMessage(message);
    }

    protected bool HasOutputFormat(MailMessageOutput output)
    {
        if (GetOutputFormat().GetType() != output.GetType())
        {
            return false;
        }
        // A zero query matches only a zero format; any other value needs one shared bit. For
        // example, a current format of 0b0110 with a query of 0b0100 gives true, and with a query
        // of 0b0001 gives false.
        if (output == 0)
        {
            return GetOutputFormat() == output;
        }
        return (GetOutputFormat() & output) != 0;
    }
}
