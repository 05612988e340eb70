/// <summary>
/// Groups several unrelated helpers. CertificateChainBuilder follows issuer names to matching
/// subjects within a fixed certificate collection. FieldMember is a movable point, and
/// EntityMapping, SettingsBlock and BinaryPayload2 expose their contents as child nodes, named
/// tables or sheets. IndexMap fills its key-to-value mapping from two big-endian layouts, one of
/// consecutive keys and one of key ranges. Controller is seeded by Start from a sample and then, on
/// each Update, moves Output toward a target using the two most recent input/output pairs.
/// </summary>
internal sealed class CertificateChainBuilder {
    private readonly System.Security.Cryptography.X509Certificates.X509Certificate2Collection certificates;
    public CertificateChainBuilder(System.Security.Cryptography.X509Certificates.X509Certificate2Collection certificates) {
        this.certificates = certificates;
    }
    /// <summary>
    /// Walks from the given certificate through issuers found in the collection and records each
    /// step in chain. It returns true when it reaches a certificate whose issuer equals its
    /// subject. It returns false on a cycle or when an issuer is missing, and in that case chain
    /// still holds the certificates visited so far.
    /// </summary>
    internal bool BuildChain(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, out System.Collections.Generic.List<System.Security.Cryptography.X509Certificates.X509Certificate2> chain) {
        chain = new System.Collections.Generic.List<System.Security.Cryptography.X509Certificates.X509Certificate2>();
        // Subject lookup ignores case, but IsSelfSigned compares issuer and subject with
        // case-sensitive string equality.
        System.Collections.Generic.Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2> bySubject = new System.Collections.Generic.Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2>(System.StringComparer.OrdinalIgnoreCase);
        System.Security.Cryptography.X509Certificates.X509Certificate2Enumerator enumerator = certificates.GetEnumerator();
        while (enumerator.MoveNext()) {
            System.Security.Cryptography.X509Certificates.X509Certificate2 candidate = enumerator.Current;
            // If several certificates share a subject, the last one enumerated wins.
            bySubject[candidate.Subject] = candidate;
        }
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 current = certificate;
            string issuerName;
            System.Security.Cryptography.X509Certificates.X509Certificate2 issuer;
            // Equality here follows X509Certificate2's own Equals and GetHashCode, so the same
            // certificate met again ends the walk.
            System.Collections.Generic.HashSet<System.Security.Cryptography.X509Certificates.X509Certificate2> visited = new System.Collections.Generic.HashSet<System.Security.Cryptography.X509Certificates.X509Certificate2>();
            for (; current != null; current = issuer) {
                // A loop such as A issued by B and B issued by A stops here on the second visit to
                // A.
                if (!visited.Add(current)) {
                    return false;
                }
                chain.Add(current);
                issuerName = current.Issuer;
                // A self-signed starting certificate returns true with a chain of exactly one
                // entry.
                if (IsSelfSigned(current)) {
                    return true;
                }
                // The walk stops with false as soon as no certificate in the collection has a
                // subject equal to the current issuer.
                if (!bySubject.TryGetValue(issuerName, out issuer)) {
                    return false;
                }
            }
        }
        // Reached only if the loop ends with current set to null.
        return chain.Count > 1;
    }
    /// <summary>
    /// Uses the same walk as BuildChain but only counts the steps. It returns true on reaching a
    /// self-signed certificate whatever the count is, so the length test below only applies if the
    /// loop ends without returning.
    /// </summary>
    internal bool IsChainLongerThanOne(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
        System.Security.Cryptography.X509Certificates.X509Certificate2 current;
        int length;
        System.Collections.Generic.Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2> bySubject = new System.Collections.Generic.Dictionary<string, System.Security.Cryptography.X509Certificates.X509Certificate2>(System.StringComparer.OrdinalIgnoreCase);
        System.Security.Cryptography.X509Certificates.X509Certificate2Enumerator enumerator = certificates.GetEnumerator();
        while (enumerator.MoveNext()) {
            System.Security.Cryptography.X509Certificates.X509Certificate2 candidate = enumerator.Current;
            bySubject[candidate.Subject] = candidate;
        }
        length = 0;
        {
            current = certificate;
            string issuerName;
            System.Security.Cryptography.X509Certificates.X509Certificate2 issuer;
            System.Collections.Generic.HashSet<System.Security.Cryptography.X509Certificates.X509Certificate2> visited = new System.Collections.Generic.HashSet<System.Security.Cryptography.X509Certificates.X509Certificate2>();
            for (; current != null; current = issuer) {
                if (!visited.Add(current)) {
                    return false;
                }
                length++;
                issuerName = current.Issuer;
                if (IsSelfSigned(current)) {
                    return true;
                }
                if (!bySubject.TryGetValue(issuerName, out issuer)) {
                    return false;
                }
            }
        }
        return length > 1;
    }
    /// <summary>
    /// Compares with ordinal, case-sensitive string equality, so names that differ only in case
    /// count as not self-signed.
    /// </summary>
    internal static bool IsSelfSigned(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) {
        return certificate.Issuer == certificate.Subject;
    }
}
/// <summary>
/// A mutable 2D point. Anchor is a separate reference that neither Copy nor Clone carries over.
/// </summary>
internal sealed class FieldMember : IAffineTransform, System.ICloneable {
    private double x;
    private double y;
    private TypedItemList anchor;
    internal FieldMember(double x, double y) {
        this.x = x;
        this.y = y;
    }
    public double X {
        get {
            return x;
        }
        internal set {
            x = value;
        }
    }
    public double Y {
        get {
            return y;
        }
        internal set {
            y = value;
        }
    }
    internal TypedItemList Anchor {
        get {
            return anchor;
        }
        set {
            anchor = value;
        }
    }
    /// <summary>
    /// Returns a new point with the same coordinates. Anchor is left null in the copy.
    /// </summary>
    public IAffineTransform Copy() {
        return new FieldMember(x, y);
    }
    public void Translate(double dx, double dy) {
        x += dx;
        y += dy;
    }
    public void Transform(EmitContext2 context) {
        // The context receives the current coordinates and writes the transformed ones straight
        // back into the fields through the out parameters.
        context.TransformPoint(x, y, out x, out y);
    }
    public object Clone() {
        return new FieldMember(x, y);
    }
}
/// <summary>
/// Holds two page-header keys and lists of attributes and relations. It provides no tables, and its
/// children come only from GetGlyphs.
/// </summary>
internal sealed class EntityMapping : IBlockProvider {
    private PageHeader primaryKey;
    private PageHeader secondaryKey;
    private System.Collections.Generic.List<Attribute4> attributes = new System.Collections.Generic.List<Attribute4>();
    private System.Collections.Generic.List<Relation> relations = new System.Collections.Generic.List<Relation>();
    public EntityMapping() {
    }
    internal PageHeader PrimaryKey {
        get {
            return primaryKey;
        }
        set {
            primaryKey = value;
        }
    }
    internal System.Collections.Generic.List<Attribute4> Attributes {
        get {
            return attributes;
        }
    }
    internal System.Collections.Generic.List<Relation> Relations {
        get {
            return relations;
        }
        set {
            relations = value;
        }
    }
    internal PageHeader SecondaryKey {
        get {
            return secondaryKey;
        }
        set {
            secondaryKey = value;
        }
    }
    public QualifiedName2[] GetTables() {
        return new QualifiedName2[0];
    }
    /// <summary>
    /// Output order is fixed: primary key, secondary key, each attribute, then each relation. The
    /// two keys are always added, even when they were never set.
    /// </summary>
    public ChildNode[] GetGlyphs() {
        System.Collections.Generic.List<ChildNode> children = new System.Collections.Generic.List<ChildNode>();
        children.Add(new ChildNode(StringTable5.Lookup(-844727482), primaryKey));
        children.Add(new ChildNode(StringTable5.Lookup(-844727470), secondaryKey));
        foreach (Attribute4 attribute in attributes) {
            children.Add(new ChildNode(StringTable5.Lookup(-844727445), attribute));
        }
        foreach (Relation relation in relations) {
            children.Add(new ChildNode(StringTable5.Lookup(-844727427), relation));
        }
        return children.ToArray();
    }
}
/// <summary>
/// Nine option sets, each created with true. Any of them can be replaced through its setter, and
/// GetTables reads whichever instance is current.
/// </summary>
internal sealed class SettingsBlock : IBlockProvider {
    private OptionSet3 channel12 = new OptionSet3(true);
    private OptionSet3 channel22 = new OptionSet3(true);
    private OptionSet3 channel32 = new OptionSet3(true);
    private OptionSet3 channel42 = new OptionSet3(true);
    private OptionSet3 channel52 = new OptionSet3(true);
    private OptionSet3 channel62 = new OptionSet3(true);
    private OptionSet3 channel72 = new OptionSet3(true);
    private OptionSet3 channel82 = new OptionSet3(true);
    private OptionSet3 channel92 = new OptionSet3(true);
    public SettingsBlock() {
    }
    internal OptionSet3 Channel12 {
        get {
            return channel12;
        }
        set {
            channel12 = value;
        }
    }
    internal OptionSet3 Channel22 {
        get {
            return channel22;
        }
        set {
            channel22 = value;
        }
    }
    internal OptionSet3 Channel32 {
        get {
            return channel32;
        }
        set {
            channel32 = value;
        }
    }
    internal OptionSet3 Channel42 {
        get {
            return channel42;
        }
        set {
            channel42 = value;
        }
    }
    internal OptionSet3 Channel52 {
        get {
            return channel52;
        }
        set {
            channel52 = value;
        }
    }
    internal OptionSet3 Channel62 {
        get {
            return channel62;
        }
        set {
            channel62 = value;
        }
    }
    internal OptionSet3 Channel72 {
        get {
            return channel72;
        }
        set {
            channel72 = value;
        }
    }
    internal OptionSet3 Channel82 {
        get {
            return channel82;
        }
        set {
            channel82 = value;
        }
    }
    internal OptionSet3 Channel92 {
        get {
            return channel92;
        }
        set {
            channel92 = value;
        }
    }
    /// <summary>
    /// Builds one entry per option set in fixed order, from Channel12 to Channel92. Each entry
    /// carries that set's label and the same fourth lookup value, so a setter that stores null
    /// makes GetLabel throw here.
    /// </summary>
    public QualifiedName2[] GetTables() {
        QualifiedName2[] tables = new QualifiedName2[9];
        tables[0] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845107313), channel12.GetLabel(), StringTable5.Lookup(-845107405));
        tables[1] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845107303), channel22.GetLabel(), StringTable5.Lookup(-845107405));
        tables[2] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845107212), channel32.GetLabel(), StringTable5.Lookup(-845107405));
        tables[3] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845107280), channel42.GetLabel(), StringTable5.Lookup(-845107405));
        tables[4] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109176), channel52.GetLabel(), StringTable5.Lookup(-845107405));
        tables[5] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109157), channel62.GetLabel(), StringTable5.Lookup(-845107405));
        tables[6] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109144), channel72.GetLabel(), StringTable5.Lookup(-845107405));
        tables[7] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109124), channel82.GetLabel(), StringTable5.Lookup(-845107405));
        tables[8] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845004413), channel92.GetLabel(), StringTable5.Lookup(-845107405));
        return tables;
    }
    public ChildNode[] GetGlyphs() {
        return new ChildNode[0];
    }
}
internal sealed class ItemHolder2 {
    private System.Collections.Generic.List<Item4> items = new System.Collections.Generic.List<Item4>();
    public ItemHolder2() {
    }
    public System.Collections.Generic.List<Item4> Items {
        get {
            return items;
        }
    }
}
/// <summary>
/// Wraps a byte array that is exposed as a single sheet whose value is the formatted bytes.
/// </summary>
internal sealed class BinaryPayload2 : IStyleCatalog, IValueHolder {
    private byte[] data;
    internal BinaryPayload2(byte[] data) {
        this.data = data;
    }
    public byte[] Data {
        get {
            return data;
        }
        set {
            data = value;
        }
    }
    /// <summary>
    /// Formats each byte separately with the looked-up format string and concatenates the results
    /// in array order. An empty array gives an empty string, and a null array throws when foreach
    /// starts.
    /// </summary>
    public string ToHexString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (byte value in data) {
            builder.Append(string.Format(StringTable5.Lookup(-844724343), value));
        }
        return builder.ToString();
    }
    /// <summary>
    /// Always returns exactly one pair, and ToHexString is rebuilt from Data on every call.
    /// </summary>
    public NameValuePair2[] GetSheets() {
        NameValuePair2[] sheets = new NameValuePair2[1];
        sheets[0] = new NameValuePair2(StringTable5.Lookup(-844727135), ToHexString());
        return sheets;
    }
    public ChildNode2[] GetRules() {
        return new ChildNode2[0];
    }
}
/// <summary>
/// Describes a non-variable value of kind Static whose precedence value is
/// Registry6.Defaults.Initial.
/// </summary>
internal sealed class StaticDescriptor : ExpressionParser {
    public override string Name {
        get {
            return StringTable5.Lookup(-844955755);
        }
    }
    public override ValueKind3 Kind {
        get {
            return ValueKind3.Static;
        }
    }
    public override CssValue GetPrecedence() {
        return Registry6.Defaults.Initial;
    }
    public override bool IsVariable {
        get {
            return false;
        }
    }
}
internal sealed class IndexMap : DispatchableEvent {
    /// <summary>
    /// The base class is given the offset and length, and this class registers ReadRanges and
    /// ReadSegments as its primary and secondary read handlers.
    /// </summary>
    internal IndexMap(long offset, long length) : base(offset, length) {
        SetPrimaryHandler(new DispatchableEvent.PrimaryHandler(ReadRanges));
        SetSecondaryHandler(new DispatchableEvent.SecondaryHandler(ReadSegments));
    }
    internal int Limit {
        get {
            return limit;
        }
    }
    protected override string Tag {
        get {
            return StringTable5.Lookup(-844786644);
        }
    }
    public bool HasKey(int key) {
        return mapping.ContainsKey(key);
    }
    public bool HasValue(ushort value) {
        return mapping.ContainsValue(value);
    }
    /// <summary>
    /// FindMappedValue signals an absent key with -1, which is turned into 0. As a result, a
    /// missing key and a key mapped to 0 give the same result.
    /// </summary>
    public int GetValue(int key) {
        int value = FindMappedValue(key);
        if (value != -1) {
            return value;
        }
        return 0;
    }
    public System.Collections.Generic.IEnumerable<int> Keys {
        get {
            return mapping.Keys;
        }
    }
    public System.Collections.Generic.IEnumerable<int> Values {
        get {
            return mapping.Values;
        }
    }
    /// <summary>
    /// Reads a start key and a count, then one value per consecutive key. For example, start 10 and
    /// count 3 read three values for keys 10, 11 and 12.
    /// </summary>
    private void ReadRanges(BigEndianReader2 reader) {
        ushort start = reader.ReadUInt16();
        for (int count = reader.ReadUInt16(), i = 0; i < count; i++) {
            // The cast wraps at 16 bits, so start 65535 with i = 1 gives key 0.
            ushort key = (ushort)(start + i);
            int value = reader.ReadUInt16();
            AddMapping(key, value);
        }
    }
    /// <summary>
    /// Reads a segment count, then for each segment a first key, a last key and one value that
    /// applies to every key in the range, both ends included.
    /// </summary>
    private void ReadSegments(BigEndianReader2 reader) {
        int count = reader.ReadUInt16();
        for (int i = 0; i < count; i++) {
            ushort first = reader.ReadUInt16();
            ushort last = reader.ReadUInt16();
            int value = reader.ReadUInt16();
            // Key is an int, so last + 1 cannot wrap even when last is 65535. For example, first
            // 5, last 7 and value 3 map keys 5, 6 and 7 to 3, and a segment with first greater
            // than last adds nothing.
            for (int key = first; key < last + 1; key++) {
                AddMapping(key, value);
            }
        }
    }
}
internal sealed class FactoryProduct285 : ResourceBase {
    public FactoryProduct285(string name, ActionBase3 action) {
        this.name = name;
        this.action = action;
        // Marks this resource as the default one, and both of its actions below do nothing.
        isDefault = true;
    }
    public override void Execute(ActionBase3 action) {
    }
    public override void Undo() {
    }
}
/// <summary>
/// Works in two steps. Start must be called first to set up the state, then after each measurement
/// the caller sets Input and calls Update. The previous input and output are what the secant step
/// below uses.
/// </summary>
internal sealed class Controller {
    private bool firstStep;
    private double previousOutput;
    private double previousInput;
    private double target;
    private bool isActive;
    private double integral;
    private double output;
    private double input;
    internal bool IsActive {
        get {
            return isActive;
        }
        private set {
            isActive = value;
        }
    }
    internal double Integral {
        get {
            return integral;
        }
        private set {
            integral = value;
        }
    }
    internal double Output {
        get {
            return output;
        }
        set {
            output = value;
        }
    }
    internal double Input {
        get {
            return input;
        }
        set {
            input = value;
        }
    }
    /// <summary>
    /// Computes the next Output from the current Input and returns it. Integral stores the step
    /// that was last applied.
    /// </summary>
    public double Update() {
        double step;
        // On the first update the seeded Integral of 10 is used as a fixed step: 10 downward if
        // Input is above target, otherwise 10 upward.
        if (firstStep) {
            step = Input > target ? -Integral : Integral;
            firstStep = false;
        } else if (Input != previousInput) {
            // Secant step from the last two points, with the result cast to float. For example,
            // with target 40, a previous input of 30 at output 50 and an input of 35 at output 60,
            // the step is (40-35)/(30-35)*(50-60) = 10.
            step = (float)((target - Input) / (previousInput - Input) * (previousOutput - Output));
        } else {
            step = 0d;
        }
        // The step is passed to ClampToDouble with the limits -30 and 30. When Input has not
        // changed the step is 0, so Output stays the same.
        Integral = NumberUtils.ClampToDouble(step, -30d, 30d);
        previousOutput = Output;
        previousInput = Input;
        // The current pair is saved as the previous pair before Output moves by Integral. The new
        // Output is passed to ClampToDouble with the limits 0 and 100.
        Output = NumberUtils.ClampToDouble(Output + Integral, 0d, 100d);
        return Output;
    }
    /// <summary>
    /// Seeds the controller from the sample: Output and previousOutput start at the sample's
    /// quality, Input at 0 and the first step at 10.
    /// </summary>
    public bool Start(Sample sample) {
        ulong targetSize = (ulong)sample.TargetSize;
        bool hasTargetSize = targetSize != 0ul;
        float targetPsnr = sample.TargetPsnr;
        firstStep = true;
        Integral = 10d;
        previousOutput = sample.Quality;
        Output = sample.Quality;
        // Target precedence: a nonzero target size, otherwise a positive target PSNR, otherwise
        // 40.
        target = hasTargetSize ? targetSize : targetPsnr > 0d ? targetPsnr : 40d;
        previousInput = 0d;
        Input = 0d;
        // The controller counts as active only when a target size was given, and that is also the
        // return value.
        IsActive = hasTargetSize;
        return hasTargetSize;
    }
}
