/*
 * Abstracts how a service object is produced for an IServiceProvider: either as a fixed value or
 * through a delegate.
 */
using System;

internal abstract class ServiceFactory
{
    public abstract object GetService(IServiceProvider provider);

    public static ServiceFactory FromValue(object value) => new ValueServiceFactory(value);

    public static ServiceFactory FromDelegate(Func<IServiceProvider, object> factory) => new FuncServiceFactory(factory);

    private sealed class FuncServiceFactory : ServiceFactory
    {
        private readonly Func<IServiceProvider, object> factory;

        public FuncServiceFactory(Func<IServiceProvider, object> factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Calls the delegate again on every request and turns a null result into an
        /// InvalidOperationException.
        /// </summary>
        public override object GetService(IServiceProvider provider)
        {
            object service = factory(provider);
            if (service == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580451053));
            }

            return service;
        }
    }

    private sealed class ValueServiceFactory : ServiceFactory
    {
        private readonly object value;

        public ValueServiceFactory(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Ignores the provider and returns the same stored object on every call, even when that
        /// object is null.
        /// </summary>
        public override object GetService(IServiceProvider provider) => value;
    }
}
