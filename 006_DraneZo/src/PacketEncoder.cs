/// <summary>
/// Writes two kinds of length-prefixed records for a FieldDescriptor. Each method first reserves a
/// size slot through SizeFieldWriter, then writes its body through the snapshot, then patches the
/// slot with the record's content type. The placeholder must therefore come before any body bytes,
/// and the patch must come after the last one.
/// </summary>
internal sealed class PacketEncoder : SessionHolder
{
    public void WriteTargetInfo(FieldDescriptor field)
    {
        SizeFieldWriter sizeWriter = new SizeFieldWriter(this.GetInner());
        sizeWriter.WritePlaceholder();
        this.GetSnapshot().gfkg(field.GetIndex());
        this.GetSnapshot().gfkg(3);
        TransformMatrix4 matrix = field.GetKind();
        // A missing kind is replaced by a default TransformMatrix4, so this record always contains
        // a matrix.
        if (matrix == null)
        {
            matrix = new TransformMatrix4();
        }
        this.GetSnapshot().gfku(matrix);
        sizeWriter.PatchLength(ContentType2.TargetInfo);
    }

    public void WriteStatusFlags(FieldDescriptor field)
    {
        bool hasKind = field.GetKind() != null;
        bool hasLabel = UtilityHelpers.HasLength(field.GetLabel());
        SizeFieldWriter sizeWriter = new SizeFieldWriter(this.GetInner());
        sizeWriter.WritePlaceholder();
        // Eight flag calls. Only the last one passes true as its second argument. Positions two,
        // three, six and seven carry the optional flag, label presence, kind presence and a
        // constant true.
        this.GetSnapshot().gfkj(false, false);
        this.GetSnapshot().gfkj(field.GetIsOptional(), false);
        this.GetSnapshot().gfkj(hasLabel, false);
        this.GetSnapshot().gfkj(false, false);
        this.GetSnapshot().gfkj(false, false);
        this.GetSnapshot().gfkj(hasKind, false);
        this.GetSnapshot().gfkj(true, false);
        this.GetSnapshot().gfkj(false, true);
        this.GetSnapshot().gfkg(field.GetLength());
        this.GetSnapshot().gfkg(field.GetIndex());
        // The optional parts follow in the order the flags announce them: kind, then label, then
        // the length plus one.
        if (hasKind)
        {
            this.GetSnapshot().gfku(field.GetKind());
        }
        if (hasLabel)
        {
            this.GetSnapshot().gfkp(field.GetLabel());
        }
        if (field.GetIsOptional())
        {
            // For example, a length of 4 writes 5. The short cast wraps past 32767.
            this.GetSnapshot().gfkg((short)(field.GetLength() + 1));
        }
        sizeWriter.PatchLength(ContentType2.StatusFlags);
    }
}
