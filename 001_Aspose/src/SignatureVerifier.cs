/// <summary>
/// Static helpers that test single bits of a CellFill's flags against the CellFill masks. Matching
/// ViewAdapter overloads apply to the view's border. ComputeDigest derives length bytes from the
/// view's outline.
/// </summary>
internal abstract class SignatureVerifier
{
    protected SignatureVerifier()
    {
    }

    public static bool HasSignatureFlag(ViewAdapter view)
    {
        // Unlike the other ViewAdapter overloads, this one asks the border whether any flag is set
        // instead of testing a single mask.
        return view.GetBorder().HasAnyFlag();
    }

    public static bool HasSignatureFlag(CellFill fill)
    {
        return CellFill.SignatureMask.IsSetIn(fill.GetFlags());
    }

    public static bool HasTimestampFlag(ViewAdapter view)
    {
        return SignatureVerifier.HasSignatureFlag(view.GetBorder());
    }

    public static bool HasTimestampFlag(CellFill fill)
    {
        return CellFill.TimestampMask.IsSetIn(fill.GetFlags());
    }

    public static bool HasCounterSignFlag(ViewAdapter view)
    {
        return SignatureVerifier.HasTimestampFlag(view.GetBorder());
    }

    public static bool HasCounterSignFlag(CellFill fill)
    {
        return CellFill.CounterSignMask.IsSetIn(fill.GetFlags());
    }

    public static bool HasArchiveFlag(ViewAdapter view)
    {
        return SignatureVerifier.HasCounterSignFlag(view.GetBorder());
    }

    public static bool HasArchiveFlag(CellFill fill)
    {
        return CellFill.ArchiveMask.IsSetIn(fill.GetFlags());
    }

    public static bool HasSealFlag(ViewAdapter view)
    {
        return SignatureVerifier.HasArchiveFlag(view.GetBorder());
    }

    public static byte[] ComputeDigest(ViewAdapter view, int length)
    {
        CellBorder border = view.GetOutline();
        Decoder applicationVersion = border.GetDecoder();
        int sid = border.GetAlgorithmId();
        // Derive receives the outline's algorithm id, a fixed label from the string table, and the
        // outline's prefix followed by its suffix. length sets how many bytes come back.
        byte[] issuerName = ArrayCopier.Concat(border.GetPrefix(), border.GetSuffix());
        return applicationVersion.Derive(sid, StringTable.GetString(-301651757), issuerName, length).GetBytes();
    }
}
