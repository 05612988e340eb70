/*
 * Resettable store of three independent boolean flags, each with a getter and setter, for
 * reference-type T.
 */
namespace DraneZo
{
    internal interface IFlagStore<T> : IResettable2<T> where T : class
    {
        bool GetFlagOne();

        void SetFlagOne(bool value);

        bool GetFlagTwo();

        void SetFlagTwo(bool value);

        bool GetFlagThree();

        void SetFlagThree(bool value);
    }
}
