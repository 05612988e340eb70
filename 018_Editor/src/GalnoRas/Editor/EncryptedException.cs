using GalnoRas.Editor.Exceptions;
using GalnoRas.Editor.Resources.Localization;
using System;

namespace GalnoRas.Editor
{
    /// <summary>
    /// EncryptedException  Handling documents in Editor if encrypted document is provided without password.
    /// </summary>
    public sealed class EncryptedException : Exception
    {
        internal EncryptedException() { }

        internal EncryptedException(string message) : base(message) { }

		internal EncryptedException(string message, Exception inner) : base(message, inner) { }
    }
}
