/// <summary>
/// One parameterless Initialize method, returning nothing to check.
/// </summary>
internal interface IInitializable2
{void Initialize();
}
