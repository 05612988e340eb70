namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Development interpreter used to transform raw property value to the value to store.
    /// Implemented by related layers.
    /// </summary>
    public abstract class ValueInterpreter
    {
        /// <summary>
        /// Value type accepted by the interpreter.
        /// </summary>
        public abstract MetadataPropertyType InterpretedValueType { get; }
        /// <summary>
        /// Converts source value (typically read from the type-native metadata section) to the 
        /// value to store.
        /// </summary>
        /// <param name="originalValue">Source value.</param>
        /// <returns>Transformed value </returns>
        public PropertyValue ToInterpretedValue(PropertyValue originalValue)
        {
            // Null references and null-valued inputs both return null, so InterpretValue is never
            // reached with either through this path.
            if (originalValue == null || originalValue.IsNullValue()) return null;
            return InterpretValue(originalValue);
        }

        /// <summary>
        /// Called only with a non-null, non-null-valued argument when reached through
        /// ToInterpretedValue.
        /// </summary>
        internal abstract PropertyValue InterpretValue(PropertyValue originalValue);

        /// <summary>
        /// Called only with a non-null, non-null-valued argument when reached through
        /// ToSourceValue.
        /// </summary>
        internal abstract PropertyValue UninterpretValue(PropertyValue interpretedValue);

        PropertyDescriptor owner;

        /// <summary>
        /// Virtual, so a derived interpreter can answer with a descriptor other than the stored
        /// owner.
        /// </summary>
        internal virtual PropertyDescriptor GetPropertyDescriptor() { return owner; }

        internal virtual void SetPropertyDescriptor(PropertyDescriptor value) { owner = value; }

        /// <summary>
        /// Converts value to store to raw value to put in assigned source metadata property.
        /// </summary>
        /// <param name="interpretedValue">Value to store.</param>
        /// <returns>Value to store in the raw metadata property.</returns>
        public PropertyValue ToSourceValue(PropertyValue interpretedValue)
        {
            // This mirrors ToInterpretedValue: null in gives null out without calling
            // UninterpretValue.
            if (interpretedValue == null || interpretedValue.IsNullValue()) return null;
            return UninterpretValue(interpretedValue);
        }
    }
}
