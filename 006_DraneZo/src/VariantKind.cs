/// <summary>
/// Seven options numbered 0 to 6 with no gaps; Option0 is the default value.
/// </summary>
enum VariantKind
{
    Option0 = 0,
    Option1 = 1,
    Option2 = 2,
    Option3 = 3,
    Option4 = 4,
    Option5 = 5,
    Option6 = 6
}
