/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ResourceStrings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ResourceStrings() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galnoras.Web.Infrastructure.Resources", typeof(ResourceStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    internal static string ResourceString001() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021046), resourceCulture);
    }
    
    internal static string ResourceString002() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021030), resourceCulture);
    }
    
    internal static string ResourceString003() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020692), resourceCulture);
    }
    
    internal static string ResourceString004() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020687), resourceCulture);
    }
    
    internal static string ResourceString005() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020736), resourceCulture);
    }
    
    internal static string ResourceString006() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020713), resourceCulture);
    }
    
    internal static string ResourceString007() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020628), resourceCulture);
    }
    
    internal static string ResourceString008() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020654), resourceCulture);
    }
    
    internal static string ResourceString009() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020842), resourceCulture);
    }
    
    internal static string ResourceString010() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020763), resourceCulture);
    }
    
    internal static string ResourceString011() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020758), resourceCulture);
    }
    
    internal static string ResourceString012() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020743), resourceCulture);
    }
    
    internal static string ResourceString013() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020785), resourceCulture);
    }
    
    internal static string ResourceString014() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021469), resourceCulture);
    }
    
    internal static string ResourceString015() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021455), resourceCulture);
    }
    
    internal static string ResourceString016() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021502), resourceCulture);
    }
    
    internal static string ResourceString017() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021475), resourceCulture);
    }
    
    internal static string ResourceString018() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021398), resourceCulture);
    }
    
    internal static string ResourceString019() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021380), resourceCulture);
    }
    
    internal static string ResourceString020() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021433), resourceCulture);
    }
    
    internal static string ResourceString021() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021420), resourceCulture);
    }
    
    internal static string ResourceString022() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021597), resourceCulture);
    }
    
    internal static string ResourceString023() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021581), resourceCulture);
    }
    
    internal static string ResourceString024() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021618), resourceCulture);
    }
    
    internal static string ResourceString025() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021536), resourceCulture);
    }
    
    internal static string ResourceString026() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021506), resourceCulture);
    }
    
    internal static string ResourceString027() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021555), resourceCulture);
    }
    
    internal static string ResourceString028() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021552), resourceCulture);
    }
    
    internal static string ResourceString029() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021211), resourceCulture);
    }
    
    internal static string ResourceString030() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021192), resourceCulture);
    }
    
    internal static string ResourceString031() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021233), resourceCulture);
    }
    
    internal static string ResourceString032() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021217), resourceCulture);
    }
    
    internal static string ResourceString033() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021137), resourceCulture);
    }
    
    internal static string ResourceString034() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021122), resourceCulture);
    }
    
    internal static string ResourceString035() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021183), resourceCulture);
    }
    
    internal static string ResourceString036() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021163), resourceCulture);
    }
    
    internal static string ResourceString037() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021331), resourceCulture);
    }
    
    internal static string ResourceString038() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021360), resourceCulture);
    }
    
    internal static string ResourceString039() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021273), resourceCulture);
    }
    
    internal static string ResourceString040() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021256), resourceCulture);
    }
    
    internal static string ResourceString041() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574021297), resourceCulture);
    }
    
    internal static string ResourceString042() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019936), resourceCulture);
    }
    
    internal static string ResourceString043() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019915), resourceCulture);
    }
    
    internal static string ResourceString044() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019909), resourceCulture);
    }
    
    internal static string ResourceString045() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019960), resourceCulture);
    }
    
    internal static string ResourceString046() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019938), resourceCulture);
    }
    
    internal static string ResourceString047() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019859), resourceCulture);
    }
    
    internal static string ResourceString048() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019856), resourceCulture);
    }
    
    internal static string ResourceString049() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019897), resourceCulture);
    }
    
    internal static string ResourceString050() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019896), resourceCulture);
    }
    
    internal static string ResourceString051() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019887), resourceCulture);
    }
    
    internal static string ResourceString052() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020064), resourceCulture);
    }
    
    internal static string ResourceString053() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020042), resourceCulture);
    }
    
    internal static string ResourceString054() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020083), resourceCulture);
    }
    
    internal static string ResourceString055() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020080), resourceCulture);
    }
    
    internal static string ResourceString056() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019997), resourceCulture);
    }
    
    internal static string ResourceString057() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019975), resourceCulture);
    }
    
    internal static string ResourceString058() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020014), resourceCulture);
    }
    
    internal static string ResourceString059() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019672), resourceCulture);
    }
    
    internal static string ResourceString060() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019654), resourceCulture);
    }
    
    internal static string ResourceString061() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019693), resourceCulture);
    }
    
    internal static string ResourceString062() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019613), resourceCulture);
    }
    
    internal static string ResourceString063() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019598), resourceCulture);
    }
    
    internal static string ResourceString064() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019635), resourceCulture);
    }
    
    internal static string ResourceString065() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019631), resourceCulture);
    }
    
    internal static string ResourceString066() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019804), resourceCulture);
    }
    
    internal static string ResourceString067() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019788), resourceCulture);
    }
    
    internal static string ResourceString068() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019784), resourceCulture);
    }
    
    internal static string ResourceString069() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019828), resourceCulture);
    }
    
    internal static string ResourceString070() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019821), resourceCulture);
    }
    
    internal static string ResourceString071() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019721), resourceCulture);
    }
    
    internal static string ResourceString072() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574019763), resourceCulture);
    }
    
    internal static string ResourceString073() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020446), resourceCulture);
    }
    
    internal static string ResourceString074() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020429), resourceCulture);
    }
    
    internal static string ResourceString075() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020480), resourceCulture);
    }
    
    internal static string ResourceString076() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020451), resourceCulture);
    }
    
    internal static string ResourceString077() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020375), resourceCulture);
    }
    
    internal static string ResourceString078() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020412), resourceCulture);
    }
    
    internal static string ResourceString079() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020393), resourceCulture);
    }
    
    internal static string ResourceString080() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020576), resourceCulture);
    }
    
    internal static string ResourceString081() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020565), resourceCulture);
    }
    
    internal static string ResourceString082() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020546), resourceCulture);
    }
    
    internal static string ResourceString083() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020598), resourceCulture);
    }
    
    internal static string ResourceString084() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020507), resourceCulture);
    }
    
    internal static string ResourceString085() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020502), resourceCulture);
    }
    
    internal static string ResourceString086() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020488), resourceCulture);
    }
    
    internal static string ResourceString087() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020523), resourceCulture);
    }
    
    internal static string ResourceString088() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020179), resourceCulture);
    }
    
    internal static string ResourceString089() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-573977348), resourceCulture);
    }
    
    internal static string ResourceString090() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020217), resourceCulture);
    }
    
    internal static string ResourceString091() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020213), resourceCulture);
    }
    
    internal static string ResourceString092() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020128), resourceCulture);
    }
    
    internal static string ResourceString093() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020104), resourceCulture);
    }
    
    internal static string ResourceString094() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020157), resourceCulture);
    }
    
    internal static string ResourceString095() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020142), resourceCulture);
    }
    
    internal static string ResourceString096() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020306), resourceCulture);
    }
    
    internal static string ResourceString097() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020303), resourceCulture);
    }
    
    internal static string ResourceString098() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020347), resourceCulture);
    }
    
    internal static string ResourceString099() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020337), resourceCulture);
    }
    
    internal static string ResourceString100() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020324), resourceCulture);
    }
    
    internal static string ResourceString101() {
        return GetResourceManager().GetString(StringResolver.DecodeString(-574020244), resourceCulture);
    }
}
