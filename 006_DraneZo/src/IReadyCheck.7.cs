/// <summary>
/// Single method that returns a bool from IsReady.
/// </summary>
internal interface IReadyCheck{bool IsReady();}
