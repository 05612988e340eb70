/*
 * Reads and sets one enabled flag.
 */
using System.Runtime.CompilerServices;

       internal interface IToggle
    {
        bool IsEnabled();
        void SetEnabled(bool enabled);
    }
