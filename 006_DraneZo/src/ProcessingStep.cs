using System;using DraneZo; internal sealed class ProcessingStep:GuardedOperation{protected override void Execute(){GetState().SetShadow(GetContext()as BoundingBox3);}}
