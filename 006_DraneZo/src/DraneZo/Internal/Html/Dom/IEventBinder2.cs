/*
 * Extends vsl with attach, detach, subscribe and bind calls that all take a target object and end
 * with an IGlyphMetrics. Variants address the target directly, by name, or by name and index;
 * BindValue adds a value and BindFlag a bool. Only Attach, AttachNamed and Subscribe have matching
 * removal methods.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IEventBinder2 : vsl
	{
		void Attach(object target, IGlyphMetrics metrics);
		void Detach(object target, IGlyphMetrics metrics);
		void AttachNamed(object target, string name, IGlyphMetrics metrics);
		void DetachNamed(object target, string name, IGlyphMetrics metrics);
		void Subscribe(object target, IGlyphMetrics metrics);
		void Unsubscribe(object target, IGlyphMetrics metrics);
		void AttachIndexed(object target, string name, int index, IGlyphMetrics metrics);
		void Bind(object target, IGlyphMetrics metrics);
		void BindNamed(object target, string name, IGlyphMetrics metrics);
		void BindIndexed(object target, string name, int index, IGlyphMetrics metrics);
		void BindValue(object target, string name, object value, int index, IGlyphMetrics metrics);
		void BindFlag(object target, string name, bool flag, IGlyphMetrics metrics);
	}
}
