/// <summary>
/// Holds forty-three public static string fields, each set from StringDecoder2.GetString with a
/// numeric id rather than from a literal. The values are computed when the type is first
/// initialized. The fields are neither readonly nor const, so any code can reassign them and later
/// readers see the new value. Creating an instance runs the base-class constructor and then the
/// empty Initialize hook, which leaves the static values untouched.
/// </summary>
internal sealed class ConfigKeys2 : DynamicMemberBase
{
    /// <summary>
    /// Static initializers run top to bottom, so GetString is called once per field in this order
    /// the first time the class is used. An exception from any of these calls surfaces as a
    /// TypeInitializationException on that first access.
    /// </summary>
    public static string ConfigNameOne = StringDecoder2.GetString(1580272275);

    public static string ConfigNameTwo = StringDecoder2.GetString(1580272367);

    public static string ConfigNameThree = StringDecoder2.GetString(1579367810);

    public static string ConfigNameFour = StringDecoder2.GetString(1579398223);

    public static string ConfigNameFive = StringDecoder2.GetString(1580714233);

    public static string ConfigNameSix = StringDecoder2.GetString(1580462755);

    public static string ConfigNameSeven = StringDecoder2.GetString(1580714838);

    /// <summary>
    /// Uses the same id as ConfigNameOne, so both fields come from identical GetString calls.
    /// Changing the id of one does not change the other.
    /// </summary>
    public static string ConfigNameEight = StringDecoder2.GetString(1580272275);

    public static string ConfigNameNine = StringDecoder2.GetString(1580713578);

    public static string ConfigNameTen = StringDecoder2.GetString(1579395682);

    public static string ConfigNameEleven = StringDecoder2.GetString(1579395950);

    public static string ConfigNameTwelve = StringDecoder2.GetString(1580713156);

    public static string ConfigNameThirteen = StringDecoder2.GetString(1580908770);

    public static string ConfigNameFourteen = StringDecoder2.GetString(1579398169);

    public static string ConfigNameFifteen = StringDecoder2.GetString(1580713751);

    public static string ConfigNameSixteen = StringDecoder2.GetString(1580718074);

    public static string ConfigNameSeventeen = StringDecoder2.GetString(1580275156);

    public static string ConfigNameEighteen = StringDecoder2.GetString(1580713986);

    public static string ConfigNameNineteen = StringDecoder2.GetString(1580465861);

    public static string ConfigNameTwenty = StringDecoder2.GetString(1579367516);

    public static string ConfigNameTwentyOne = StringDecoder2.GetString(1580713458);

    public static string ConfigNameTwentyTwo = StringDecoder2.GetString(1579367470);

    public static string ConfigNameTwentyThree = StringDecoder2.GetString(1580910132);

    public static string ConfigNameTwentyFour = StringDecoder2.GetString(1579367670);

    public static string ConfigNameTwentyFive = StringDecoder2.GetString(1580715843);

    public static string ConfigNameTwentySix = StringDecoder2.GetString(1579368258);

    public static string ConfigNameTwentySeven = StringDecoder2.GetString(1579368194);

    public static string ConfigNameTwentyEight = StringDecoder2.GetString(1579368409);

    public static string ConfigNameTwentyNine = StringDecoder2.GetString(1579368346);

    public static string ConfigNameThirty = StringDecoder2.GetString(1580714760);

    public static string ConfigNameThirtyOne = StringDecoder2.GetString(1580714339);

    public static string ConfigNameThirtyTwo = StringDecoder2.GetString(1579398305);

    public static string ConfigNameThirtyThree = StringDecoder2.GetString(1580726898);

    public static string ConfigNameThirtyFour = StringDecoder2.GetString(1580275290);

    public static string ConfigNameThirtyFive = StringDecoder2.GetString(1580275705);

    public static string ConfigNameThirtySix = StringDecoder2.GetString(1579398635);

    public static string ConfigNameThirtySeven = StringDecoder2.GetString(1579399064);

    public static string ConfigNameThirtyEight = StringDecoder2.GetString(1579398761);

    public static string ConfigNameThirtyNine = StringDecoder2.GetString(1579398712);

    public static string ConfigNameForty = StringDecoder2.GetString(1579398791);

    public static string ConfigNameFortyOne = StringDecoder2.GetString(1579397483);

    public static string ConfigNameFortyTwo = StringDecoder2.GetString(1579397581);

    public static string ConfigNameFortyThree = StringDecoder2.GetString(1579397506);

    /// <summary>
    /// Initialize is static and receives the new instance, but its body is empty. Construction
    /// therefore adds no state beyond what the base class sets up.
    /// </summary>
    public ConfigKeys2()
    {
        Initialize(this);
    }

    /// <summary>
    /// This is an empty hook. Because it is protected static on a sealed class, only code inside
    /// ConfigKeys2 can call it.
    /// </summary>
    protected static void Initialize(ConfigKeys2 a)
    {
    }
}
