/*
 * Named document session that can write itself to a stream, reset, take a snapshot, apply styles
 * and report whether it is dirty. It also takes a culture, keyed items, and handlers or
 * subscribers that can be bound and unbound.
 */
using System.Globalization;
using System.IO;

internal interface IDocumentSession
{
	string GetName();

	void WriteTo(Stream stream);

	void Reset();

	ISnapshot GetSnapshot();

	void Apply(IStyleApplier3 applier);

	bool IsDirty();

	void SetCulture(CultureInfo culture);

	void AddItem(IKeyedItem2 item);

	void Bind(Handler handler);

	void Subscribe(IEventSubscriber subscriber);

	void Subscribe(ISubscribable subscribable);

	void Unbind(Handler handler);
}
