/// <summary>
/// Generic over T: supplies a score sequence and scores one input as a double.
/// </summary>
interface IScoreSource<T> {
    ScoreSequence<T> GetSequence();

    double Score(ScoreInput<T> input);
}
