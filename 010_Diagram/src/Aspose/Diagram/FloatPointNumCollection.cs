using System.Collections.Generic;

namespace Aspose.Diagram
{
    /// <summary>
    /// Represents a collection of double value. 
    /// </summary>
    public class FloatPointNumCollection : Collection<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FloatPointNumCollection"/> class.
        /// </summary>
        public FloatPointNumCollection()
        {
        }

        /// <summary>
        /// Adds the specified number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The index of the added number.</returns>
        public int Add(double number)
        {
            // Returns the new item's index, computed as Count - 1 right after the append; adding
            // 1.5 to a collection of two numbers returns 2.
            InnerList.Add(number);
            int num = InnerList.Count - 1;
            return num;
        }

        /// <summary>
        /// Removes the specified number.
        /// </summary>
        /// <param name="number">The number.</param>
        public void Remove(double number)
        {
            // Removes only the first element equal to the value; if the value is absent, the
            // collection is left unchanged.
            InnerList.Remove(number);
        }
    }
}
