/// <summary>
/// Eighteen stages, Stage0 through Stage17, which take the default values 0 to 17.
/// </summary>
internal enum ProcessingStage
{
    Stage0,
    Stage1,
    Stage2,
    Stage3,
    Stage4,
    Stage5,
    Stage6,
    Stage7,
    Stage8,
    Stage9,
    Stage10,
    Stage11,
    Stage12,
    Stage13,
    Stage14,
    Stage15,
    Stage16,
    Stage17
}
