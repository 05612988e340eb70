/*
 * Binds lb to element "target" with no properties: RegisterBindings is empty, so the mapping
 * contributes only its element name and namespace string.
 */
using System;
using System.Xml.Serialization;

    internal  sealed class NullMapping : BindingBase<lb>
    {
        
        public override string ElementName
        {
            get
            {
                return "target";
            }
        }
        
        public override string ElementNamespace
        {
            get
            {
                return "DraneZo.PreserveAspectRatio, DraneZo, Version=19.3.0.0, Culture=neutral, PublicKeyToken=716fcc553a201e56";
            }
        }
        
        protected override void RegisterBindings(BindingContext<lb>.PropertyBuilder datac)
        {
			
			
		}
    }
