/*
 * Exposes a DocumentElement's Version string as a single read-write binding named "version".
 */
using System;
using System.Xml.Serialization;

    internal  sealed class DocumentVersionMapping : BindingBase<DocumentElement>
    {
        
        public override string ElementName
        {
            get
            {
                return "version";
            }
        }
        
        public override string ElementNamespace
        {
            get
            {
                return "System.String";
            }
        }
        
        protected override void RegisterBindings(BindingContext<DocumentElement>.PropertyBuilder datac)
        {
			datac.fazh("version", ValueKind.ReadWrite, d => {
			return fazb(d.Version);
			}, (d, l) => {
			{
			    // ChangeType to string returns null for a null input and calls ToString on
			    // IConvertible values, so the number 3 is stored as "3".
			    d.Version = (string)Convert.ChangeType(l.abdk(), typeof(string));
			    }
			});
			
        }
    }
