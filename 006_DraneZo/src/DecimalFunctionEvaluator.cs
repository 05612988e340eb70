internal sealed partial class DecimalFunctionEvaluator : AttributeBinderBase {
    /// <summary>
    /// Runs once before first use and fixes the type that TargetType returns.
    /// </summary>
    static DecimalFunctionEvaluator() {
        DecimalFunctionEvaluator.targetType = typeof(DecimalHolder);
    }
    public override void RegisterArguments() {
        this.RegisterArgument(ResourceStrings.GetString(990261335), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
        this.RegisterArgument(ResourceStrings.GetString(990425675), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType() {
        return DecimalFunctionEvaluator.targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ModuleType() {
        return ElementSupport.Module;
    }
    /// <summary>
    /// Dispatches on the function name. The four getters return a value directly, the four setters
    /// update the holder and then take their result from the base evaluation, and any other name
    /// throws LookupException.
    /// </summary>
    protected override AttributeNode EvaluateFunction(string name, AttributeNode target, AttributeNode[] args) {
        DecimalHolder holder = (DecimalHolder)target.GetObject();
        if (name == ResourceStrings.GetString(990261319)) {
            if (holder == null) {
                return this.CreateNull();
            }
            // GetAmount().Value throws InvalidOperationException when the amount is unset. The
            // decimal-to-double cast can round, so 0.1m becomes the nearest double.
            return this.CreateNumber((double)holder.GetAmount().Value);
        }
        if (name == ResourceStrings.GetString(990857278)) {
            if (holder == null) {
                return this.CreateNull();
            }
            decimal amount = holder.GetAmount().Value;
            // Invariant formatting keeps the decimal's scale, so an amount of 1234.50m yields
            // "1234.50" in every culture.
            return this.CreateString(amount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (name == ResourceStrings.GetString(990261423)) {
            return this.CreateString(holder.GetFirstText());
        }
        if (name == ResourceStrings.GetString(990261379)) {
            return this.CreateString(holder.GetSecondText());
        }
        if (name == ResourceStrings.GetString(990261427)) {
            // The double-to-decimal cast throws OverflowException for NaN, for infinities and for
            // magnitudes above about 7.9e28.
            holder.SetAmount(new decimal?((decimal)args[0].ToNumber()));
        }
        else if (name == ResourceStrings.GetString(990857262)) {
            // NumberStyles.Any with the invariant culture accepts group separators, signs and
            // exponents, so "1,234.5" parses to 1234.5; unparseable text throws FormatException.
            holder.SetAmount(new decimal?(decimal.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        }
        else if (name == ResourceStrings.GetString(990261405)) {
            holder.SetFirstText(args[0].ToString());
        }
        else if (name == ResourceStrings.GetString(990261501)) {
            holder.SetSecondText(args[0].ToString());
        }
        else {
            throw new LookupException(ResourceStrings.GetString(990261487));
        }
        return base.EvaluateFunction(name, target, args);
    }
}
