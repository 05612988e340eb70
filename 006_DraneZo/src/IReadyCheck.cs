/// <summary>
/// Single query reporting whether the implementer is ready.
/// </summary>
internal interface IReadyCheck {
    bool IsReady();
}
