/// <summary>
/// Engine contract that exposes its state, configuration, version and several related services. It
/// also converts double or ushort arrays forward, in inverse, or into bytes. Every conversion
/// method returns void and writes its result into a target array that the caller supplies.
/// </summary>
internal interface IEngine
{
    sic GetState();

    ColorSpaceType GetConfig();

    int GetVersion();

    INamedText GetScheduler();

    IPageTree GetCache();

    IDocumentNode3 GetLogger();

    void Convert(double[] source, double[] target);

    void Convert(ushort[] source, byte[] target);

    void ConvertInverse(double[] source, double[] target);

    void ConvertInverse(ushort[] source, byte[] target);

    void ConvertToBytes(double[] source, byte[] target);

    void ConvertToBytes(ushort[] source, byte[] target);
}
