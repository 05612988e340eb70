/// <summary>
/// Represents a named resource in a ResourceScope that also carries a fallback language and a
/// Binding, and hands itself to arkn().crzh at the end of construction. GetLanguage accepts the
/// base language if arkn().cdzw approves it, otherwise a non-empty, approved fallback.
/// </summary>
internal class NamedElement<T0> : ResolvableBase<ResourceScope, T0>, ILocaleInfo
    {
        private string fallbackLanguage;
        
        private Binding binding;
        
        protected NamedElement(ResourceScope scope, string name, string language, string fallbackLanguage, Binding binding) : 
                base(scope, name, language)
        {
            this.fallbackLanguage = fallbackLanguage;
            this.binding = binding;
            // Runs after both fields are assigned, so crzh receives a fully initialised instance.
            this.arkn().crzh(this);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public override string GetLanguage()
        {
            string text = base.GetLanguage();
            if (this.arkn().cdzw(text))
            {
                return text;
            }
            if ((string.IsNullOrEmpty(this.fallbackLanguage) == false))
            {
                if (this.arkn().cdzw(this.fallbackLanguage))
                {
                    return this.fallbackLanguage;
                }
            }
            // If neither value passes cdzw, the base language is still returned rather than null.
            return text;
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual string GetRegion()
        {
            return this.__n892a73e148592e8491ee3f7c();
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Binding GetCulture()
        {
            // Returns the constructor's Binding unchanged.
            return this.binding;
        }
    }
