/*
 * Supplies a provider that reports EntityModel as its element type and ModelRegistry.bpdz as its
 * backing type.
 */
namespace DraneZo.Facades
{
    using System;
    using DraneZo;
    using DraneZo.Annotations;
    internal sealed class TypeBindingProvider : ProviderBase2
    {
        /// <summary>
        /// Set once by the static constructor, before any instance is used.
        /// </summary>
        private static readonly Type elementType;

        static TypeBindingProvider()
        {
            elementType = typeof(EntityModel);
        }

        public override void Initialize()
        {
        }

        public override Type GetElementType()
        {
            return elementType;
        }

        protected override Type GetBackingType()
        {
            // Read on each call rather than cached.
            return ModelRegistry.bpdz;
        }
    }
}
