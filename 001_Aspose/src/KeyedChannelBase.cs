/// <summary>
/// ArcFour variant whose key setup adds a second key-mixing pass after the base schedule.
/// </summary>
internal sealed class KeyedChannelBase : ArcFourCipher {
    public KeyedChannelBase() {
    }
    public override string AlgorithmName {
        get {
            return StringTable.xjd(-301794096);
        }
    }
    protected override void ScheduleKey(byte[] key, byte[] iv) {
        base.ScheduleKey(key, iv);
        // Must follow base scheduling, since it continues from the state and IndexJ left by it.
        ArcFourCipher.MixKey(State, ref IndexJ, key);
    }
}
