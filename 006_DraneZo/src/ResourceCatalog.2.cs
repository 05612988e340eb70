/// <summary>
/// Holds 63 resources loaded once and shared for the life of the process. Touching any one field
/// loads all of them, so the first caller pays for 63 lookups.
/// </summary>
internal static class ResourceCatalog
{
    /// <summary>
    /// Readonly fields can be assigned only in the static constructor. A field added here but never
    /// assigned there stays null without any error.
    /// </summary>
    public static readonly ResourceHandle CachedResource01;
    public static readonly ResourceHandle CachedResource02;
    public static readonly ResourceHandle CachedResource03;
    public static readonly ResourceHandle CachedResource04;
    public static readonly ResourceHandle CachedResource05;
    public static readonly ResourceHandle CachedResource06;
    public static readonly ResourceHandle CachedResource07;
    public static readonly ResourceHandle CachedResource08;
    public static readonly ResourceHandle CachedResource09;
    public static readonly ResourceHandle CachedResource10;
    public static readonly ResourceHandle CachedResource11;
    public static readonly ResourceHandle CachedResource12;
    public static readonly ResourceHandle CachedResource13;
    public static readonly ResourceHandle CachedResource14;
    public static readonly ResourceHandle CachedResource15;
    public static readonly ResourceHandle CachedResource16;
    public static readonly ResourceHandle CachedResource17;
    public static readonly ResourceHandle CachedResource18;
    public static readonly ResourceHandle CachedResource19;
    public static readonly ResourceHandle CachedResource20;
    public static readonly ResourceHandle CachedResource21;
    public static readonly ResourceHandle CachedResource22;
    public static readonly ResourceHandle CachedResource23;
    public static readonly ResourceHandle CachedResource24;
    public static readonly ResourceHandle CachedResource25;
    public static readonly ResourceHandle CachedResource26;
    public static readonly ResourceHandle CachedResource27;
    public static readonly ResourceHandle CachedResource28;
    public static readonly ResourceHandle CachedResource29;
    public static readonly ResourceHandle CachedResource30;
    public static readonly ResourceHandle CachedResource31;
    public static readonly ResourceHandle CachedResource32;
    public static readonly ResourceHandle CachedResource33;
    public static readonly ResourceHandle CachedResource34;
    public static readonly ResourceHandle CachedResource35;
    public static readonly ResourceHandle CachedResource36;
    public static readonly ResourceHandle CachedResource37;
    public static readonly ResourceHandle CachedResource38;
    public static readonly ResourceHandle CachedResource39;
    public static readonly ResourceHandle CachedResource40;
    public static readonly ResourceHandle CachedResource41;
    public static readonly ResourceHandle CachedResource42;
    public static readonly ResourceHandle CachedResource43;
    public static readonly ResourceHandle CachedResource44;
    public static readonly ResourceHandle CachedResource45;
    public static readonly ResourceHandle CachedResource46;
    public static readonly ResourceHandle CachedResource47;
    public static readonly ResourceHandle CachedResource48;
    public static readonly ResourceHandle CachedResource49;
    public static readonly ResourceHandle CachedResource50;
    public static readonly ResourceHandle CachedResource51;
    public static readonly ResourceHandle CachedResource52;
    public static readonly ResourceHandle CachedResource53;
    public static readonly ResourceHandle CachedResource54;
    public static readonly ResourceHandle CachedResource55;
    public static readonly ResourceHandle CachedResource56;
    public static readonly ResourceHandle CachedResource57;
    public static readonly ResourceHandle CachedResource58;
    public static readonly ResourceHandle CachedResource59;
    public static readonly ResourceHandle CachedResource60;
    public static readonly ResourceHandle CachedResource61;
    public static readonly ResourceHandle CachedResource62;
    public static readonly ResourceHandle CachedResource63;

    /// <summary>
    /// The runtime runs this constructor once, on first access to any field, and other threads
    /// block until it finishes. Because the constructor is explicit, loading happens at that first
    /// access and not earlier. If any step throws, every later access to the class throws
    /// TypeInitializationException for the rest of the process, and no lookup is tried again.
    /// </summary>
    static ResourceCatalog()
    {
        // One provider is obtained and used for every lookup below, so it is fetched only once per
        // process.
        ResourceProvider2 provider = ProviderFactory2.eiee();
        // Each number goes through ResourceStrings.gjzz to form the lookup key for ahyf. Whatever
        // ahyf returns is stored with no check. Field and key are paired only by sitting on the
        // same line, so moving one number moves the resource to a different field. The lookups run
        // in the order written.
        CachedResource01 = provider.ahyf(ResourceStrings.gjzz(1336664924));
        CachedResource02 = provider.ahyf(ResourceStrings.gjzz(1336664949));
        CachedResource03 = provider.ahyf(ResourceStrings.gjzz(1336664941));
        CachedResource04 = provider.ahyf(ResourceStrings.gjzz(1336664837));
        CachedResource05 = provider.ahyf(ResourceStrings.gjzz(1336664895));
        CachedResource06 = provider.ahyf(ResourceStrings.gjzz(1336664278));
        CachedResource07 = provider.ahyf(ResourceStrings.gjzz(1336664256));
        CachedResource08 = provider.ahyf(ResourceStrings.gjzz(1336664294));
        CachedResource09 = provider.ahyf(ResourceStrings.gjzz(1336664208));
        CachedResource10 = provider.ahyf(ResourceStrings.gjzz(1336664204));
        CachedResource11 = provider.ahyf(ResourceStrings.gjzz(1336664228));
        CachedResource12 = provider.ahyf(ResourceStrings.gjzz(1336664156));
        CachedResource13 = provider.ahyf(ResourceStrings.gjzz(1336664178));
        CachedResource14 = provider.ahyf(ResourceStrings.gjzz(1336664169));
        CachedResource15 = provider.ahyf(ResourceStrings.gjzz(1336664066));
        CachedResource16 = provider.ahyf(ResourceStrings.gjzz(1336664125));
        CachedResource17 = provider.ahyf(ResourceStrings.gjzz(1336664104));
        CachedResource18 = provider.ahyf(ResourceStrings.gjzz(1336664518));
        CachedResource19 = provider.ahyf(ResourceStrings.gjzz(1336664561));
        CachedResource20 = provider.ahyf(ResourceStrings.gjzz(1336664471));
        CachedResource21 = provider.ahyf(ResourceStrings.gjzz(1336664449));
        CachedResource22 = provider.ahyf(ResourceStrings.gjzz(1336664507));
        CachedResource23 = provider.ahyf(ResourceStrings.gjzz(1336664402));
        CachedResource24 = provider.ahyf(ResourceStrings.gjzz(1336664392));
        CachedResource25 = provider.ahyf(ResourceStrings.gjzz(1336664418));
        CachedResource26 = provider.ahyf(ResourceStrings.gjzz(1336664347));
        CachedResource27 = provider.ahyf(ResourceStrings.gjzz(1336664375));
        CachedResource28 = provider.ahyf(ResourceStrings.gjzz(1336664353));
        CachedResource29 = provider.ahyf(ResourceStrings.gjzz(1336665817));
        CachedResource30 = provider.ahyf(ResourceStrings.gjzz(1336665840));
        CachedResource31 = provider.ahyf(ResourceStrings.gjzz(1336665835));
        CachedResource32 = provider.ahyf(ResourceStrings.gjzz(1336665728));
        CachedResource33 = provider.ahyf(ResourceStrings.gjzz(1336665787));
        CachedResource34 = provider.ahyf(ResourceStrings.gjzz(1336665683));
        CachedResource35 = provider.ahyf(ResourceStrings.gjzz(1336665679));
        CachedResource36 = provider.ahyf(ResourceStrings.gjzz(1336665721));
        CachedResource37 = provider.ahyf(ResourceStrings.gjzz(1336665618));
        CachedResource38 = provider.ahyf(ResourceStrings.gjzz(1336665613));
        CachedResource39 = provider.ahyf(ResourceStrings.gjzz(1336665639));
        CachedResource40 = provider.ahyf(ResourceStrings.gjzz(1336666065));
        CachedResource41 = provider.ahyf(ResourceStrings.gjzz(1336666058));
        CachedResource42 = provider.ahyf(ResourceStrings.gjzz(1336666082));
        CachedResource43 = provider.ahyf(ResourceStrings.gjzz(1336666013));
        CachedResource44 = provider.ahyf(ResourceStrings.gjzz(1336666035));
        CachedResource45 = provider.ahyf(ResourceStrings.gjzz(1336665578));
        CachedResource46 = provider.ahyf(ResourceStrings.gjzz(1336666027));
        CachedResource47 = provider.ahyf(ResourceStrings.gjzz(1336665934));
        CachedResource48 = provider.ahyf(ResourceStrings.gjzz(1336665977));
        CachedResource49 = provider.ahyf(ResourceStrings.gjzz(1336665874));
        CachedResource50 = provider.ahyf(ResourceStrings.gjzz(1336665869));
        CachedResource51 = provider.ahyf(ResourceStrings.gjzz(1336665893));
        CachedResource52 = provider.ahyf(ResourceStrings.gjzz(1336665309));
        CachedResource53 = provider.ahyf(ResourceStrings.gjzz(1336665332));
        CachedResource54 = provider.ahyf(ResourceStrings.gjzz(1336665238));
        CachedResource55 = provider.ahyf(ResourceStrings.gjzz(1336665229));
        CachedResource56 = provider.ahyf(ResourceStrings.gjzz(1336665251));
        CachedResource57 = provider.ahyf(ResourceStrings.gjzz(1336665178));
        CachedResource58 = provider.ahyf(ResourceStrings.gjzz(1336665200));
        CachedResource59 = provider.ahyf(ResourceStrings.gjzz(1336665106));
        CachedResource60 = provider.ahyf(ResourceStrings.gjzz(1336665096));
        CachedResource61 = provider.ahyf(ResourceStrings.gjzz(1336665123));
        CachedResource62 = provider.ahyf(ResourceStrings.gjzz(1336665562));
        CachedResource63 = provider.ahyf(ResourceStrings.gjzz(1336665587));
    }
}
