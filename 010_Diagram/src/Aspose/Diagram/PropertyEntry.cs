/*
 * Mutable pair of two strings. The constructor stores its first argument as the left value and its
 * second as the right value.
 */
namespace Aspose.Diagram
{
    internal sealed class PropertyEntry
    {
        #region fields
        private string left;
        private string right;
        #endregion

        #region constructors
        /// <summary>
        /// Neither value is checked, so null is stored as given.
        /// </summary>
        public PropertyEntry(string current, string substitute)
        {
            left = current;
            right = substitute;
        }
        #endregion

        #region properties

        public string GetLeft()
        {
            return left;
        }

        public void SetLeft(string value)
        {
            left = value;
        }

        public string GetRight()
        {
            return right;
        }

        public void SetRight(string value)
        {
            right = value;
        }
        #endregion
    }
}
