/*
 * Resolves one instance per implementation type within a scope. A lock-free lookup runs first,
 * then a second lookup under the scope's SyncRoot so concurrent callers do not both create an
 * instance. Disposables are registered for tracking when the registration asks for it.
 */
using System;

internal sealed class SingletonResolver : TypeMapperBase
{
   public static readonly TypeMapperBase Instance  = new SingletonResolver();

	public override object ResolveType( ResolveRequest request, ResolveScope scope ) {
		object value;
		Type type = request.GetRegistration().GetImplementationType();
		if (scope.TryGetInstance(type, out value))
			return value;
		
      lock (scope.SyncRoot)
		{
			if (scope.TryGetInstance(type, out value))
				return value;

			value = request.GetActivator().CreateInstance(scope.GetContainer());
			var disposable = value as IDisposable;
			if (disposable != null && request.GetRegistration().GetOptions().IsDisposalTracked())
				scope.Add(disposable);

			scope.Add(type, value);

			return value;
		}
	}
}
