/*
 * Maps a list of parameter types to a closed generic delegate type whose shape is void-returning,
 * choosing the generic definition by how many parameters there are (zero to nine). It also
 * declares value-returning counterparts, where the last type argument is the return type. A small
 * mutable class pairs a string label with a Type.
 */
using System;

internal sealed partial class IlInterpreter
{
    private static partial class DelegateFactory
    {
        /// <summary>
        /// Picks the definition whose generic arity equals the array length, then closes it with
        /// the array elements in order. For example, {typeof(int), typeof(string)} gives
        /// TwoArgAction&lt;int, string&gt;. Callers must handle a null result for ten or more
        /// parameters. MakeGenericType rejects elements that cannot be type arguments, such as
        /// by-ref or pointer types.
        /// </summary>
        private static System.Type GetDelegateType(System.Type[] parameterTypes)
        {
            switch (parameterTypes.Length)
            {
                // An empty array needs the non-generic delegate, because there are no type
                // arguments to pass to MakeGenericType.
                case 0:
                    return typeof(IlInterpreter.DelegateFactory.ParameterlessAction);
                case 1:
                    return typeof(IlInterpreter.DelegateFactory.OneArgAction<>).MakeGenericType(parameterTypes);
                case 2:
                    return typeof(IlInterpreter.DelegateFactory.TwoArgAction<,>).MakeGenericType(parameterTypes);
                case 3:
                    return typeof(IlInterpreter.DelegateFactory.ThreeArgAction<,,>).MakeGenericType(parameterTypes);
                case 4:
                    return typeof(IlInterpreter.DelegateFactory.FourArgAction<,,,>).MakeGenericType(parameterTypes);
                case 5:
                    return typeof(IlInterpreter.DelegateFactory.FiveArgAction<,,,,>).MakeGenericType(parameterTypes);
                case 6:
                    return typeof(IlInterpreter.DelegateFactory.SixArgAction<,,,,,>).MakeGenericType(parameterTypes);
                case 7:
                    return typeof(IlInterpreter.DelegateFactory.SevenArgAction<,,,,,,>).MakeGenericType(parameterTypes);
                case 8:
                    return typeof(IlInterpreter.DelegateFactory.EightArgAction<,,,,,,,>).MakeGenericType(parameterTypes);
                case 9:
                    return typeof(IlInterpreter.DelegateFactory.NineArgAction<,,,,,,,,>).MakeGenericType(parameterTypes);
                // Arities above nine have no matching definition, so the method returns null
                // instead of throwing.
                default:
                    return null;
            }
        }


        /// <summary>
        /// In the Func-style delegates the final type parameter is the return type. Inputs are
        /// contravariant and the output is covariant, so an OneArgFunc&lt;object, string&gt; can be
        /// assigned to an OneArgFunc&lt;string, object&gt;.
        /// </summary>
        internal delegate T9 NineArgFunc<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate T5 FiveArgFunc<in T0, in T1, in T2, in T3, in T4, out T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate T7 SevenArgFunc<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        /// <summary>
        /// The Action-style delegates are the ones GetDelegateType returns. Each has exactly as
        /// many contravariant type parameters as invocation parameters.
        /// </summary>
        internal delegate void OneArgAction<in T0>(T0 p0);

        internal delegate T0 ParameterlessFunc<out T0>();

        internal delegate void ThreeArgAction<in T0, in T1, in T2>(T0 p0, T1 p1, T2 p2);

        internal delegate T1 OneArgFunc<in T0, out T1>(T0 p0);

        internal delegate void FourArgAction<in T0, in T1, in T2, in T3>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void ParameterlessAction();

        internal delegate void EightArgAction<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate T4 FourArgFunc<in T0, in T1, in T2, in T3, out T4>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void FiveArgAction<in T0, in T1, in T2, in T3, in T4>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate T6 SixArgFunc<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T2 TwoArgFunc<in T0, in T1, out T2>(T0 p0, T1 p1);

        internal delegate T3 ThreeArgFunc<in T0, in T1, in T2, out T3>(T0 p0, T1 p1, T2 p2);

        internal delegate void NineArgAction<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate void TwoArgAction<in T0, in T1>(T0 p0, T1 p1);

        internal delegate void SixArgAction<in T0, in T1, in T2, in T3, in T4, in T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T8 EightArgFunc<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate void SevenArgAction<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);
    }

    /// <summary>
    /// Both fields stay null until their setters are called. The getters return the stored values
    /// unchanged, with no validation.
    /// </summary>
    private sealed class TypeBinding
    {
        private string label;
        private System.Type targetType;

        public string GetLabel()
        {
            return label;
        }

        public void SetLabel(string value) => label = value;

        public System.Type GetTargetType()
        {
            return targetType;
        }

        public void SetTargetType(System.Type value) => targetType = value;
    }
}
