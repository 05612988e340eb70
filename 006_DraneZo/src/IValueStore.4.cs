/*
 * A value store that extends Context3. It reads values and slots by index, formats a value with a
 * format object, and stores a ranged value with state. It also has a strict switch.
 */
using System.ComponentModel.Design;

internal interface IValueStore : Context3
{
    object GetValueAt(int index);
    
    object GetValue();
    
    IGradientFactory GetSchema();
    
    IObjectTree GetCodec();

    void SetStrict(bool strict);
    
    object GetSlot(int index);
    
    string Format(object value, object format);
    void Store(object value, int offset, int count, object state);
}
