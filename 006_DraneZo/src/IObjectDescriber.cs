/// <summary>
/// Produces an ObjectDescription for any object value.
/// </summary>
internal interface IObjectDescriber
{
    ObjectDescription Describe(object value);
}
