/*
 * Abstract base for executable messages that carry a label, an enabled flag and a random
 * identifier, and run against an ExecutionContext through Process. It also provides SendError, the
 * shared way for subclasses to report a failure to the context.
 */
using System;

#nullable disable

[Serializable]
internal abstract class ProtocolMessage : ICloneable
{
    /// <summary>
    /// One generator shared by all instances and created in the static constructor. Identifiers
    /// come from Random.Next, so they are non-negative but not guaranteed to be distinct.
    /// </summary>
    private static Random random;

    protected internal int instanceId;

    protected internal bool isEnabled;

    protected internal string label;

    static ProtocolMessage()
    {
        random = new Random();
    }

    /// <summary>
    /// The first argument becomes the label and the second becomes the initial enabled state.
    /// </summary>
    public ProtocolMessage(string path, bool mustBeInDocument)
    {
        label = path;
        isEnabled = mustBeInDocument;
        instanceId = random.Next();
    }

    public virtual void SetLabel(string value)
    {
        label = value;
    }

    public int GetId()
    {
        return instanceId;
    }

    public virtual bool Run(ExecutionContext context)
    {
        return Process(context);
    }

    public static void SendError(ExecutionContext context, DescriptorBase3 error)
    {
        // In batch mode, the error is recorded by pushing an ExecutableRule onto the value stack,
        // and control returns normally. Otherwise the context is restored to its mark, the
        // descriptor found for the error's description is pushed, and an AbortException unwinds
        // the caller. Callers must handle both outcomes.
        if (context.IsInBatch())
        {
            ((ObjectArrayList)context.GetValueStackView()).Append(new ExecutableRule());
        }
        else
        {
            context.RestoreMark();
            ((ObjectArrayList)context.GetValueStackView()).Append((DescriptorBase3)(object)context.GetBindingTable().FindSource().Lookup(error.GetDescription()));
            throw new AbortException();
        }
    }

    public virtual bool IsEnabled()
    {
        return isEnabled;
    }

    public virtual void Enable()
    {
        isEnabled = true;
    }

    public virtual void Disable()
    {
        isEnabled = false;
    }

    public virtual bool IsDisabled()
    {
        return !isEnabled;
    }

    public abstract override int GetHashCode();

    public abstract override bool Equals(object obj);

    public override string ToString()
    {
        return StringDecoder2.GetString(1581229954);
    }

    public virtual string DescribeText()
    {
        return ToString();
    }

    public abstract object Clone();

    public abstract ProtocolMessage CloneMessage();

    public abstract string GetDescription();

    public abstract bool Process(ExecutionContext context);

    public abstract string GetSummary();

    /// <summary>
    /// These defaults describe a plain message: no payload, no child node, not special and not
    /// compound.
    /// </summary>
    public virtual ConfigTable GetPayload()
    {
        return null;
    }

    public virtual bool IsSpecial()
    {
        return false;
    }

    public virtual ArrayNode GetChildNode()
    {
        return null;
    }

    public virtual bool IsCompound()
    {
        return false;
    }
}
