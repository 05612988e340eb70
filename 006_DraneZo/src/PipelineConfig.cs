/*
 * Provides a fluent builder over a PipelineConfig target. Command values are added or removed
 * directly or resolved by code, and the target can be frozen. Typed getter and setter delegates
 * are wrapped as untyped accessors, and named entries are added as report builders. Every method
 * returns this, so calls chain.
 */
using System;

internal sealed partial class PipelineConfig : BuildableBase {
    internal sealed class PipelineBuilder : BuilderContext.Builder<PipelineConfig> {
        public PipelineConfig.PipelineBuilder AddText(String text) {
            Target.AddText(text);
            return this;
        }

        public PipelineConfig.PipelineBuilder AddTypedValue<T>(byte code) {
            // Resolves through the context ServiceLocator gives at call time, then delegates to
            // AddValue; RemoveTypedValue does the same for RemoveValue.
            ServiceContext context = ServiceLocator.GetContext();
            return AddValue(context.Resolve<T>(code));
        }

        public PipelineConfig.PipelineBuilder AddValue(Command value) {
            Target.AddValue(value);
            return this;
        }

        public PipelineConfig.PipelineBuilder RemoveTypedValue<T>(byte code) {
            ServiceContext context = ServiceLocator.GetContext();
            return RemoveValue(context.Resolve<T>(code));
        }

        public PipelineConfig.PipelineBuilder RemoveValue(Command value) {
            Target.RemoveValue(value);
            return this;
        }

        public PipelineConfig.PipelineBuilder Freeze() {
            Target.SetFrozen(true);
            return this;
        }

        public PipelineConfig.PipelineBuilder BindGetter<T, TValue>(Func<T, TValue> getter) {
            // Wraps the getter in an accessor that casts the instance to T and ignores the
            // argument array; a wrong instance type throws InvalidCastException when the accessor
            // runs. Any earlier setter stays in place.
            Target.SetGetter(new MethodAccessor(new Func<Object, Object[], Object>((instance, args) => getter((T)instance))));
            return this;
        }

        public PipelineConfig.PipelineBuilder BindGetterSetter<T, TValue>(Func<T, TValue> getter, Action<T, TValue> setter) {
            Target.SetGetter(new MethodAccessor(new Func<Object, Object[], Object>((instance, args) => getter((T)instance))));
            // The setter takes the new value from args[0] and casts it to TValue; a boxed value
            // type must match TValue exactly to unbox.
            Target.SetSetter(new MethodAccessor(new Action<Object, Object[]>((instance, args) => setter((T)instance, (TValue)args[0]))));
            return this;
        }

        public PipelineConfig.PipelineBuilder BindGetter<T, TIndex, TValue>(Func<T, TIndex, TValue> getter) {
            Target.SetGetter(new MethodAccessor(new Func<Object, Object[], Object>((instance, args) => getter((T)instance, (TIndex)args[0]))));
            return this;
        }

        public PipelineConfig.PipelineBuilder BindGetterSetter<T, TIndex, TValue>(Func<T, TIndex, TValue> getter, Action<T, TIndex, TValue> setter) {
            Target.SetGetter(new MethodAccessor(new Func<Object, Object[], Object>((instance, args) => getter((T)instance, (TIndex)args[0]))));
            // For indexed members args[0] is the index and args[1] the value; for example, setting
            // item 3 to 7 needs args { 3, 7 }.
            Target.SetSetter(new MethodAccessor(new Action<Object, Object[]>((instance, args) => setter((T)instance, (TIndex)args[0], (TValue)args[1]))));
            return this;
        }

        public PipelineConfig.PipelineBuilder AddEntry(String name, Command value) {
            // The lambda captures name and value; the step names the report and adds the value as
            // its item.
            Target.GetEntries().Add(new ReportBuilder(new Action<ReportBuilder.ReportBuilderStep>(step => step.WithName(name).AddItem(value))));
            return this;
        }
    }
}
