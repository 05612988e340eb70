/*
 * Builds a binder whose Initialize publishes a fixed member table: one entry holding the target
 * descriptor and three hidden one-argument method bindings that call ResolveBinder, InvokeRead and
 * InvokeWrite. Each callback first turns its self handle into a BoundContext through
 * ToBoundContext, then hands the first argument to that context. A metadata map with one fixed
 * entry is published after the members.
 */
using System;

internal sealed class MemberBinder : BinderBase
{
	private readonly TargetDescriptor bindingTarget;

	internal MemberBinder(HostContext context, TargetDescriptor target, SourceDescriptor source) : base(context)
	{
		bindingTarget = target;
		bindingSource = source;
	}

	protected override void Initialize()
	{
		// Capacity 4 matches the four entries added below.
		var members = new BindingDictionary(4, false);
		members[(Key)Lookup.gwhe(1039171293)] = new Binding(bindingTarget, BindingFlags.Fixed);
		members[(Key)Lookup.gwhe(1039991929)] = new Binding(new MethodBinding(hnkj(), Lookup.gwhe(1039991929), new Func<Handle, Handle[], Handle>(ResolveBinder), 1, BindingFlags.Fixed), BindingFlags.Fixed | BindingFlags.Hidden);
		members[(Key)Lookup.gwhe(1040159900)] = new Binding(new MethodBinding(hnkj(), Lookup.gwhe(1040159900), new Func<Handle, Handle[], Handle>(InvokeRead), 1, BindingFlags.Fixed), BindingFlags.Fixed | BindingFlags.Hidden);
		members[(Key)Lookup.gwhe(1039160731)] = new Binding(new MethodBinding(hnkj(), Lookup.gwhe(1039160731), new Func<Handle, Handle[], Handle>(InvokeWrite), 1, BindingFlags.Fixed), BindingFlags.Fixed | BindingFlags.Hidden);
		hnks(members);

		var metadata = new MetadataMap(1);
		metadata[MetadataKey.akcj] = new Binding((Handle)Lookup.gwhe(1038905683), BindingFlags.Fixed);
		hnkt(metadata);
	}

	private BinderBase ResolveBinder(Handle self, Handle[] args)
	{
		BoundContext context = ToBoundContext(self);
		// efwq gets an explicit null default here, while the read and write callbacks use the
		// two-argument form.
		Handle argument = ArgumentHelper.efwq(args, 0, (Handle)null);
		return context.aqan(argument, null);
	}

	private Handle InvokeRead(Handle self, Handle[] args)
	{
		BoundContext context = ToBoundContext(self);
		Handle argument = ArgumentHelper.efwq(args, 0);
		// InvokeRead and InvokeWrite differ only in the AccessKind passed to aqao.
		var call = new CallArguments(AccessKind.Read, argument, (ArgumentSource)null);
		return context.aqao(call, null);
	}

	private Handle InvokeWrite(Handle self, Handle[] args)
	{
		BoundContext context = ToBoundContext(self);
		Handle argument = ArgumentHelper.efwq(args, 0);
		var call = new CallArguments(AccessKind.Write, argument, (ArgumentSource)null);
		return context.aqao(call, null);
	}

	private BoundContext ToBoundContext(Handle self)
	{
		BoundContext context = self as BoundContext;
		// When the cast fails, gidz is called with the looked-up message; if it returns, the
		// method still returns context, which is then null.
		if (context == null)
		{
			ConfigSource config = ErrorFactory.ccea();
			string message = Lookup.gwhe(1039074270);
			ErrorReporter.gidz(config, message);
		}
		return context;
	}
}
