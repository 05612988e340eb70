/*
 * An EcKeyBase subtype whose three constructors pass a BlockSource, or an identifier with a point
 * or a BigInteger, straight to the base.
 */
namespace Aspose.Cells
{
    internal sealed class ParameterSet : EcKeyBase
    {
        protected internal ParameterSet(BlockSource source) : base(source) { }

        public ParameterSet(ObjectIdentifier id, IPoint point) : base(id, point) { }

        public ParameterSet(ObjectIdentifier id, Org.BouncyCastle.Math.BigInteger value) : base(id, value) { }
    }
}
