/*
 * Abstract emitter for struct values with three Emit overloads: value alone, with one property, or
 * with a property array.
 */
using System.Collections.Generic;

internal abstract class ValueEmitter<T> : EncryptionSettingsBase  where T : struct {
  public abstract void Emit ( T value ) ; 
  public abstract void Emit ( T value, KeyValuePair<string, object> property ) ; 
  public abstract void Emit ( T value, KeyValuePair<string, object>[] properties ) ; 
}
