/// <summary>
/// Exception type carrying a settable integer tag; ToString joins three fixed strings around the
/// computed result code and the tag.
/// </summary>
internal class TaggedItem : ResolutionException {
    private int tag;

    public TaggedItem(int a, ICounterState b) : base(b) {
        tag = a;
    }

    public int GetTag() {
        int c = tag;
        return c;
    }

    public void SetTag(int a) {
        tag = a;
    }

    public override string ToString() {
        string[] a = new string[5];
        a[0] = StringDecoder2.GetString(1580708301);
        // ComputeResultCode is called on each ToString, not cached.
        a[1] = ComputeResultCode().ToString();
        a[2] = StringDecoder2.GetString(1580708109);
        a[3] = tag.ToString();
        a[4] = StringDecoder2.GetString(1580704161);
        string f = string.Concat(a);
        return f;
    }
}
