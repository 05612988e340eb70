/// <summary>
/// Extension methods that run the functions held by a Pipeline2, either folding them into one value
/// or calling each one separately and collecting the results in a list. The folding methods use the
/// sequence from dvkj() and feed each function's output into the next. The list methods cast the
/// pipeline itself to a sequence of functions, so Pipeline2 must be enumerable as such or the cast
/// throws. Nested helper classes supply the delegates, and the two caches keep one delegate per
/// type argument for reuse.
/// </summary>
internal static class ComponentPipeline
{
    public static TComponent AggregateComponents<TComponent>(
        this Pipeline2<TComponent, TComponent> a,
        TComponent b
    )
    {
        // Folds in enumeration order: with seed s and functions f1, f2 the result is f2(f1(s)); an
        // empty sequence returns the seed unchanged.
        System.Collections.Generic.IEnumerable<System.Func<TComponent, TComponent>> c = a.dvkj();
        TComponent d = b;
        // The compose delegate is created on first use for each TComponent and stored in the
        // generic cache, so later calls allocate no new delegate.
        System.Func<
            TComponent,
            System.Func<TComponent, TComponent>,
            TComponent
        > e = ComponentPipeline.ComposeCache<TComponent>.ComposeDelegate ??= new System.Func<
            TComponent,
            System.Func<TComponent, TComponent>,
            TComponent
        >(ComponentPipeline.ComposeCache<TComponent>.Instance.Apply);
        return System.Linq.Enumerable.Aggregate<
            System.Func<TComponent, TComponent>,
            TComponent
        >(c, d, e);
    }

    public static TComponent AggregateWithArgument<TArgument, TComponent>(
        this Pipeline2<TArgument, TComponent> a,
        TComponent b,
        System.Func<TComponent, TArgument> c
    )
    {
        // Each step maps the running value through Projector to a TArgument before calling the
        // next function, so seed s with f1, f2 gives f2(c(f1(c(s)))).
        ComponentPipeline.ProjectionBinder<TArgument, TComponent> binder = new ComponentPipeline.ProjectionBinder<TArgument, TComponent>();
        binder.Projector = c;
        return System.Linq.Enumerable.Aggregate<
            System.Func<TArgument, TComponent>,
            TComponent
        >(
            a.dvkj(),
            b,
            new System.Func<
                TComponent,
                System.Func<TArgument, TComponent>,
                TComponent
            >(binder.Combine)
        );
    }

    public static System.Collections.Generic.List<TComponent> ToComponentList<TComponent>(
        this Pipeline2<ComponentContext, TComponent> a
    )
    {
        // Every function is called with default(ComponentContext), and the results keep the
        // pipeline's order; an empty pipeline gives an empty list.
        return System.Linq.Enumerable.ToList<TComponent>(
            System.Linq.Enumerable.Select<
                System.Func<ComponentContext, TComponent>,
                TComponent
            >(
                (
                    System.Collections.Generic.IEnumerable<
                        System.Func<ComponentContext, TComponent>
                    >
                )a,
                ComponentPipeline.DefaultSelectorCache<TComponent>.SelectDelegate ??= new System.Func<
                    System.Func<ComponentContext, TComponent>,
                    TComponent
                >(ComponentPipeline.DefaultSelectorCache<TComponent>.Instance.Select)
            )
        );
    }

    public static System.Collections.Generic.List<TComponent> ToArgumentList<
        TArgument,
        TComponent
    >(this Pipeline2<TArgument, TComponent> a, TArgument b)
    {
        // Unlike ToComponentList, every function receives the same supplied argument b.
        ComponentPipeline.ArgumentBinder<TArgument, TComponent> binder = new ComponentPipeline.ArgumentBinder<
            TArgument,
            TComponent
        >();
        binder.Argument = b;
        return System.Linq.Enumerable.ToList<TComponent>(
            System.Linq.Enumerable.Select<
                System.Func<TArgument, TComponent>,
                TComponent
            >(
                (
                    System.Collections.Generic.IEnumerable<
                        System.Func<TArgument, TComponent>
                    >
                )a,
                new System.Func<
                    System.Func<TArgument, TComponent>,
                    TComponent
                >(binder.ApplyTo)
            )
        );
    }

    [System.Serializable]
    private sealed class ComposeCache<T0>
    {
        public static readonly ComponentPipeline.ComposeCache<T0> Instance = new ComponentPipeline.ComposeCache<T0>();

        /// <summary>
        /// Filled lazily by AggregateComponents; stays null until the first call for T0.
        /// </summary>
        public static System.Func<T0, System.Func<T0, T0>, T0> ComposeDelegate;

        internal T0 Apply(T0 a, System.Func<T0, T0> b)
        {
            return b.Invoke(a);
        }
    }

    private sealed class ArgumentBinder<T0, T1>
    {
        public T0 Argument;

        internal T1 ApplyTo(System.Func<T0, T1> a)
        {
            return a.Invoke(this.Argument);
        }
    }

    private sealed class ProjectionBinder<T0, T1>
    {
        public System.Func<T1, T0> Projector;

        internal T1 Combine(T1 a, System.Func<T0, T1> b)
        {
            return b.Invoke(this.Projector(a));
        }
    }

    [System.Serializable]
    private sealed class DefaultSelectorCache<T0>
    {
        public static readonly ComponentPipeline.DefaultSelectorCache<T0> Instance = new ComponentPipeline.DefaultSelectorCache<T0>();

        public static System.Func<System.Func<ComponentContext, T0>, T0> SelectDelegate;

        internal T0 Select(System.Func<ComponentContext, T0> a)
        {
            return a.Invoke(default(ComponentContext));
        }
    }
}
