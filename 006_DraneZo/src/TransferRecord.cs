/*
 * Mutable record of ticks, name, size and payload. Each instance gets its own new TransferPayload,
 * while ticks and size start at 0 and name at null until set.
 */
using System.Collections.Immutable;
using System.Drawing.Imaging;

internal sealed class TransferRecord
{
private long ticks;

private string name = null;

private TransferPayload payload;

private long size = 0;

public TransferRecord() {
payload = new TransferPayload();
}
public long GetTicks() {
return ticks;
}
public void SetTicks(long value) {
ticks = value;
}
public string GetName() {
return name;
}
public void SetName(string value) {
name = value;
}
public TransferPayload GetPayload() {
return payload;
}
public void SetPayload(TransferPayload value) {
payload = value;
}
public long GetSize() {
return size;
}
public void SetSize(long value) {
size = value;
}}
