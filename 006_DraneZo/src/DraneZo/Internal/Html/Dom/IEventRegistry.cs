/*
 * Extends IPropertyAccessor with registry operations: adding and removing sources, handlers,
 * captures, entries and bindings, plus dispatching, invoking, raising and emitting values, and
 * Clear, Reset and Flush. Some add and remove pairs use different parameter types, such as
 * Attach(hdv) with Detach(tzg), Register(dgh) with Unregister(eqp) and Bind(tvh) with Unbind(dci).
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IEventRegistry : IPropertyAccessor
    {
		void AddSource(isd source, bool flag);
		void RemoveSource(isd source);
		void Attach(hdv handler);
		void Detach(tzg handler);
		void Dispatch(object value);
		void Observe(xpi observer);
		void Invoke(object value);
		void Subscribe(object target, NodeList<object> nodes);
		void Unsubscribe(NodeList<object> nodes);
		void Register(dgh entry);
		void Unregister(eqp entry);
		void Bind(tvh binding);
		void Unbind(dci binding);
		void Raise(aark kind, object value, bool flag);
		void Clear();
		void Reset(NodeList<object> nodes);
		void SetNamed(string name, object value);
		void AddHandler(emf handler);
		void RemoveHandler(emf handler);
		void AddSegment(Segment2 segment);
		void SetCapture(smo capture);
		void RemoveCapture(smo capture);
		void Emit(aark kind, object value);
		void Flush();
    }
}
