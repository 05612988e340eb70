/*
 * Creates a node for one field of an object: reads the field's value by reflection and wraps it in
 * a yvj with its type and two further settings.
 */
using System;
using System.Reflection;

internal sealed class NodeFactories : ngk
{
    /// <summary>
    /// Creates nodes for the value of a field.
    /// </summary>
    private sealed partial class FieldNodeFactory : kzy
    {
        private readonly FieldInfo field;
        private readonly qkb typeResolver;
        private Type declaredType;
        private int order;
        private glo options;

        public ayg CreateNode(object value)
        {
            var fieldVal = this.field.GetValue(value);
            // A non-null type from __n09083a5c41a1870166cd5732 wins; otherwise typeResolver picks
            // one from the field value and the __n18877cb8e4482abf0c22a9f7 result.
            var actualType = this.__n09083a5c41a1870166cd5732() != null ? this.__n09083a5c41a1870166cd5732() 
                : (this.typeResolver.__n6217ee1070b361b12ad0fa49(this.__n18877cb8e4482abf0c22a9f7(), fieldVal));
            var ret = new yvj(fieldVal, actualType, 
                this.__n18877cb8e4482abf0c22a9f7(), this.__n808e30eeeca9fcc97e109dea());
            return ret;
        }
    }
}
