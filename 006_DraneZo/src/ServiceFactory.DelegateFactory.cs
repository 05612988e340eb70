using System;

/// <summary>
/// Creates service instances.
/// </summary>
internal abstract partial class ServiceFactory
{
    private sealed class DelegateServiceFactory : ServiceFactory
    {
        private readonly Func<System.IServiceProvider, object> factory;

        public DelegateServiceFactory(Func<System.IServiceProvider, object> factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Creates the service through the stored delegate.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns></returns>
        public override object Create(System.IServiceProvider serviceProvider)
        {
            // The delegate receives the provider as given, which may be null.
            var _this = this;
            // Invokes the delegate.
            object result = _this.factory(serviceProvider);

            // A null result is not allowed.
            if (result == null)
                throw new InvalidOperationException(clm.aull(-531255426));

            // Never null: a null from the delegate throws InvalidOperationException instead.
            return result;
        }
    }
}
