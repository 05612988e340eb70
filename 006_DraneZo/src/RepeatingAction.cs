internal sealed class RepeatingAction : NotifierBase {
    private readonly bool incrementCount;

    public RepeatingAction(bool increment) {
        incrementCount = increment;
    }

    public override bool Accept(StreamContext context)
    {
        return context.GetContext().GetToken() == Config2.Tokens.Token01;
    }

    public override void Process(StreamContext context) {
        ResourceContext3 state = context.GetScope().GetState();
        // A max count of -1 means no limit; at or past the limit the flow stops before counting or
        // dispatch.
        if (state.GetMetadata().GetMaxCount() != -1) {
            if (state.GetItemCount() >= state.GetMetadata().GetMaxCount()) {
                context.GetContext().GetFlow().Stop();
                return;
            }
        }

        // The count rises before dispatch, so handlers already see the new value.
        if (incrementCount) {
            int count = state.GetItemCount();
            state.SetItemCount(count + 1);
        }

        Dispatch(context);
    }
}
