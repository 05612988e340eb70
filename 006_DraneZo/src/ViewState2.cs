/// <summary>
/// Mutable holder of view state: three AdpcmState objects and fifteen int fields, each behind a
/// plain getter and setter. The setters do no validation and keep no relation between fields such
/// as offset, limit, cursor or total, so any such rule must be kept by callers. The constructor
/// creates a fresh AdpcmState for each of the three object fields, so their getters return non-null
/// objects until a caller sets null. The int fields start at zero under C# defaults. The object
/// setters replace references, so code holding an earlier AdpcmState keeps that old instance rather
/// than seeing the new one.
/// </summary>
internal sealed class ViewState2 {
    private AdpcmState firstCounter;

    internal AdpcmState GetFirstCounter() {
        return this.firstCounter;
    }

    internal void SetFirstCounter(AdpcmState value) {
        this.firstCounter = value;
    }

    private AdpcmState secondCounter;

    internal AdpcmState GetSecondCounter() {
        return this.secondCounter;
    }

    internal void SetSecondCounter(AdpcmState value) {
        this.secondCounter = value;
    }

    private AdpcmState thirdCounter;

    internal AdpcmState GetThirdCounter() {
        return this.thirdCounter;
    }

    internal void SetThirdCounter(AdpcmState value) {
        this.thirdCounter = value;
    }

    private int rank;

    internal int GetRank() {
        return this.rank;
    }

    internal void SetRank(int value) {
        this.rank = value;
    }

    private int depth;

    internal int GetDepth() {
        return this.depth;
    }

    internal void SetDepth(int value) {
        this.depth = value;
    }

    private int offset;

    internal int GetOffset() {
        return this.offset;
    }

    internal void SetOffset(int value) {
        this.offset = value;
    }

    private int limit;

    internal int GetLimit() {
        return this.limit;
    }

    internal void SetLimit(int value) {
        this.limit = value;
    }

    private int cursor;

    internal int GetCursor() {
        return this.cursor;
    }

    internal void SetCursor(int value) {
        this.cursor = value;
    }

    private int anchor;

    internal int GetAnchor() {
        return this.anchor;
    }

    internal void SetAnchor(int value) {
        this.anchor = value;
    }

    private int span;

    internal int GetSpan() {
        return this.span;
    }

    internal void SetSpan(int value) {
        this.span = value;
    }

    private int total;

    internal int GetTotal() {
        return this.total;
    }

    internal void SetTotal(int value) {
        this.total = value;
    }

    private int marker;

    internal int GetMarker() {
        return this.marker;
    }

    internal void SetMarker(int value) {
        this.marker = value;
    }

    private int ordinal;

    internal int GetOrdinal() {
        return this.ordinal;
    }

    internal void SetOrdinal(int value) {
        this.ordinal = value;
    }

    private int slot;

    internal int GetSlot() {
        return this.slot;
    }

    internal void SetSlot(int value) {
        this.slot = value;
    }

    private int sequence;

    internal int GetSequence() {
        return this.sequence;
    }

    internal void SetSequence(int value) {
        this.sequence = value;
    }

    private int bucket;

    internal int GetBucket() {
        return this.bucket;
    }

    internal void SetBucket(int value) {
        this.bucket = value;
    }

    private int ticket;

    internal int GetTicket() {
        return this.ticket;
    }

    internal void SetTicket(int value) {
        this.ticket = value;
    }

    private int stride;

    internal int GetStride() {
        return this.stride;
    }

    internal void SetStride(int value) {
        this.stride = value;
    }

    public ViewState2() {
        this.SetFirstCounter(new AdpcmState());
        this.SetSecondCounter(new AdpcmState());
        this.SetThirdCounter(new AdpcmState());
    }
}
