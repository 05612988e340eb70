using System;

/// <summary>
/// Value that is equal to any other value.
/// </summary>
internal sealed partial class WildcardValue : IBlendResult
{
    #region Public methods
    /// <summary>
    /// <see cref="Object.GetHashCode()"/>
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        // Every instance equals everything, so a constant hash keeps GetHashCode consistent with
        // Equals. All wildcards fall in one hash bucket.
        return 0;
    }

    /// <summary>
    /// <see cref="Object.Equals(object)"/>
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public override bool Equals(object other)
    {
        // True even for null or unrelated types. The reverse comparison depends on the other
        // type's own Equals.
        return true;
    }
    #endregion

    #region Nested types
    /// <summary>
    /// Creates the wildcard value unless the current state already is one.
    /// </summary>
    internal sealed class Creator : FactoryBase2
    {
        #region Public methods

        /// <summary>
        /// Returns the current state if it is a wildcard value, otherwise a new one.
        /// </summary>
        /// <param name="currentPartialState">
        /// </param>
        /// <param name="context">
        /// </param>
        /// <param name="element">
        /// </param>
        /// <returns></returns>
        public override IBlendResult Create(IBlendResult currentPartialState, ChainedScope context, ElementBase4 element)
        {
            // An existing wildcard state is returned as is rather than replaced.
            if (currentPartialState is WildcardValue)
                return currentPartialState;
            WildcardValue newState = new WildcardValue(GetSource());
            return newState;
        }
        #endregion
    }
    #endregion
}
