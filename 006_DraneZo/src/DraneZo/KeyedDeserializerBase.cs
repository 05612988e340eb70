/*
 * Deserializes an element, but when the value reports kind code 35 it resolves the value's symbol
 * through the subclass's resolver instead of using the base decoding.
 */
namespace DraneZo
{
    internal abstract class KeyedDeserializerBase : DeserializerBase
    {
        public abstract IResolver<Element3> GetResolver();

        public override Element3 __nf099708ae44ad5be1b2feeff(IChainedValue value, IAtomTable atoms)
        {
            bool flag = value.__n38fa17ae9d485dbca2b318ef() == 35;
            Element3 result;
            if (flag)
            {
                Element3 element = this.GetResolver().ahsh(value.GetSymbol());
                bool flag2 = element == null;
                if (flag2)
                {
                    // A symbol the resolver cannot match fails at once, rather than returning null
                    // or falling back to the base path.
                    throw ErrorFactory.afup(value.GetSymbol());
                }
                result = element;
            }
            else
            {
                result = base.__nf099708ae44ad5be1b2feeff(value, atoms);
            }
            return result;
        }
    }
}
