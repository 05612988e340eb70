/*
 * Reports a kind of zero to any caller asking for Kind.
 */
using System.Runtime.CompilerServices;
internal sealed class DefaultKindProvider2:ivr{[SpecialName]public override kbv Kind(){return 0;}}
