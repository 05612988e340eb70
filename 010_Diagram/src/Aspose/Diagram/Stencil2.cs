/*
 * Mutable pair of name and value strings. Both are null until set, and neither setter checks its
 * input.
 */
namespace Aspose.Diagram
{
    internal sealed class Stencil2
    {
        private string name;
        private string value;

        public Stencil2()
        {
        }

        public string GetName() =>
            this.name;

        public void SetName(string value)
        {
            this.name = value;
        }

        public string GetValue() =>
            this.value;

        public void SetValue(string value)
        {
            this.value = value;
        }
    }
}
