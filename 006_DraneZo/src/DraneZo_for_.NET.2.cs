/*
 * Wraps a six-value 2D affine matrix behind IMatrix, and builds named entries inside a shared
 * StreamPackage, finishing with a manifest entry that lists them. MatrixAdapter holds one
 * TransformMatrix4 and passes each query, transform and multiply through to it; FromMatrix
 * converts a System.Drawing matrix into that form. ReportBuilder3 adds each new entry to the
 * package items, then links its name into either the package store or an owner entry's index
 * through ResolveName and returns the string that comes back. BuildDocument reads every item in
 * the package, so it sees only entries created before it runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

/// <summary>
/// The six values always travel in the order m11, m12, m21, m22, offsetX, offsetY, which matches
/// GetElements, SetElements, Clone, Multiply and the Elements array read by FromMatrix.
/// </summary>
internal sealed class MatrixAdapter : IMatrix, IProducer<TransformMatrix4>, IDisposable {
    /// <summary>
    /// SetElements, Assign and SetNativeMatrix replace this wholesale; Invert, InvertTransform,
    /// Multiply, MultiplyWithOrder and Translate instead work through calls on it.
    /// </summary>
    private TransformMatrix4 matrix;

    public MatrixAdapter() {
        matrix = new TransformMatrix4();
    }

    private MatrixAdapter(TransformMatrix4 matrix) {
        this.matrix = matrix;
    }

    public MatrixAdapter(float m11, float m12, float m21, float m22, float offsetX, float offsetY) {
        matrix = new TransformMatrix4(m11, m12, m21, m22, offsetX, offsetY);
    }

    public TransformMatrix4 Produce() {
        return matrix;
    }

    public void SetNativeMatrix(TransformMatrix4 value) {
        matrix = value;
    }

    public float GetM11() {
        return matrix.GetM11();
    }

    public float GetM12() {
        return matrix.GetM12();
    }

    public float GetM21() {
        return matrix.GetM21();
    }

    public float GetM22() {
        return matrix.GetM22();
    }

    public float GetOffsetX() {
        return matrix.GetOffsetX();
    }

    public float GetOffsetY() {
        return matrix.GetOffsetY();
    }

    /// <summary>
    /// A new array is built on each call, so writing into it leaves the matrix unchanged.
    /// </summary>
    public float[] GetElements() {
        float[] elements = new float[6];
        elements[0] = GetM11();
        elements[1] = GetM12();
        elements[2] = GetM21();
        elements[3] = GetM22();
        elements[4] = GetOffsetX();
        elements[5] = GetOffsetY();
        return elements;
    }

    /// <summary>
    /// The clone is built from the six values through the constructor rather than sharing the
    /// field, so later changes to one adapter leave the other alone.
    /// </summary>
    public IMatrix Clone() {
        return new MatrixAdapter(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
    }

    public void Invert() {
        matrix.Invert();
    }

    /// <summary>
    /// This makes the same single call as Invert.
    /// </summary>
    public void InvertTransform() {
        matrix.Invert();
    }

    /// <summary>
    /// Only the other matrix's six getters are read, so any IMatrix implementation works here,
    /// unlike MultiplyWithOrder.
    /// </summary>
    public void Multiply(IMatrix other) {
        matrix.Multiply(new TransformMatrix4(other.GetM11(), other.GetM12(), other.GetM21(), other.GetM22(), other.GetOffsetX(), other.GetOffsetY()));
    }

    /// <summary>
    /// The other matrix must be a MatrixAdapter: for any other IMatrix the as-cast yields null and
    /// Produce throws NullReferenceException.
    /// </summary>
    public void MultiplyWithOrder(IMatrix other, MatrixOrder order) {
        TransformMatrix4 otherMatrix = (other as MatrixAdapter).Produce();
        matrix.Multiply(otherMatrix, order);
    }

    public void Translate(float offsetX, float offsetY) {
        matrix.Translate(offsetX, offsetY);
    }

    public void Assign(IMatrix other) {
        SetElements(other.GetM11(), other.GetM12(), other.GetM21(), other.GetM22(), other.GetOffsetX(), other.GetOffsetY());
    }

    public void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY) {
        matrix = new TransformMatrix4(m11, m12, m21, m22, offsetX, offsetY);
    }

    /// <summary>
    /// Only the linear part is applied and the offsets are ignored; with m11=2, m12=0, m21=1,
    /// m22=3, the point (1, 2) gives (2*1+1*2, 0*1+3*2) = (4, 6).
    /// </summary>
    public void TransformPoint(float x, float y, out float resultX, out float resultY) {
        resultX = GetM11() * x + GetM21() * y;
        resultY = GetM12() * x + GetM22() * y;
    }

    /// <summary>
    /// Applies the inverse of the 2x2 linear part, still without offsets; with m11=2, m22=4 and the
    /// others 0 the determinant is 8, so (2, 4) gives ((4*2-0)/8, (2*4-0)/8) = (1, 1). A zero
    /// determinant gives infinite or NaN floats instead of an exception.
    /// </summary>
    public void TransformVector(float x, float y, out float resultX, out float resultY) {
        float determinant = GetM11() * GetM22() - GetM21() * GetM12();
        resultX = (GetM22() * x - GetM21() * y) / determinant;
        resultY = (GetM11() * y - GetM12() * x) / determinant;
    }

    /// <summary>
    /// This is TransformPoint plus the offsets; with the same matrix and offsets 5 and -1, the
    /// point (1, 2) gives (9, 5).
    /// </summary>
    public void TransformPointWithOffset(float x, float y, out float resultX, out float resultY) {
        resultX = GetM11() * x + GetM21() * y + GetOffsetX();
        resultY = GetM12() * x + GetM22() * y + GetOffsetY();
    }

    public void Dispose() {
    }

    /// <summary>
    /// The Elements array of a System.Drawing.Drawing2D.Matrix already uses the six-value order
    /// this class expects, so indices 0 to 5 map across directly.
    /// </summary>
    internal static TransformMatrix4 FromMatrix(Matrix source) {
        float[] elements = source.Elements;
        return new TransformMatrix4(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }
}

internal sealed partial class ReportBuilder3 {
    /// <summary>
    /// Each counter feeds one kind of numbered name. It is raised before formatting, so the first
    /// record of a kind is numbered 1, and numbers are never reused within one builder.
    /// </summary>
    private uint numberedCount;
    private uint indexedCount;
    private int labeledCount;
    private int counterCount;
    private int keyedCount;
    /// <summary>
    /// This is the shared target: every Create method adds its new entry to this package's items.
    /// </summary>
    private readonly StreamPackage package;
    private int typedCount;

    public ReportBuilder3(StreamPackage package) {
        this.package = package;
    }

    /// <summary>
    /// Header, footer and body records have fixed names with no counter, and they resolve their
    /// link in the package store rather than in an owner entry's index. The resolved string is
    /// returned, and the entry comes back through the out parameter.
    /// </summary>
    internal string CreateHeaderRecord(out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580909861), StringDecoder2.GetString(1580910025));
        package.GetItems().AddEntry(entry);
        return package.GetStore().ResolveName(StringDecoder2.GetString(1580726975), StringDecoder2.GetString(1580909861), false);
    }

    internal string CreateFooterRecord(out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580714441), StringDecoder2.GetString(1580714448));
        package.GetItems().AddEntry(entry);
        return package.GetStore().ResolveName(StringDecoder2.GetString(1580714387), StringDecoder2.GetString(1580714441), false);
    }

    internal string CreateBodyRecord(out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580715001), StringDecoder2.GetString(1580714881));
        package.GetItems().AddEntry(entry);
        return package.GetStore().ResolveName(StringDecoder2.GetString(1580714581), StringDecoder2.GetString(1580715001), false);
    }

    /// <summary>
    /// Linked, source and target records also have fixed names, but the link is registered in the
    /// owner entry's index, so the owner must already exist.
    /// </summary>
    internal string CreateLinkedRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580909968), StringDecoder2.GetString(1580910011));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580909578), StringDecoder2.GetString(1580909968), false);
    }

    internal string CreateSourceRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580909782), StringDecoder2.GetString(1580909819));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580910404), StringDecoder2.GetString(1580909782), false);
    }

    internal string CreateTargetRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        entry = new ResourceEntry5(StringDecoder2.GetString(1580910354), StringDecoder2.GetString(1580910389));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580910468), StringDecoder2.GetString(1580910354), false);
    }

    /// <summary>
    /// The format is applied to the raised counter, so two calls under one builder produce names
    /// numbered 1 and 2.
    /// </summary>
    internal string CreateNumberedRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        numberedCount++;
        string name = string.Format(StringDecoder2.GetString(1580910160), numberedCount);
        entry = new ResourceEntry5(name, StringDecoder2.GetString(1580910198));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580910132), name, false);
    }

    /// <summary>
    /// This uses the same key as CreateNumberedRecord but adds no entry, so it only resolves a name
    /// that was created earlier.
    /// </summary>
    internal string ReadText(string name, ResourceEntry5 owner) {
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580910132), name, false);
    }

    internal string CreateIndexedRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        indexedCount++;
        string name = string.Format(StringDecoder2.GetString(1580910212), indexedCount);
        entry = new ResourceEntry5(name, StringDecoder2.GetString(1580910245));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908920), name, false);
    }

    /// <summary>
    /// The link goes both ways: the new entry's index records the owner's archive path under the
    /// key CreateCounterRecord uses, and the result of that first call is discarded. Only the
    /// owner-side resolution is returned.
    /// </summary>
    internal string CreateLabeledRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        labeledCount++;
        string name = string.Format(StringDecoder2.GetString(1580909000), labeledCount);
        entry = new ResourceEntry5(name, StringDecoder2.GetString(1580909053));
        package.GetItems().AddEntry(entry);
        entry.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908622), owner.GetArchivePath(), false);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908564), name, false);
    }

    /// <summary>
    /// This mirrors the owner-side lookup of CreateLabeledRecord without creating anything.
    /// </summary>
    internal string ReadLabel(string name, ResourceEntry5 owner) {
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908564), name, false);
    }

    /// <summary>
    /// This mirrors the key used by CreateIndexedRecord.
    /// </summary>
    internal string ReadCaption(string name, ResourceEntry5 owner) {
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908920), name, false);
    }

    /// <summary>
    /// This differs from the other lookups by using its own key and passing true as the last
    /// ResolveName argument.
    /// </summary>
    internal string ReadCaptionStrict(string name, ResourceEntry5 owner) {
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908770), name, true);
    }

    internal string CreateCounterRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        counterCount++;
        string name = string.Format(StringDecoder2.GetString(1580909390), counterCount);
        entry = new ResourceEntry5(name, StringDecoder2.GetString(1580909411));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580908622), name, false);
    }

    internal string CreateKeyedRecord(ResourceEntry5 owner, out ResourceEntry5 entry) {
        keyedCount++;
        string name = string.Format(StringDecoder2.GetString(1580909516), keyedCount);
        entry = new ResourceEntry5(name, StringDecoder2.GetString(1580909551));
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580717842), name, false);
    }

    /// <summary>
    /// Jpeg selects one content-type and extension pair, and every other kind selects the other.
    /// Both kinds share typedCount, so a Jpeg record after another kind takes number 2.
    /// </summary>
    internal string CreateTypedRecord(RecordKind kind, ResourceEntry5 owner, out ResourceEntry5 entry) {
        string contentType, extension;
        if (kind == RecordKind.Jpeg) {
            contentType = StringDecoder2.GetString(1580723857);
            extension = StringDecoder2.GetString(1580697476);
        } else {
            contentType = StringDecoder2.GetString(1580723841);
            extension = StringDecoder2.GetString(1580697593);
        }
        typedCount++;
        string name = string.Format(StringDecoder2.GetString(1580909554), typedCount, extension);
        entry = new ResourceEntry5(name, contentType);
        package.GetItems().AddEntry(entry);
        return owner.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580713578), name, false);
    }

    /// <summary>
    /// Only items present when the loop runs are listed. The manifest entry is added after the
    /// loop, so it never lists itself.
    /// </summary>
    internal void BuildDocument() {
        NameTable9<string> defaults = new NameTable9<string>();
        NameTable9<string> overrides = new NameTable9<string>();
        foreach (ResourceEntry5 entry in package.GetItems()) {
            string name = entry.GetName();
            // Entries with this name are skipped here, because the same decoded value is written
            // later as a fixed default.
            if (name == StringDecoder2.GetString(1580713530)) {
                continue;
            }
            // Items matching any of these eight names are grouped by extension. The indexer
            // overwrites, so the last matching entry for an extension wins.
            if (name == StringDecoder2.GetString(1580723888)
                || name == StringDecoder2.GetString(1580723872)
                || name == StringDecoder2.GetString(1580723841)
                || name == StringDecoder2.GetString(1580723857)
                || name == StringDecoder2.GetString(1580713873)
                || name == StringDecoder2.GetString(1580713869)
                || name == StringDecoder2.GetString(1580713955)
                || name == StringDecoder2.GetString(1580713723)) {
                defaults[entry.GetExtension()] = entry.GetName();
                continue;
            }
            // Every other item is listed individually, keyed by its archive path.
            overrides.Add(entry.GetArchivePath(), entry.GetName());
        }
        ResourceEntry5 manifest = new ResourceEntry5(StringDecoder2.GetString(1580713638), string.Empty);
        package.GetItems().AddEntry(manifest);
        // The root starts first and its single attribute is written next, before any child
        // element. The defaults follow, then the overrides, and EndDocument closes the stream
        // writer's document.
        SafeXmlWriter writer = new SafeXmlWriter(manifest.OpenStream(), false);
        writer.StartDocument(StringDecoder2.GetString(1580712267));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580712275));
        foreach (KeyValuePair<string, string> pair in defaults) {
            WriteDefaultEntry(pair.Key, pair.Value, writer);
        }
        // These two defaults are always written after the collected ones, whatever the package
        // contains.
        WriteDefaultEntry(StringDecoder2.GetString(1580712236), StringDecoder2.GetString(1580713530), writer);
        WriteDefaultEntry(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580712251), writer);
        foreach (KeyValuePair<string, string> pair in overrides) {
            WriteOverrideEntry(pair.Key, pair.Value, writer);
        }
        writer.EndDocument();
    }

    /// <summary>
    /// Each default becomes one element carrying the extension and the content-type attribute.
    /// </summary>
    private static void WriteDefaultEntry(string extension, string contentType, SafeXmlWriter writer) {
        writer.StartElement(StringDecoder2.GetString(1580712385));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712407), extension);
        writer.WriteAttributeString(StringDecoder2.GetString(1580712423), contentType);
        writer.EndElement();
    }

    /// <summary>
    /// Each override has the same shape as a default, but it carries the part name in place of the
    /// extension and shares the same content-type attribute name.
    /// </summary>
    private static void WriteOverrideEntry(string partName, string contentType, SafeXmlWriter writer) {
        writer.StartElement(StringDecoder2.GetString(1580712433));
        writer.WriteAttributeString(StringDecoder2.GetString(1580712326), partName);
        writer.WriteAttributeString(StringDecoder2.GetString(1580712423), contentType);
        writer.EndElement();
    }
}
