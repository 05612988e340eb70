internal interface ILabelled
{
    /// <summary>
    /// Because the return type is a string, null is a legal result.
    /// </summary>
    string GetLabel();
}
