using System;



internal sealed partial class ScalarFunctionLibrary : RegistrationBase
{
    static ScalarFunctionLibrary()
    {
        cdeb = typeof(hwn);
    }

    public override void RegisterFunctions()
    {
        // Registers three of the names for read and write access.
        this.anfa("text_callback_1", AccessLevel.ReadWrite);
        this.anfa("text_removed_1", AccessLevel.ReadWrite);
        this.anfa("text_actualtext_1", AccessLevel.ReadWrite);
    }

    /// <summary>
    /// The type of the element.
    /// </summary>
    /// <returns>Returns the type of the element.</returns>
    public override Type DescriptorType()
    {
        return cdeb;
    }

    /// <summary>
    /// Type of static required by element.
    /// </summary>
    /// <returns>Returns the type of static required by element.</returns>
    protected override Type ResultType()
    {
        // Results use the same host binding type as the other library.
        return HostObjectBinding.hdkType;
    }
}
