/*
 * Writes an attribute instruction through the context's emitter. EmitInstruction switches the
 * context to attribute output and emits an opening string. WriteAttributes then emits the name, an
 * optional namespace and a closing string before ending the instruction. The name goes through the
 * namespace map's aliases only when the element has a name attribute and the map reports aliases;
 * otherwise the raw attribute value is emitted. Both overrides return false.
 */
using System;

internal sealed class AttributeWriter : RuleBase
{
    public override bool EmitInstruction(Element2 element, RuleContext context)
    {
        context.SetOutputKind(OutputKind.Attribute);
        context.GetEmitter().Emit(context, StringTable.GetString(391519902));
        return false;
    }

    public override bool WriteAttributes(Element2 element, RuleContext context)
    {
        if (ElementUtil.HasAttribute(element, ElementNames.Attributes.Name))
        {
            if (context.GetNamespaceMap().HasAliases())
                context.GetEmitter().Emit(context, StringTable.GetString(391193731), new object[1]
                {
          context.GetNamespaceMap().GetAliases().Resolve(ElementUtil.GetAttribute(element, ElementNames.Attributes.Name))
                });
            else
                context.GetEmitter().Emit(context, StringTable.GetString(391193731), new object[1]
                {
          ElementUtil.GetAttribute(element, ElementNames.Attributes.Name)
                });
        }
        else
            context.GetEmitter().Emit(context, StringTable.GetString(391193731), new object[1]
            {
        ElementUtil.GetAttribute(element, ElementNames.Attributes.Name)
            });
        if (ElementUtil.HasAttribute(element, ElementNames.Attributes.Namespace))
        {
            // The current escape setting is saved so it can be restored once the namespace value
            // has been written unescaped; without the restore, every later emit in this context
            // would stay unescaped.
            bool flag = context.GetEscapeOutput();
            context.SetEscapeOutput(false);
            context.GetEmitter().Emit(context, StringTable.GetString(391193723), new object[1]
            {
        ElementUtil.GetAttribute(element, ElementNames.Attributes.Namespace)
            });
            context.SetEscapeOutput(flag);
        }
        context.GetEmitter().Emit(context, StringTable.GetString(391512435));
        // Closes the instruction that EmitInstruction opened, and only after the closing string
        // has been emitted.
        context.EndInstruction();
        return false;
    }

    public override bool IsSupported()
    {
        return true;
    }

    public override InstructionKind Kind()
    {
        return InstructionKind.Attribute;
    }
}
