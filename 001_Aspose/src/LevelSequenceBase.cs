internal abstract partial class LevelSequenceBase : SequenceNode {
    [global::System.Reflection.DefaultMember("Item")]
    private sealed partial class WalkSequence : IndexWalker {
        public WalkSequence(int c) {
            size = c;
        }
        public override int Midpoint() => size / 2 + 1;
        public override int NextAfter(int c) {
            if (c >= size - 1)
                return c;

            // Doubles the index, e.g. 3 becomes 6, until it reaches size - 1, which is then
            // returned unchanged.
            return c << 1;
        }
        public override bool MoveNext() {
            // Starting from Reset's -1, the walk visits odd indices. With size 5 it yields 1 and
            // 3, then 5 equals size and is clamped to the last index 4, and the next step to 6
            // ends the walk.
            position += 2;
            if (position < size)
                return true;
            if (position == size) {
                position = size - 1;
                return true;
            }

            return false;
        }
        public override void Reset() {
            position = -1;
        }
        public override int Current() => position;
    }
}
