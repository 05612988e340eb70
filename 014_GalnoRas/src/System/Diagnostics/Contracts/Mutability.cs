using System;

namespace System.Diagnostics.Contracts
{
#region Mutability

    /// <summary>
    /// Describes the type of mutability of a class.
    /// </summary>
    [Serializable]
    internal enum Mutability
    {
        /// <summary>
        /// Immutable is 0, so a default Mutability is Immutable; the enum is serializable.
        /// </summary>
        Immutable = 0,
        Mutable = 1,
        HasInitializationPhase = 2,
    }

#endregion
}
