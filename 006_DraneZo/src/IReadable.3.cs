/// <summary>
/// Single query reporting whether reading is possible.
/// </summary>
internal interface IReadable {
    bool CanRead();
}
