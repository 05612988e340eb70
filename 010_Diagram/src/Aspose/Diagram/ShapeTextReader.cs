/*
 * Reads text items into a shape collection. At the end of processing it scans the owner's reader,
 * and for each token named with one key it calls mmj. mmj fills a new TextOptions through an
 * ElementReader over the source, adds it to the shapes, and passes what AddItem returns to
 * SetAngle. RegisterHandlers maps that same key to a method invoker.
 */
namespace Aspose.Diagram
{
    internal sealed class ShapeTextReader : ProcessorBase
    {
        private ShapeCollection5 shapes;

        public ShapeTextReader(ShapeCollection5 shapes, DisposableBase source) : 
                base(shapes.Owner(), source)
        {
            this.shapes = shapes;
        }

        protected override void OnEnd()
        {
            TokenReader reader = new TokenReader();
            reader.Name(string.Empty);
            while (ReaderHelper.ReadNext(reader, base.GetOwner().GetReader()))
            {
                if (reader.Name() == StringTable.GetString2(-231447215))
                    this.mmj();
            }
        }

        protected void RegisterHandlers()
        {
            HandlerRegistry registry = base.GetOptions();
            string text1 = StringTable.GetString2(-231447215);
            MethodInvoker[] text2 = new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361262)) };
            registry.Register(text1, text2);
        }

        public void mmj()
        {
            TextOptions options = new TextOptions(base.GetOwner());
            new ElementReader(options, base.GetSource()).Run();
            options.SetAngle(this.shapes.AddItem(options));
        }
    }
}
