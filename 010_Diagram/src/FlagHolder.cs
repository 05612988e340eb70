/// <summary>
/// Plain holder for three bytes and an EntryKind2 link. Each same-named method pair is a getter and
/// a setter. Nothing is checked or derived, so every value stays at its default until it is set.
/// </summary>
internal sealed class FlagHolder {
    private byte first;

    private byte second;

    private byte third;

    private EntryKind2 link;

    internal FlagHolder() {
    }

    internal byte FirstFlag() {
        return this.first;
    }

    internal void FirstFlag(byte value) {
        this.first = value;
    }

    internal byte SecondFlag() {
        return this.second;
    }

    internal void SecondFlag(byte value) {
        this.second = value;
    }

    internal byte ThirdFlag() {
        return this.third;
    }

    internal void ThirdFlag(byte value) {
        this.third = value;
    }

    internal EntryKind2 Link() {
        return this.link;
    }

    internal void Link(EntryKind2 value) {
        this.link = value;
    }
}
