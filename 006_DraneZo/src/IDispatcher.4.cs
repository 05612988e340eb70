/*
 * Generic contract whose operations each take an IScalarInfo and a context of type T0 as the last
 * argument, so one implementation can serve different context types.
 */
using System;

internal interface IDispatcher<T0>
{
    bool Accept(IScalarInfo info, T0 context);
    bool Match(IScalarInfo info, IScalarInfo other, T0 context);
    /// <summary>
    /// This overload compares against an IReflectionInfo instead of a second IScalarInfo.
    /// </summary>
    bool Match(IReflectionInfo reflectionInfo, IScalarInfo other, T0 context);
    void Unregister(IScalarInfo info, T0 context);
    void Map(IScalarInfo info, Type sourceType, Type targetType, T0 context);
    void Emit(IScalarInfo info, T0 context);
    void Cast(IScalarInfo info, Type targetType, T0 context);
    void Register(IScalarInfo info, T0 context);
}
