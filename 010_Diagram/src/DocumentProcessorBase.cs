/*
 * Base operation that runs subclass hooks around a shared context and a source kept as a reader, a
 * writer, or both. Execute calls OnLoad, turns any exception into a diagram error whose message
 * holds two context values and the original text, then calls OnFinish. Validate brackets
 * WriteHeader and WriteFooter between two writer calls unless a context flag is set.
 */
using System;

internal abstract class DocumentProcessorBase : Operation
{
	private RecordReader reader;

	private PropertyWriter writer;

	private ParentContext context;

	private HandlerRegistry properties = new HandlerRegistry();

	public DocumentProcessorBase(ParentContext context, DisposableBase2 source)
		: base()
	{
		this.context = context;
		// OnInitialize runs before AssignTarget, so overrides still see GetSheet and GetList
		// return null.
		OnInitialize();
		this.AssignTarget(source);
	}
	public RecordReader GetSheet()
	{
		return reader;
	}
	public PropertyWriter GetList()
	{
		return writer;
	}
	public override void Execute()
	{
		try
		{
			OnLoad();
		}
		catch (Exception e)
		{
			var s = StringTable.GetString2(-231421885);
			var array = new string[]
			{
				GetContext().wom(),
				GetContext().wok()
			};
			string msg = LocalizedStrings.LookupFormat(s, array) + StringTable.GetString2(-231421870) + e.Message;
			DiagramErrors.ThrowDiagramError(msg);
		}
		// OnFinish sits outside the try, so its own exceptions are not wrapped.
		OnFinish();
	}
	public override void Validate()
	{
		if (!this.GetContext().__na9ad7503c5e09269c9b033da())
		{
			this.GetList().snv(this.GetContext().wom());
			this.WriteHeader();
			this.WriteFooter();
			this.GetList().snw();
		}
	}
	protected HandlerRegistry GetProperties()
	{
		return properties;
	}
	protected void SetProperties(HandlerRegistry properties)
	{
		this.properties = properties;
	}
	public ParentContext GetContext()
	{
		return context;
	}
	[ConditionalWrite(true)]
	protected virtual void OnInitialize()
	{
	}
	[ConditionalWrite(true)]
	protected virtual void OnLoad()
	{
	}
	[ConditionalWrite(true)]
	protected virtual void OnFinish()
	{
	}
	[ConditionalWrite(true)]
	protected virtual void WriteHeader()
	{
	}
	[ConditionalWrite(true)]
	protected virtual void WriteFooter()
	{
	}
	/// <summary>
	/// A source of neither type leaves both fields null; one implementing both sets both.
	/// </summary>
	private void AssignTarget(DisposableBase2 source)
	{
		if (source is RecordReader)
		{
			this.reader = (RecordReader)source;
		}

		if (source is PropertyWriter)
		{
			this.writer = (PropertyWriter)source;
		}
	}
}
