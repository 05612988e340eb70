/*
 * Creates a scope by calling the delegate that TypeRegistry holds under the key short, passing
 * both arguments.
 */
using System;
internal static class DisposableFactory
    {
        public static IDisposable CreateScope(object obj, Tuple<object, CreationContext> switcher) 
        {
            return TypeRegistry<Func<object, Tuple<object, CreationContext>, IDisposable>>.Get<short>().Invoke(obj, switcher);
        }
    }
