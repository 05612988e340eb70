/*
 * Wraps a template string that is tokenized once into nodes in the constructor; each Accept call
 * evaluates those same nodes against the operand stack. A null or empty template throws
 * ArgumentNullException.
 */
using System;
using System.Linq;

#pragma warning disable 1591
#pragma warning disable 169
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 162
#pragma warning disable 109
#pragma warning disable 1685
internal sealed class TextTemplate : ValueValidator2
{
    private readonly IVisitor5[] nodes;
    public TextTemplate(string template)
    {
        if (string.IsNullOrEmpty(template))
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844116909));
        }

        nodes = TemplateParser2.Tokenize(template);
    }
    public override void Accept(OperandStack stack)
    {
        TemplateParser2.Evaluate(nodes, stack);
    }
}
