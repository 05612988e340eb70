/*
 * Pops two dispatchers from the action context, links them in the document's object graph and
 * gives the target the source's current target.
 */
using System;
namespace DraneZo.PropertyTypes
{
	[System.Serializable]
	internal sealed class ObjectLinkSerializer : SerializerBase
	{
		bool initialized = false;
		public ObjectLinkSerializer() : base() 
		{
			if (!initialized)
			{
				InitializeArgumentTypes();
				initialized = true;
			}
		}
		public ObjectLinkSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}
		public override string GetTypeKey()
		{
			return StringTable2.GetString2(-1499505149);
		}
		private void InitializeArgumentTypes()
		{
			this.argumentTypes = new Type[] { typeof(Dispatcher), typeof(Dispatcher) };
		}
		public override bool DeserializeEntry(ActionContext context)
		{
			// The target comes off first, so it is the later-placed dispatcher; swapping these
			// pops would reverse the link's direction.
			Dispatcher target = context.PopDispatcher();
			Dispatcher source = context.PopDispatcher();
			ObjectGraph graph = context.GetDocument().GetObjectGraph();
			graph.Link(source, target);
			target.SetTarget(source.GetTarget());
			return true;
		}
	}
}
