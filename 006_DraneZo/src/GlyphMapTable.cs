/// <summary>
/// Supplies, through its CreateTable override, a fixed list of 100 ResourceEntry4 records for the
/// ids 7793 to 7897, sorted ascending. Each record names either one ResourceId or a ResourceRange,
/// and a range's upper bound is followed directly by the next record's id. A record is either
/// flagged Valid, or flagged Mapped and carrying an int array of target values. Most Mapped ids are
/// even and target the odd id just after them, which has its own Valid record. The list therefore
/// alternates Mapped and Valid, except in the stretch from 7829 to 7839.
/// </summary>
internal sealed class GlyphMapTable : ComponentBase<GlyphMapTable>
{
    /// <summary>
    /// Builds a new array on every call, so a caller that changes the returned array does not alter
    /// what later calls return. The declared length 100 must equal the number of initializers, and
    /// C# rejects the code at compile time if an entry is added or removed without updating it.
    /// </summary>
    protected override ResourceEntry4[] CreateTable()
    {
        // Exceptions to the id-plus-one pattern: 7829 to 7833 and 7836 to 7837 are Valid ranges
        // rather than single ids; 7834 maps to the two values 97 and 702; 7835 maps to 7777, which
        // is below the first id held here; 7838 maps to 115 twice; 7839 is Valid even though 7838
        // does not point to it. Target arrays therefore hold one or two values, and a target need
        // not lie inside this table. For example, 7840 maps to 7841, which is itself listed as
        // Valid.
        return new ResourceEntry4[100]
        {
            new ResourceEntry4(new ResourceId(7793), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7794), ResourceFlags.Mapped, new int[1] { 7795 }),
            new ResourceEntry4(new ResourceId(7795), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7796), ResourceFlags.Mapped, new int[1] { 7797 }),
            new ResourceEntry4(new ResourceId(7797), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7798), ResourceFlags.Mapped, new int[1] { 7799 }),
            new ResourceEntry4(new ResourceId(7799), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7800), ResourceFlags.Mapped, new int[1] { 7801 }),
            new ResourceEntry4(new ResourceId(7801), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7802), ResourceFlags.Mapped, new int[1] { 7803 }),
            new ResourceEntry4(new ResourceId(7803), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7804), ResourceFlags.Mapped, new int[1] { 7805 }),
            new ResourceEntry4(new ResourceId(7805), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7806), ResourceFlags.Mapped, new int[1] { 7807 }),
            new ResourceEntry4(new ResourceId(7807), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7808), ResourceFlags.Mapped, new int[1] { 7809 }),
            new ResourceEntry4(new ResourceId(7809), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7810), ResourceFlags.Mapped, new int[1] { 7811 }),
            new ResourceEntry4(new ResourceId(7811), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7812), ResourceFlags.Mapped, new int[1] { 7813 }),
            new ResourceEntry4(new ResourceId(7813), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7814), ResourceFlags.Mapped, new int[1] { 7815 }),
            new ResourceEntry4(new ResourceId(7815), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7816), ResourceFlags.Mapped, new int[1] { 7817 }),
            new ResourceEntry4(new ResourceId(7817), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7818), ResourceFlags.Mapped, new int[1] { 7819 }),
            new ResourceEntry4(new ResourceId(7819), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7820), ResourceFlags.Mapped, new int[1] { 7821 }),
            new ResourceEntry4(new ResourceId(7821), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7822), ResourceFlags.Mapped, new int[1] { 7823 }),
            new ResourceEntry4(new ResourceId(7823), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7824), ResourceFlags.Mapped, new int[1] { 7825 }),
            new ResourceEntry4(new ResourceId(7825), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7826), ResourceFlags.Mapped, new int[1] { 7827 }),
            new ResourceEntry4(new ResourceId(7827), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7828), ResourceFlags.Mapped, new int[1] { 7829 }),
            new ResourceEntry4(new ResourceRange(7829, 7833), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7834), ResourceFlags.Mapped, new int[2] { 97, 702 }),
            new ResourceEntry4(new ResourceId(7835), ResourceFlags.Mapped, new int[1] { 7777 }),
            new ResourceEntry4(new ResourceRange(7836, 7837), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7838), ResourceFlags.Mapped, new int[2] { 115, 115 }),
            new ResourceEntry4(new ResourceId(7839), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7840), ResourceFlags.Mapped, new int[1] { 7841 }),
            new ResourceEntry4(new ResourceId(7841), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7842), ResourceFlags.Mapped, new int[1] { 7843 }),
            new ResourceEntry4(new ResourceId(7843), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7844), ResourceFlags.Mapped, new int[1] { 7845 }),
            new ResourceEntry4(new ResourceId(7845), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7846), ResourceFlags.Mapped, new int[1] { 7847 }),
            new ResourceEntry4(new ResourceId(7847), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7848), ResourceFlags.Mapped, new int[1] { 7849 }),
            new ResourceEntry4(new ResourceId(7849), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7850), ResourceFlags.Mapped, new int[1] { 7851 }),
            new ResourceEntry4(new ResourceId(7851), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7852), ResourceFlags.Mapped, new int[1] { 7853 }),
            new ResourceEntry4(new ResourceId(7853), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7854), ResourceFlags.Mapped, new int[1] { 7855 }),
            new ResourceEntry4(new ResourceId(7855), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7856), ResourceFlags.Mapped, new int[1] { 7857 }),
            new ResourceEntry4(new ResourceId(7857), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7858), ResourceFlags.Mapped, new int[1] { 7859 }),
            new ResourceEntry4(new ResourceId(7859), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7860), ResourceFlags.Mapped, new int[1] { 7861 }),
            new ResourceEntry4(new ResourceId(7861), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7862), ResourceFlags.Mapped, new int[1] { 7863 }),
            new ResourceEntry4(new ResourceId(7863), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7864), ResourceFlags.Mapped, new int[1] { 7865 }),
            new ResourceEntry4(new ResourceId(7865), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7866), ResourceFlags.Mapped, new int[1] { 7867 }),
            new ResourceEntry4(new ResourceId(7867), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7868), ResourceFlags.Mapped, new int[1] { 7869 }),
            new ResourceEntry4(new ResourceId(7869), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7870), ResourceFlags.Mapped, new int[1] { 7871 }),
            new ResourceEntry4(new ResourceId(7871), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7872), ResourceFlags.Mapped, new int[1] { 7873 }),
            new ResourceEntry4(new ResourceId(7873), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7874), ResourceFlags.Mapped, new int[1] { 7875 }),
            new ResourceEntry4(new ResourceId(7875), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7876), ResourceFlags.Mapped, new int[1] { 7877 }),
            new ResourceEntry4(new ResourceId(7877), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7878), ResourceFlags.Mapped, new int[1] { 7879 }),
            new ResourceEntry4(new ResourceId(7879), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7880), ResourceFlags.Mapped, new int[1] { 7881 }),
            new ResourceEntry4(new ResourceId(7881), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7882), ResourceFlags.Mapped, new int[1] { 7883 }),
            new ResourceEntry4(new ResourceId(7883), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7884), ResourceFlags.Mapped, new int[1] { 7885 }),
            new ResourceEntry4(new ResourceId(7885), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7886), ResourceFlags.Mapped, new int[1] { 7887 }),
            new ResourceEntry4(new ResourceId(7887), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7888), ResourceFlags.Mapped, new int[1] { 7889 }),
            new ResourceEntry4(new ResourceId(7889), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7890), ResourceFlags.Mapped, new int[1] { 7891 }),
            new ResourceEntry4(new ResourceId(7891), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7892), ResourceFlags.Mapped, new int[1] { 7893 }),
            new ResourceEntry4(new ResourceId(7893), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7894), ResourceFlags.Mapped, new int[1] { 7895 }),
            new ResourceEntry4(new ResourceId(7895), ResourceFlags.Valid),
            new ResourceEntry4(new ResourceId(7896), ResourceFlags.Mapped, new int[1] { 7897 }),
            new ResourceEntry4(new ResourceId(7897), ResourceFlags.Valid)
        };
    }
}
