/*
 * Abstract IFieldBase base whose virtual Name property reads and writes a private field;
 * subclasses may override Name.
 */
using Galnoras.Assembly.Interfaces;

namespace Galnoras.Assembly
{
    public abstract class FieldBase : IFieldBase
    {
        private string _name;

        protected FieldBase() { }


        public virtual string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
    }
}
