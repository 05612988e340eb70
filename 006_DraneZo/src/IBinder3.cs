/*
 * Binds a yia target either by string name or by int index.
 */
using System.Runtime.CompilerServices;

       internal interface IBinder3
    {
        void Bind(string name , yia target);
        void Bind(int index , yia target);
    }
