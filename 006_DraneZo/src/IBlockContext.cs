/// <summary>
/// Gives access to a block and its flow, and reports whether the block is open or closed.
/// </summary>
internal interface IBlockContext {
    qne GetBlock();
    kiv GetFlow();
    bool IsOpen();
    bool IsClosed();
}
