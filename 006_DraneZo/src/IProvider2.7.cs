/// <summary>
/// Single parameterless method supplying an IMapping.
/// </summary>
internal interface IProvider2
{IMapping Provide();
}
