    /// <summary>
    /// Stores one integer level, read and replaced through the two overloads.
    /// </summary>
    internal sealed class LevelHolder
    {
        private int level;

        public int Level()
        {
            return level;
        }

        public void Level(int value)
        {
            level = value;
        }
    }
