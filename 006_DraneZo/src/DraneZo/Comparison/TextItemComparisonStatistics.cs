namespace DraneZo.Comparison
{
    /// <summary>
    /// Statistics of comparing two textual text items (<see cref="TextFragment"/>, <see cref="Paragraph"/>,
    /// <see cref="Page"/> etc.)
    /// </summary>
    public class TextItemComparisonStatistics
    {
        /// <summary>
        /// The fields change only through the internal setters, so code outside the assembly sees
        /// read-only values. All of them start at zero.
        /// </summary>
        private int totalCharacters;
        private int deletedCharactersCount;
        private int insertedCharactersCount;
        /// <summary>
        /// Operation counts and character counts are kept apart, because one operation may cover
        /// several characters.
        /// </summary>
        private int deleteOperationsCount;
        private int insertOperationsCount;

        /// <summary>
        /// Total number of characters in the first text item (in other words, source text item).
        /// Deleted characters are also counted.
        /// </summary>
        public int TotalCharacters { get { return this.totalCharacters; } }

        /// <summary>
        /// No range check is made: the value is stored as given, including zero or negative
        /// numbers.
        /// </summary>
        internal void SetTotalCharacters(int value)
        {
            this.totalCharacters = value;
        }

        /// <summary>
        /// Number of deleted characters, i.e. number of characters that is present only in the first text item,
        /// but absent in the second one.
        /// </summary>
        public int DeletedCharactersCount { get { return this.deletedCharactersCount; } }

        internal void SetDeletedCharactersCount(int value)
        {
            this.deletedCharactersCount = value;
        }

        /// <summary>
        /// Number of inserted characters, i.e. number of characters that is absent in the first text item,
        /// but present in the second one.
        /// </summary>
        public int InsertedCharactersCount { get { return this.insertedCharactersCount; } }

        internal void SetInsertedCharactersCount(int value)
        {
            this.insertedCharactersCount = value;
        }

        /// <summary>
        /// Number of DELETE operations that is required to transform the first text item into the second one.
        /// </summary>
        public int DeleteOperationsCount { get { return this.deleteOperationsCount; } }

        internal void SetDeleteOperationsCount(int value)
        {
            this.deleteOperationsCount = value;
        }

        /// <summary>
        /// Number of INSERT operations that is required to transform the first text item into the second one.
        /// </summary>
        public int InsertOperationsCount { get { return this.insertOperationsCount; } }

        internal void SetInsertOperationsCount(int value)
        {
            this.insertOperationsCount = value;
        }
    }
}
