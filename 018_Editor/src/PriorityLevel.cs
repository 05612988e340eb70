internal sealed partial class PriorityLevel
{   
    /// <summary>
    /// The level this instance stands for, set through dhy during construction.
    /// </summary>
    private      LevelValue value;
    private      PriorityLevel(LevelValue aLevel) {
        this.dhy(aLevel);
    }
     
    /// <summary>
    /// Shared instances, one per LevelValue; the private constructor keeps other types from making
    /// more.
    /// </summary>
    public static PriorityLevel Low = new PriorityLevel(LevelValue.Low);
     
    public static PriorityLevel Normal = new PriorityLevel(LevelValue.Normal);
     
    public static PriorityLevel High = new PriorityLevel(LevelValue.High);
     
    public static PriorityLevel Critical = new PriorityLevel(LevelValue.Critical);
}
