/*
 * Named node with a boolean flag. It compares by content and writes itself to an ITextEmitter as a
 * single element carrying attributes.
 */
using System;

internal sealed class TaggedValue : LabeledNode2
{
		private string name;
		private bool isItalic;
        
        /// <summary>
        /// The name is mandatory: a null name throws NullReferenceException instead of
        /// ArgumentNullException.
        /// </summary>
        public TaggedValue(string name, bool isItalic)
        {
            if (name == null)
                throw new NullReferenceException(StringDecoder2.GetString(1579535227));

            this.name = name;
            this.isItalic = isItalic;
        }

        public string GetName()
        {
            return this.name;
        }

        public bool IsEnabled6()
        {
            return this.isItalic;
        }

        /// <summary>
        /// Equal only to another TaggedValue with an identical name (ordinal, case-sensitive) and
        /// the same flag. The label is not compared, and a null argument throws.
        /// </summary>
        public override bool ContentEquals(LabeledNode2 other)
        {
            if (other == null) throw new NullReferenceException(StringDecoder2.GetString(1579534486));
            if (!(other is TaggedValue))
                return false;

            TaggedValue f = (TaggedValue)other;
            if (!this.GetName().Equals(f.GetName())) return false;
            if (this.IsEnabled6() != f.IsEnabled6()) return false;
            return true;
        }

        public override string GetDescription()
        {
            return StringDecoder2.GetString(1579535132) + ColorKeyRegistry.NameKeyF.GetLocalName();
        }

        public override void Visit(ITextEmitter dataStore)
        {
            // Attributes are added in this order: the label only when one is set, the name always,
            // and the flag attribute only when it is true, so a false flag writes nothing.
            var ss = new RecordTable();

            if(this.HasLabel())
            {
                ss.Add(null, StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1580718051), StringDecoder2.GetString(1579568415), this.GetLabel());
            }

            ss.Add(null, StringDecoder2.GetString(1580436818), StringDecoder2.GetString(1580436818), StringDecoder2.GetString(1579568415), this.GetName());

            if (this.IsEnabled6()) 
            {
                ss.Add(null, StringDecoder2.GetString(1580656953), StringDecoder2.GetString(1580656953), StringDecoder2.GetString(1579568415), StringDecoder2.GetString(1580650739));
            }

            // Opens the element with the attribute table, then calls OnProcessingInstruction with
            // the same namespace and names.
            dataStore.OnElementStart(ColorKeyRegistry.NameKeyF.GetNamespaceUri(), ColorKeyRegistry.NameKeyF.GetLocalName(), ColorKeyRegistry.NameKeyF.GetQualifiedName(), ss);
            dataStore.OnProcessingInstruction(ColorKeyRegistry.NameKeyF.GetNamespaceUri(), ColorKeyRegistry.NameKeyF.GetLocalName(), ColorKeyRegistry.NameKeyF.GetQualifiedName());
        }
}
