namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// Transform command.
    /// </summary>
    internal class TransformCommand
    {
        /// <summary>
        /// Transform command name.
        /// </summary>
        internal string Name = string.Empty;

        /// <summary>
        /// Transform command values.
        /// </summary>
        internal float[] Values = new float[0];

        /// <summary>
        /// Initializes a new instance of <see cref="TransformCommand"/> class.
        /// </summary>
        /// <param name="name">Command name.</param>
        /// <param name="values">Command values.</param>
        public TransformCommand(string name, float[] values)
        {
            // The array is stored by reference, not copied, so later changes to the caller's array
            // show through Values.
            Name = name;
            Values = values;
        }
    }



}
