/*
 * Script value accessor whose generic Resolve is declared new, so it hides any inherited member
 * with the same signature. It also adds IsEmpty and GetRank.
 */
using System;
internal interface IResolver2 : IScriptValueAccessor, fyg
{
    new global::System.Object Resolve<T_c>();
    bool IsEmpty();
    int GetRank();
}
