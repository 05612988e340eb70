/// <summary>
/// Base class of overridable hooks for a processing pass. Every hook does nothing except Prepare,
/// which returns the given RepeatNode2 as a ResourceBase2 and ignores the line style, border and
/// index. Subclasses override only the steps they need.
/// </summary>
internal class ProcessorBase2
   {
      protected virtual void OnBegin(BaseNode node)
      {
      }
      protected virtual void OnEnd()
      {
      }

      protected virtual void OnItem(StyledElement2 element, int index, float value)
      {
      }

      protected virtual ResourceBase2 Prepare(RepeatNode2 node, LineStyle4 lineStyle, BorderSpec border, int index)
      {
         ResourceBase2 resource = node;
         return resource;
      }

      protected virtual void Adjust(ResourceBase2 resource, ref int value)
      {
      }

      protected virtual void OnSkip(StyledElement2 element)
      {
      }

      protected virtual void OnStep(int step)
      {
      }
   }
