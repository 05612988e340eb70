/*
 * Seven options valued zero to six in declaration order.
 */
using System.Runtime.CompilerServices;

    internal enum OptionKind
    {
        Option0 = 0,
        Option1,
        Option2,
        Option3,
        Option4,
        Option5,
        Option6
    }
