/*
 * Writes the lir type's optional metadata value under the name "metadata" before the base details.
 * It registers no names of its own.
 */
using System;
using System.Xml.Serialization;

    internal  sealed class MetadataSerializer : ElementMemberBase
    {
        static MetadataSerializer()
        {
            LirModelType = typeof(lir);
        }
        
        public override void RegisterNames()
        {
        }
        
        ///<summary>Gets the type of element for which this binder is designed.</summary>
        public override Type TargetType
        {
            get
            {
                return LirModelType;
            }
        }
        
        protected override Type FallbackType
        {
            get
            {
                return FunctionRegistry.ebgj;
            }
        }
        
        protected override void WriteDetails(ScriptValue context)
        {
            // The explicit cast throws InvalidCastException if the context holds an object that is
            // not a lir; a null value returns early and skips base.WriteDetails as well.
            var node = (lir)context.abcg();
            if (node == null)
                return;
            if(node.dcjw() != null)
                eyvv(context, "metadata", bmmt(node.dcjw(), node.dcjw().GetType()));
            base.WriteDetails(context);
        }
        
        private static readonly Type LirModelType;
    }
