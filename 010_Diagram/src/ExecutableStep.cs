/*
 * Base for steps that run against a parent context and an optional record node, with a shared
 * event registry. Execute calls the overridable Execute2. Any exception from it becomes a diagram
 * error whose message holds the source element's name and path, a separator string, and then the
 * original message.
 */
using System;

internal abstract class ExecutableStep : Operation
{
	private RecordNode m_context;
	private ParentContext m_source;
	private EventRegistry m_buffer = new EventRegistry();

	public ExecutableStep(ParentContext source, RecordNode context)
	{
		m_context = context;
		m_source = source;
		// Initialize is virtual and called from the constructor, so an override runs before the
		// derived constructor's own body.
		Initialize();
	}

	public ExecutableStep(ParentContext source)
	{
		m_source = source;
		// This constructor leaves the context null.
		Initialize();
	}

	protected ParentContext GetSource()
	{
		return m_source;
	}

	protected void SetSource(ParentContext source)
	{
		m_source = source;
	}

	protected EventRegistry GetBuffer()
	{
		return m_buffer;
	}

	protected void SetBuffer(EventRegistry buffer)
	{
		m_buffer = buffer;
	}

	protected RecordNode GetContext()
	{
		return m_context;
	}

	protected void SetContext(RecordNode context)
	{
		m_context = context;
	}

	public override void Execute()
	{
		try
		{
			Execute2();
		}
		catch (Exception ex)
		{
			string format = StringTable.GetString2(-231421885);
			string[] args = new string[2];
			args[0] = GetSource().GetElementName();
			args[1] = GetSource().GetPath();
			// Only ex.Message is carried into the new error, not the exception object itself.
			DiagramErrors.Throw(LocalizedStrings.Format(format, args) + StringTable.GetString2(-231421870) + ex.Message);
		}
	}

	[ConditionalWrite(true)]
	protected virtual void Initialize()
	{
	}

	[ConditionalWrite(true)]
	protected virtual void Execute2()
	{
	}
}
