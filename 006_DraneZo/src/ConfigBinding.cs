/*
 * Holds an AnchorValue given at construction and a separate enabled flag that starts false. The
 * constructor throws ArgumentNullException when baseObject.fycs() returns true.
 */
using System;

internal sealed class ConfigBinding : ProviderBase2
{
        private AnchorValue settings;
        private bool enabled;

        public ConfigBinding(IBindingInfo evalContext, AnchorValue baseObject)
          : base(evalContext)
        {
            if (baseObject.fycs())
                throw new ArgumentNullException(StringDecoder2.GetString(1579433818));
            SetSettings(baseObject);
        }

        internal AnchorValue GetSettings() => this.settings;

        private void SetSettings(AnchorValue value) => this.settings = value;

        internal bool IsEnabled() => this.enabled;

        internal void SetEnabled(bool value) => this.enabled = value;
}
