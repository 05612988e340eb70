namespace GalnoRas.Merger
{
    sealed class RangeOptions : FileDescriptor {
        int index;
        int count;
        #region public constructors
        public RangeOptions(FileFormat2 options, string password, int index, int count) : base(options, password) {
            this.SetCount(count);
            this.SetIndex(index);
        }
        #endregion
        public int GetIndex() { return index; }
        public void SetIndex(int value) { index = value; }
        public int GetCount() { return count; }
        public void SetCount(int value) { count = value; }
    }
}
