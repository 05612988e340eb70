/*
 * Holds character and operation counts from comparing text items. The public getters are
 * read-only, and values can only be set through the internal setter methods, so code outside the
 * assembly can read them but not change them. Every count starts at zero until its setter is
 * called.
 */
namespace DraneZo.Comparison
{
    public class TextItemComparisonStatistics
    {
        private int _totalCharacters;
        private int _deletedCharactersCount;
        private int _insertedCharactersCount;
        private int _deleteOperationsCount;
        private int _insertOperationsCount;

        public int TotalCharacters
        {
            get => _totalCharacters;
        }

        /// <summary>
        /// Nothing here checks that values are non-negative or consistent with one another.
        /// </summary>
        internal void SetTotalCharacters(int value) => this._totalCharacters = value;

        public int DeletedCharactersCount
        {
            get => _deletedCharactersCount;
        }

        internal void SetDeletedCharacters(int value) => this._deletedCharactersCount = value;

        public int InsertedCharactersCount
        {
            get => _insertedCharactersCount;
        }

        internal void SetInsertedCharacters(int value) => this._insertedCharactersCount = value;

        public int DeleteOperationsCount
        {
            get => _deleteOperationsCount;
        }

        internal void SetDeleteOperations(int value) => this._deleteOperationsCount = value;

        public int InsertOperationsCount
        {
            get => _insertOperationsCount;
        }

        internal void SetInsertOperations(int value) => this._insertOperationsCount = value;

    }
}
