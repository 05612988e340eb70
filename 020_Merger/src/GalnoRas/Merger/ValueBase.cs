using System;

namespace GalnoRas.Merger {
    abstract class ValueBase {
        private System.Type type;
        public abstract object GetBoxedValue();
        public abstract void SetValue(object value);
        public abstract int GetPropertyType();
        public abstract ValueBase MergeFrom(ValueBase dest);
        public abstract ValueBase Clone();
        protected ValueBase() { }
        public System.Type GetValueType() { return type; }
        public void SetValueType(System.Type value) { type = value; }
    }
}
