/*
 * Gives every ComponentHost one shared array of nineteen component actions per thread, built on
 * each thread's first access by a factory.
 */
using System;
using System.Threading;

[Serializable]
internal class ComponentHost : ActionBase2
{
	protected internal HandlerMap handlers = new HandlerMap();

	public ComponentHost()
	{
	}

	/// <summary>
	/// The field is static, so all instances on one thread get the same array object, and changes
	/// to its slots show up in every instance.
	/// </summary>
	private static ThreadLocal<ActionBase2[]> components = new ThreadLocal<ActionBase2[]>(ComponentFactory.instance.CreateComponents);

	public override ActionBase2[] GetComponents()
	{
		return components.Value;
	}

	/// <summary>
	/// Always throws: the message is a looked-up prefix followed by the runtime type name, so it
	/// never returns.
	/// </summary>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		string message = StringTable5.Lookup(-845034711);
		Type type = GetType();
		string typeName = (type == null) ? null : type.ToString();
		throw new Exception(message + typeName);
	}

	[Serializable]
	private sealed class ComponentFactory
	{
		public static readonly ComponentFactory instance = new ComponentFactory();

		internal ActionBase2[] CreateComponents()
		{
			return new ActionBase2[]
			{
				new jby(),
				new DivideOperation(),
				new DivideFunction(),
				new fst(),
				new MultiplyFunction(),
				new asu(),
				new wsu(),
				new NegateOperation(),
				new CeilingSurrogate(),
				new NumberSurrogate(),
				new hqv(),
				new jbz(),
				new ebw(),
				new kvj(),
				new srp(),
				new SinDegreesFunction(),
				new PowerOperator(),
				new LogarithmicConverter(),
				new koa()
			};
		}
	}
}
