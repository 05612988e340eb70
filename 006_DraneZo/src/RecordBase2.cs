/*
 * Abstract serializable base for an error record. It stores a title, a hidden flag and a priority.
 * `Process` reports an error to the execution context and returns true. Every stream-style method
 * here throws `IOException` unless a subclass overrides it, while `CanSeek` returns false and
 * `SetLimit` ignores its value.
 */
using System;
using System.IO;

[Serializable]
internal abstract class RecordBase2 : ConformanceLevelBase
{
    protected internal string title;

    protected internal int priority = 0;

    protected internal bool isHidden;

    /// <summary>
    /// The base receives a fixed exception name with true; the message becomes the title and
    /// `hidden` sets the hidden flag.
    /// </summary>
    protected internal RecordBase2(string message, bool hidden)
		: base("DraneZo.Forms.Xfa.Xdp.XFAException", true)
    {
        isHidden = hidden;
        title = message;
    }

    public abstract void Initialize();

    public abstract bool IsReady();

    /// <summary>
    /// Sends a freshly created `DescribedItem3` as the error, whatever the context holds, and
    /// always reports the record as processed.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage.SendError(context, new DescribedItem3());
        return true;
    }

    public override string GetDescription()
    {
        return "DraneZo.Forms.Xfa.Xdp.XFAException:";
    }

    public virtual void SetPriority(int value)
    {
        priority = value;
    }

    /// <summary>
    /// These defaults make a record unusable as a stream until a subclass overrides the members it
    /// needs; each call throws `IOException`.
    /// </summary>
    public virtual int GetLength()
    {
        throw new IOException();
    }

    public virtual string ReadName()
    {
        throw new IOException();
    }

    public virtual void SetOptions(int structType, bool recoverable)
    {
        throw new IOException();
    }

    public virtual void WriteOffset(long position)
    {
        throw new IOException();
    }

    public virtual long ReadOffset()
    {
        throw new IOException();
    }

    public virtual int ReadLength()
    {
        throw new IOException();
    }

    public virtual void Flush()
    {
        throw new IOException();
    }

    public virtual void Close2()
    {
        throw new IOException();
    }

    public virtual bool CanSeek()
    {
        return false;
    }

    public virtual void SetLimit(int value)
    {
    }

    public override string GetSummary()
    {
        string result = label;
        return result;
    }

    /// <summary>
    /// Builds the fixed exception name, then a stack-trace note only when
    /// `__n69a4baad9ba032845032b660()` returns true, then label and title each followed by a
    /// semicolon. With label "A", title "B" and the check false, the text ends in "A;B;".
    /// </summary>
    public override string ToString()
    {
        string obj = "DraneZo.Forms.Xfa.Xdp.XFAException" + (__n69a4baad9ba032845032b660() ? ":.Please check stacktrace for details." : string.Empty) + label + ";" + title + ";";
        string result = obj;
        return result;
    }
}
