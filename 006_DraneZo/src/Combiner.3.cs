/// <summary>
/// Delegate that merges an array of vad values into one vad.
/// </summary>
internal delegate vad Combiner(vad[] values);
