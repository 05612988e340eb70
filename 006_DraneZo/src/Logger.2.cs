using System;

internal abstract class Logger {
    /// <summary>
    /// Each call resolves again; the provider may be ignored, depending on which Create built the
    /// instance.
    /// </summary>
    abstract public object Resolve(System.IServiceProvider provider);

    public static Logger Create(object value) {
        return new ValueResolver(value);
    }

    /// <summary>
    /// A fixed value is returned unchanged on every Resolve, even when it is null, while a factory
    /// is invoked with the provider each time.
    /// </summary>
    public static Logger Create(System.Func<System.IServiceProvider, object> factory) {
        return new FactoryResolver(factory);
    }

    private sealed class ValueResolver : Logger {
        private readonly object value;

        public ValueResolver(object value) {
            this.value = value;
        }

        public override object Resolve(System.IServiceProvider provider) {
            return this.value;
        }
    }

    private sealed class FactoryResolver : Logger {
        private readonly System.Func<System.IServiceProvider, object> factory;

        public FactoryResolver(System.Func<System.IServiceProvider, object> factory) {
            this.factory = factory;
        }

        /// <summary>
        /// A null from the factory raises InvalidOperationException instead of being returned.
        /// </summary>
        public override object Resolve(System.IServiceProvider provider) {
            object result = this.factory.Invoke(provider);
            if (result == null) {
                throw new System.InvalidOperationException(StringTable5.Lookup(-844998596));
            }

            return result;
        }
    }
}
