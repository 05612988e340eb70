internal sealed partial class ExpressionBuilder : BuildableBase {
    /// <summary>
    /// Every method forwards to the builder's Target and returns this so calls can chain; text and
    /// values reach Target in the order the calls are made.
    /// </summary>
    internal sealed class ExpressionChain : BuilderContext.Builder<ExpressionBuilder> {
        public ExpressionBuilder.ExpressionChain AddText(string text) {
            Target.AddText(text);
            return this;
        }

        /// <summary>
        /// Resolves the value through the context ServiceLocator returns at call time, then goes
        /// through AddValue exactly like a value passed in directly.
        /// </summary>
        public ExpressionBuilder.ExpressionChain AddTyped<T>(byte code) {
            ServiceContext context = ServiceLocator.GetContext();
            return AddValue(context.Resolve<T>(code));
        }

        public ExpressionBuilder.ExpressionChain AddValue(Command value) {
            Target.AddValue(value);
            return this;
        }

        public ExpressionBuilder.ExpressionChain Deactivate() {
            Target.SetDeactivated(true);
            return this;
        }

        public ExpressionBuilder.ExpressionChain AddObject(object value) {
            Target.AddObject(value);
            return this;
        }
    }
}
