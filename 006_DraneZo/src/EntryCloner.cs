/*
 * Copies the current binding table into a new table owned by the context's owner, pushes the copy,
 * and always reports success.
 */
using DraneZo;
using System;
using System.Drawing.Imaging;
using DraneZo.Drawing;
using System.Security.Cryptography.X509Certificates;

[Serializable]
internal sealed class EntryCloner : StyleSynchronizer {
	public override string GetKindName() {
		return StringDecoder2.GetString(1580234760);
	}
	public override bool Process(ExecutionContext context) {
		ConfigTable source = context.GetBindingTable().GetCurrent();
		ConfigTable copy = new ConfigTable(context.GetOwner());
		foreach (ProtocolMessage key in source.GetKeys()) {
			// Keys are reused as they are; only the values are replaced by their Clone results.
			copy.SetEntry(key, (ProtocolMessage)source.GetItem(key).Clone());
		}
		context.Push(copy);
		return true;
	}
}
