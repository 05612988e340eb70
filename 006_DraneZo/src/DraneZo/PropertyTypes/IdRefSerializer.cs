/*
 * Pops an offset provider and a document node from the action context and registers the node's id
 * at the provider's offset in the reference table.
 */
using System;
namespace DraneZo.PropertyTypes
{
	[System.Serializable]
	internal sealed class IdRefSerializer : ValueSerializerBase
	{
		bool initialized = false;
		public IdRefSerializer() : base() 
		{
			if (!initialized)
			{
				InitializeArgumentTypes();
				initialized = true;
			}
		}
		public IdRefSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		public override string GetTypeKey()
		{
			return StringTable2.GetString2(-1500189320);
		}
		private void InitializeArgumentTypes()
		{
			this.argumentTypes = new Type[] { typeof(DocumentNode), typeof(OffsetProvider) };
		}
		public override bool DeserializeReference(ActionContext context)
		{
			// Popped before the node, so the offset provider must be the later of the two values
			// placed on the context.
			OffsetProvider offsetProvider = context.PopOffsetProvider();
			DocumentNode node = context.PopNode();
			context.GetReferenceTable().Register(node.GetId(), offsetProvider.GetOffset());
			return true;
		}
	}
}
