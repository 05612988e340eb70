/*
 * Extends zom for reference types T with active, enabled and ready flags that can each be read and
 * set.
 */
using System.Runtime.CompilerServices;

       internal interface IStateHolder2<T> : zom<T>  where T : class
    {
        bool IsActive();
        bool IsEnabled();
        bool IsReady();
        void SetEnabled(bool @value);
        void SetActive(bool @value);
        void SetReady(bool @value);
    }
