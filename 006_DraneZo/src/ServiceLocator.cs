using System;

/// <summary>
/// Service provider.
/// </summary>
internal abstract partial class ServiceLocator
{
	private sealed class FactoryService : ServiceLocator
	{
		private readonly Func<IServiceProvider, object> factory;

		/// <summary>
		/// Creates the instance through the factory and fails if it returns null.
		/// </summary>
		public override object GetInstance(IServiceProvider provider)
		{
			ServiceLocator.FactoryService service = this;
			Func<IServiceProvider, object> func = service.factory;
			IServiceProvider p = provider;
			// The factory gets the caller's provider, and a null result becomes an
			// InvalidOperationException.
			object obj = func(p);
			if (obj == null)
			{
				throw new InvalidOperationException(StringResources.GetString(-1076162944));
			}
			return obj;
		}
	}
}
