/*
 * Through reflection, replaces each public property value that implements ICloneable with its
 * clone.
 */
using System;
using System.Reflection;

internal sealed class PropertyCloner {

    public PropertyCloner() {
    }

    public static void CloneProperties(object target) {
        PropertyInfo[] properties = target.GetType().GetProperties();
        for (int i = 0; i < properties.Length; i++) {
            PropertyInfo propertyInfo = properties[i];
            object clone = null;
            object value = propertyInfo.GetValue(target, null);
            if (value is ICloneable) {
                clone = (value as ICloneable).Clone();
            }
            // Null values and non-cloneable values are left as they are, and a Clone that returns
            // null also leaves the old value.
            if (clone != null) {
                propertyInfo.SetValue(target, clone, null);
            }
        }
    }
}
