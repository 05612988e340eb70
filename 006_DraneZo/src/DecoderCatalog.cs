/// <summary>
/// Six accessors in DecoderSets each pass straight through to one hmp method, ccng through ccnl,
/// and return its fbv array; nothing is cached here, so every call reaches hmp again.
/// </summary>
internal static class DecoderCatalog
{
    internal static class DecoderSets
    {
        public static fbv[] GetDecoders1()
        {
            return hmp.ccng();
        }

        public static fbv[] GetDecoders2()
        {
            return hmp.ccnh();
        }

        public static fbv[] GetDecoders3()
        {
            return hmp.ccni();
        }

        public static fbv[] GetDecoders4()
        {
            return hmp.ccnj();
        }

        public static fbv[] GetDecoders5()
        {
            return hmp.ccnk();
        }

        public static fbv[] GetDecoders6()
        {
            return hmp.ccnl();
        }
    }
}
