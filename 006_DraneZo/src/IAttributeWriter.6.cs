/// <summary>
/// Writes a uint or ynj value to an apv target; overloads add swg options and an ozk format, and
/// WriteAttribute takes all four arguments.
/// </summary>
internal interface IAttributeWriter
{
    void Write(apv target, uint value);
    void Write(apv target, uint value, swg options);
    void Write(apv target, ynj value);
    void Write(apv target, ynj value, swg options);
    void Write(apv target, ynj value, ozk format, swg options);
    void WriteAttribute(apv target, ynj value, ozk format, swg options);

}
