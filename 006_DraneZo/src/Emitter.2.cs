/// <summary>
/// Base for emitters that write one RecordEntry per Emit call, deriving from jaz.
/// </summary>
internal abstract class Emitter : jaz {
  internal abstract void Emit(RecordEntry entry);
}
