/// <summary>
/// Integer-backed enum with nine members, Code0 to Code8, each valued at its own index.
/// </summary>
internal enum BlendKind : int
{
    Code0 = 0,
    Code1 = 1,
    Code2 = 2,
    Code3 = 3,
    Code4 = 4,
    Code5 = 5,
    Code6 = 6,
    Code7 = 7,
    Code8 = 8,
}
