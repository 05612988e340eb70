/*
 * Abstract get and set pair for one reference-type value.
 */
using System.Runtime.CompilerServices;

       internal abstract class ValueHolder<T> where T : class
    {
        public abstract T GetValue();
        public abstract void SetValue(T value);
    }
