// Stand-in for the presentation library "Aspose.Slides": slides, their layouts and shapes, and the
// slide pictures (LibreOffice's PDF of the deck rendered by poppler-utils' pdftoppm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using OfficeStandIn;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public interface ILayoutSlide
    {
        uint SlideId { get; }
        IMasterSlide MasterSlide { get; }
    }

    public interface IMasterSlide
    {
        uint SlideId { get; }
    }

    public interface ISlide
    {
        uint SlideId { get; }
        ILayoutSlide LayoutSlide { get; }
        IShapeCollection Shapes { get; }
        Bitmap GetThumbnail(float scaleX, float scaleY);
        Bitmap GetThumbnail(Size imageSize);
    }

    internal class MasterSlide : IMasterSlide
    {
        internal MasterSlide(uint id)
        {
            SlideId = id;
        }

        public uint SlideId { get; private set; }
    }

    internal class LayoutSlide : ILayoutSlide
    {
        internal LayoutSlide(uint id, IMasterSlide master)
        {
            SlideId = id;
            MasterSlide = master;
        }

        public uint SlideId { get; private set; }
        public IMasterSlide MasterSlide { get; private set; }
    }

    /// <summary>
    /// Masters and layouts travel with the slides they belong to, so a clone here is the same
    /// layout.
    /// </summary>
    public class MasterSlideCollection
    {
        public IMasterSlide AddClone(IMasterSlide sourceMaster)
        {
            return sourceMaster;
        }
    }

    public class LayoutSlideCollection
    {
        public ILayoutSlide AddClone(ILayoutSlide sourceLayout, IMasterSlide destMaster)
        {
            return new LayoutSlide(sourceLayout.SlideId, destMaster);
        }
    }

    public class Slide : ISlide
    {
        internal readonly Deck Deck;
        internal readonly int Index;

        internal Slide(Deck deck, int index)
        {
            Deck = deck;
            Index = index;
        }

        public uint SlideId
        {
            get { return Deck.SlideIds[Index]; }
        }

        DocumentFormat.OpenXml.Packaging.SlidePart Part(DocumentFormat.OpenXml.Packaging.PresentationDocument doc)
        {
            var id = doc.PresentationPart.Presentation.SlideIdList.Elements<P.SlideId>().ElementAt(Index);
            return (DocumentFormat.OpenXml.Packaging.SlidePart)doc.PresentationPart.GetPartById(id.RelationshipId.Value);
        }

        public ILayoutSlide LayoutSlide
        {
            get
            {
                using (var doc = Deck.Open())
                {
                    var part = Part(doc);
                    var layout = part.SlideLayoutPart;
                    var master = layout == null ? null : layout.SlideMasterPart;
                    uint layoutKey = layout == null ? 0 : (uint)(doc.PresentationPart.SlideMasterParts.SelectMany(m => m.SlideLayoutParts).ToList().IndexOf(layout) + 1);
                    uint masterKey = master == null ? 0 : (uint)(doc.PresentationPart.SlideMasterParts.ToList().IndexOf(master) + 1);
                    // Layouts of different decks get different ids.
                    uint deckKey = (uint)(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Deck) & 0xFFFF) << 16;
                    return new LayoutSlide(deckKey | layoutKey, new MasterSlide(deckKey | masterKey));
                }
            }
        }

        public IShapeCollection Shapes
        {
            get
            {
                using (var doc = Deck.Open())
                {
                    var tree = Part(doc).Slide.CommonSlideData.ShapeTree;
                    var shapes = new List<IShape>();
                    foreach (var e in tree.ChildElements)
                    {
                        var sp = e as P.Shape;
                        if (sp != null)
                        {
                            var paras = sp.TextBody == null ? new List<string>() : sp.TextBody.Elements<A.Paragraph>().Select(p => string.Concat(p.Descendants<A.Text>().Select(t => t.Text))).ToList();
                            shapes.Add(new AutoShape(new TextFrame(string.Join("\r", paras))));
                        }
                        else if (e is P.Picture || e is P.GroupShape || e is P.GraphicFrame || e is P.ConnectionShape)
                            shapes.Add(new Shape());
                    }
                    return new ShapeCollection(shapes);
                }
            }
        }

        /// <summary>A picture of the slide; the scales multiply the slide size in points.</summary>
        public Bitmap GetThumbnail(float scaleX, float scaleY)
        {
            var size = Deck.SlideSize();
            return GetThumbnail(new Size(Math.Max(1, (int)Math.Round(size.Width * scaleX)), Math.Max(1, (int)Math.Round(size.Height * scaleY))));
        }

        public Bitmap GetThumbnail(Size imageSize)
        {
            return OfficeTools.RenderPdfPage(Deck.Pdf(), Index + 1, 72, imageSize.Width, imageSize.Height);
        }
    }

    public interface ISlideCollection : IEnumerable<ISlide>
    {
        int Count { get; }
        ISlide this[int index] { get; }
        void RemoveAt(int index);
        ISlide InsertClone(int index, ISlide sourceSlide, ILayoutSlide destLayout);
        ISlide AddClone(ISlide sourceSlide);
    }

    internal class SlideCollection : ISlideCollection
    {
        readonly List<Slide> _slides;

        internal SlideCollection(Presentation owner, Deck deck)
        {
            _slides = Enumerable.Range(0, deck.SlideIds.Count).Select(i => new Slide(deck, i)).ToList();
        }

        public int Count
        {
            get { return _slides.Count; }
        }

        public ISlide this[int index]
        {
            get { return _slides[index]; }
        }

        public void RemoveAt(int index)
        {
            _slides.RemoveAt(index);
        }

        public ISlide InsertClone(int index, ISlide sourceSlide, ILayoutSlide destLayout)
        {
            var src = (Slide)sourceSlide;
            var copy = new Slide(src.Deck, src.Index);
            _slides.Insert(index, copy);
            return copy;
        }

        public ISlide AddClone(ISlide sourceSlide)
        {
            return InsertClone(_slides.Count, sourceSlide, null);
        }

        internal List<Slide> ToList()
        {
            return new List<Slide>(_slides);
        }

        public IEnumerator<ISlide> GetEnumerator()
        {
            return _slides.Cast<ISlide>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IShape
    {
    }

    public interface IShapeCollection
    {
        int Count { get; }
        IShape this[int index] { get; }
    }

    internal class ShapeCollection : IShapeCollection
    {
        readonly List<IShape> _shapes;

        internal ShapeCollection(List<IShape> shapes)
        {
            _shapes = shapes;
        }

        public int Count
        {
            get { return _shapes.Count; }
        }

        public IShape this[int index]
        {
            get { return _shapes[index]; }
        }
    }

    public class Shape : IShape
    {
    }

    public interface ITextFrame
    {
        string Text { get; }
    }

    public class TextFrame : ITextFrame
    {
        internal TextFrame(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>A shape with a text body.</summary>
    public class AutoShape : Shape
    {
        internal AutoShape(ITextFrame textFrame)
        {
            TextFrame = textFrame;
        }

        public ITextFrame TextFrame { get; private set; }
    }

    /// <summary>Stand-in licence class: no licence can be applied, SetLicense always fails as with an invalid licence.</summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The licence is not valid for this product.");
        }

        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid for this product.");
        }
    }
}

namespace Aspose.Slides.Animation
{
    public enum EffectType
    {
        Appear = 0,
    }
}
