/// <summary>
/// Holds one Level value, which starts at Medium and has a plain getter and setter.
/// </summary>
internal sealed class LevelHolder2 {
    private Level level;

    public LevelHolder2() {
        this.SetLevel(Level.Medium);
    }

    public Level GetLevel() {
        return this.level;
    }

    public void SetLevel(Level value) {
        this.level = value;
    }
}
