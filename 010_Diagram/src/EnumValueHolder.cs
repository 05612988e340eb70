//Holds an optional enumeration value.
internal sealed class EnumValueHolder : PropertyValue
{
    //Holds the enumeration value.
    private System.Enum value;

    //Initializes a new instance.
    public EnumValueHolder() : base(19)
    {
    }

    //Initializes a new instance.
    //
    //  The enumeration value.
    public EnumValueHolder(System.Enum value) : this()
    {
        // A null value falls back to the default member with value 0, so the field is never null
        // after this constructor.
        this.value = value ?? (System.Enum)EnumValueHolder.DefaultEnumKey.Value;
    }

    //Defines the default enumeration value.
    private enum DefaultEnumKey
    {
        //Default value with no options set.
        Value = 0
    }
}
