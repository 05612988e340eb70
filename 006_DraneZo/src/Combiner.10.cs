/// <summary>
/// Delegate that folds an array of oho values into a single oho result.
/// </summary>
internal delegate oho Combiner(oho[] items);
