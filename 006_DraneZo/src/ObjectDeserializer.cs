/*
 * Turns text into objects through a resolver that is fixed at creation and must be non-null. Every
 * overload ends in Deserialize(DeserializeContext, Type). Strings go through a StringReader that
 * is disposed afterwards, readers are wrapped in a ufl, and the type defaults to object when none
 * is given.
 */
using System;
using System.IO;

internal sealed partial class ObjectDeserializer : IDeserializer {
	private readonly IValueResolver resolver;

	private ObjectDeserializer(IValueResolver A_1) {
		if (A_1 == null) {
			throw new ArgumentNullException(StringTable5.Lookup(-843748424));
		}
		resolver = A_1;
	}

	public static ObjectDeserializer Create(IValueResolver A_0) {
		return new ObjectDeserializer(A_0);
	}

	public object Deserialize(TextReader A_1) {
		return Deserialize(A_1, typeof(object));
	}

	public object Deserialize(string A_1, Type A_2) {
		using (StringReader reader = new StringReader(A_1)) {
			return Deserialize((TextReader)reader, A_2);
		}
	}

	public object Deserialize(TextReader A_1, Type A_2) {
		return Deserialize((DeserializeContext)new ufl(A_1), A_2);
	}

	/// <summary>
	/// The result is cast to T, so a result of another type throws.
	/// </summary>
	public T Deserialize<T>(DeserializeContext A_1) {
		return (T)Deserialize(A_1, typeof(T));
	}

	public object Deserialize(DeserializeContext A_1) {
		return Deserialize(A_1, typeof(object));
	}
}
