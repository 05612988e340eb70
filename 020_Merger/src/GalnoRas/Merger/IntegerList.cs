using System.Collections.Generic;

namespace GalnoRas.Merger
{
    sealed class IntegerList : IIntegerListHolder {
        private List<int> pageIndexes;
        public IntegerList() {
            SetItems(new List<int>());
        }
        public IntegerList(List<int> pageIndexes) : this() {
            if (pageIndexes != null) {
                this.GetItems().AddRange(pageIndexes);
            }
        }
        public IntegerList(int[] pageIndexes) : this() {
            if (pageIndexes != null) {
                this.GetItems().AddRange(pageIndexes);
            }
        }
        public List<int> GetItems() { return pageIndexes; }
        public void SetItems(List<int> value) { pageIndexes = value; }
    }
}
