/// <summary>
/// Eight ordered stages, Stage0 to Stage7, with values from zero to seven.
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

    Stage7
}
