/*
 * Holds a binding, a scope converter and a logger that are fixed at construction; the setters are
 * private, so callers can only read them.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class ContextHolder
{
	private MemberBinding context;

	private NodeConverter scope;

	private Logger logger;

	public ContextHolder(MemberBinding binding, Logger log, NodeConverter converter)
	{
		SetContext(binding);
		SetLogger(log);
		SetScope(converter);
	}

	internal MemberBinding GetContext()
	{
		return context;
	}

	private void SetContext(MemberBinding value)
	{
		context = value;
	}

	internal NodeConverter GetScope()
	{
		return scope;
	}

	private void SetScope(NodeConverter value)
	{
		scope = value;
	}

	internal Logger GetLogger()
	{
		return logger;
	}

	private void SetLogger(Logger value)
	{
		logger = value;
	}
}
