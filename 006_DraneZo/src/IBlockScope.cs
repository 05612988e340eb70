/// <summary>
/// Declares paired Enter and Exit calls that bracket a block.
/// </summary>
internal interface IBlockScope
{
    void Enter();

    void Exit();
}
