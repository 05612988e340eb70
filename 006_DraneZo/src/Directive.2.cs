/// <summary>
/// Abstract serializable base for directives that carry a string value, a required flag and a
/// level, with Apply and IsSatisfied left to subclasses. Process reports an ErrorInfo on the
/// evaluation stack and returns true. The stream-style read, write, position, flush and reset
/// members throw IOException unless a subclass overrides them. ToString wraps the label and value
/// in looked-up text and adds an extra marker only when the directive is disabled.
/// </summary>
[System.Serializable]
internal abstract class Directive : AttributeBase
{
	protected internal string Value;
	protected internal bool IsRequired;
	protected internal int Level;

	public abstract void Apply();

	public abstract bool IsSatisfied();

	/// <summary>
	/// Passes a looked-up name and true to the base; Level stays 0 until SetLevel is called.
	/// </summary>
	protected internal Directive(string value, bool isRequired) : base(StringTable5.Lookup(-844749243), true)
	{
		IsRequired = isRequired;
		Value = value;
	}

	public override bool Process(EvalStack stack)
	{
		DocumentItem.ReportError(stack, new ErrorInfo());
		return true;
	}

	public override string Kind
	{
		get { return StringTable5.Lookup(-845023713); }
	}

	public virtual void SetLevel(int level)
	{
		Level = level;
	}

	public virtual int GetVersion()
	{
		throw new System.IO.IOException();
	}

	public virtual string ReadString()
	{
		throw new System.IO.IOException();
	}

	public virtual void SetPosition(int position, bool relative)
	{
		throw new System.IO.IOException();
	}

	public virtual void WriteLong(long value)
	{
		throw new System.IO.IOException();
	}

	public virtual long ReadLong()
	{
		throw new System.IO.IOException();
	}

	public virtual int ReadInt()
	{
		throw new System.IO.IOException();
	}

	public virtual void Flush2()
	{
		throw new System.IO.IOException();
	}

	public virtual void Reset()
	{
		throw new System.IO.IOException();
	}

	public virtual bool IsEmpty()
	{
		return false;
	}

	public virtual void SetMark(int mark)
	{
	}

	public override string GetDisplayName()
	{
		return Label;
	}

	public override string ToString()
	{
		string[] parts = new string[6];
		parts[0] = StringTable5.Lookup(-844955915);
		parts[1] = IsDisabled() ? StringTable5.Lookup(-844755688) : string.Empty;
		parts[2] = Label;
		parts[3] = StringTable5.Lookup(-845040785);
		parts[4] = Value;
		parts[5] = StringTable5.Lookup(-845027279);
		return string.Concat(parts);
	}
}
