using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

using Aspose.Page.XPS.XpsModel;

/// <summary>
/// Базовый POCO-класс дерева XPS. Контейнер для коллекции элементов.
/// </summary>
internal abstract class LayoutContainer : kzk, System.Collections.Generic.IEnumerable<clu>, System.Collections.IEnumerable
{
    #region Constructors and destructor
    /// <summary>
    /// Инициализация экземпляра класса <see cref="LayoutContainer"/>. 
    /// </summary>
    /// <param name="aDoc">Экземпляр класса <see cref="sqf"/>.</param>
    /// <param name="aRootEl">Вид корневого узла.</param>
    internal LayoutContainer(sqf a, okq b = default(okq)) : base(a)
    {
        // The document is kept in a field so that ReadXml, DetachAt, RebuildChildren and the
        // indexer can reach it later without it being passed again.
        this.dakh = a;
        // When the caller leaves out the mode, it is the zero value of okq. In that mode the
        // indexer refuses every read, although GetCount and enumeration still work.
        this.layoutMode = b;
    }

    /// <summary>
    /// Пересоздать элемент в заданном контейнере.
    /// </summary>
    internal abstract LayoutContainer Rebuild(bool a, sqf b, LayoutContainer c, int d);

    /// <summary>
    /// Чтение параметров коллекций.
    /// <para>Collections notation parameters reading</para>
    /// </summary>
    /// <param name="anElem">Элемент для чтения.</param>
    internal override void ReadXml(System.Xml.XmlElement a)
    {
        // The key is read on every ReadXml call and replaces any earlier value. If the result is
        // null or empty, the method ends without notifying anyone.
        this.referenceKey = tna.fgzp(a, StringTable3.fnyf(-1479930316), false);
        if (!string.IsNullOrEmpty(this.referenceKey))
        {
            // A notice goes up the tree only when the document accepts this key through fcfg. A
            // key it does not accept is still stored in referenceKey, but nothing else happens.
            if (dakh.fcfg(this.referenceKey))
            {
                Propagate(new tbt(qkv.j, this, true));
            }
        }
    }

    /// <summary>
    /// Get type name of collection
    /// </summary>
    /// <returns></returns>
    internal okq GetLayoutMode()
    {
        return this.layoutMode;
    }

    /// <summary>
    /// Get parent collection
    /// </summary>
    /// <returns></returns>
    internal LayoutContainer GetParent()
    {
        return this.parent;
    }
    /// <summary>
    /// Set parent collection
    /// </summary>
    /// <param name="coll">Parent collection</param>
    internal void SetParent(LayoutContainer a)
    {
        this.parent = a;
    }
    #endregion


    #region Methods
    /// <summary>
    /// Разобрать дочерние узлы.
    /// <para>Parse child nodes.</para>
    /// </summary>
    internal override void SetActive(bool a = true)
    {
        // The flag goes to every direct child in list order. A child that is itself a
        // LayoutContainer runs this same override, so the flag spreads through the whole subtree.
        foreach (clu k in this.children)
        {
            k.SetActive(a);
        }
    }
    /// <summary>
    /// Обработать действие над элементом.
    /// </summary>
    /// <param name="anAction">Действие.</param>
    internal override void Propagate(rz a)
    {
        // If the action's check fails, it stops here, and neither the ancestors nor the base
        // handler ever see it.
        if (!a.__n6f0004e3d1346cec87347be6())
        {
            return;
        }

        // The parent chain handles the action before this node's base handler does. The parent's
        // own Propagate repeats the check and climbs again, and the climb ends at a node without a
        // parent.
        if (this.GetParent() != null)
        {
            this.GetParent().Propagate(a);
        }

        base.Propagate(a);
    }
    /// <summary>
    /// Добавить элемент в контейнер.
    /// <para>Insert the given element into the List.</para>
    /// </summary>
    /// <typeparam name="T">Тип вставляемого в список объекта.</typeparam>
    /// <param name="anItem">Вставляемый в список объект.</param>
    internal T AddChild<T>(T a) where T : clu
    {
        ((LayoutContainer)a).SetParent(this);
        // The parent link is set before the child is appended, so the new child is never in the
        // list without it. The item is returned so the call can be used as an expression.
        this.children.Add(a);
        return a;
    }
    /// <summary>
    /// Удалить элемент из контейнера.
    /// </summary>
    /// <typeparam name="T">Тип удаляемого объекта.</typeparam>
    /// <param name="anItem">Удаляемый объект.</param>
    internal T RemoveChild<T>(T a) where T : clu
    {
        // The parent link is cleared even when the item is not in this list. In that case
        // List.Remove leaves the list unchanged. Otherwise it removes only the first matching
        // entry.
        a.SetParent(null);
        this.children.Remove(a);
        return a;
    }

    /// <summary>
    /// Вставить элемент в заданную позицию.
    /// </summary>
    /// <typeparam name="T">Тип добавляемого объекта.</typeparam>
    /// <param name="index">Позиция вставки.</param>
    /// <param name="item">Добавляемый объект.</param>
    internal T InsertChild<T>(int a, T b) where T : clu
    {
        ((LayoutContainer)b).SetParent(this);
        // Valid positions follow List.Insert: 0 to Count inclusive, where Count appends at the
        // end. Any other value throws ArgumentOutOfRangeException.
        this.children.Insert(a, b);
        return b;
    }

    /// <summary>
    /// Удалить элемент из заданной позиции.
    /// </summary>
    /// <param name="index">Позиция для удаления.</param>
    /// <returns></returns>
    internal clu DetachAt(int a)
    {
        // dakr runs before the child count is read here, in the indexer and in GetCount, so every
        // count-based read comes after it.
        dakr();

        dakh.fcem(a);
        // Valid indices run from 0 to Count - 1. With an empty list, every index throws
        // ArgumentException.
        if ((a < 0) || (a >= children.Count))
            throw new System.ArgumentException(StringTable3.fnyf(-1480447989) + a.ToString() + StringTable3.fnyf(-1479916640));

        clu item = children[a];
        // The child is deactivated while it is still in the list and still linked to this parent.
        // Only after that is it unlinked and removed.
        item.SetActive(false);

        RemoveChildAt(a, item);

        return item;
    }

    /// <summary>
    /// Удалить элемент из заданной позиции и отсоединить его от контейнера.
    /// </summary>
    /// <param name="index">Позиция удаления.</param>
    /// <param name="newItem">Отсоединяемый объект.</param>
    /// <returns>Отсоединённый объект.</returns>
    internal clu RemoveChildAt(int a, clu b)
    {
        // The index and the item are not checked against each other, so the caller must pass the
        // item that sits at that index. DetachAt does this by reading children[a] first.
        b.SetParent(null);
        this.children.RemoveAt(a);
        return b;
    }

    /// <summary>
    /// Мигрирование из анонимной коллекции элементов в текущую.
    /// </summary>
    /// <param name="col">Исходная анонимная коллекция.</param>
    internal void RebuildChildren(LayoutContainer a, bool b)
    {
        foreach (clu k in a.children)
        {
            // Each source child rebuilds itself into this container with index -1. While the
            // foreach runs, Rebuild must not add to or remove from the source list, or the
            // enumeration throws InvalidOperationException. This also applies when the source is
            // this container.
            k.Rebuild(b, dakh, this, -1);
        }
    }

    /// <summary>
    /// Создать элемент псевдо-прозрачной маски - подложки VerbNode.NonTransparent subtype.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    internal xot CreateFrame(sqf a)
    {
        // None of the factory methods below attach what they create. The result has no parent
        // until it is passed to AddChild or InsertChild.
        return new xot(a, -1);
    }

    /// <summary>
    /// Создать узел с заданным видом - VerbNode regarding its names.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="noteName">Вида узла.</param>
    internal aapd CreateGroup(sqf a, pkh b)
    {
        return new aapd(a, b);
    }

    /// <summary>
    /// Создать элемент узла текста.
    /// </summary>
    /// <param name="doc">Текущий XPS документ</param>
    /// <param name="unicodeString">Строка текста</param>
    /// <param name="fontRenderingEm"></param>
    /// <param name="style">Стиль начертания</param>
    /// <param name="originX">Координата X</param>
    /// <param name="originY">Координата Y</param>
    /// <param name="fontUri">Идентификатор шрифта</param>
    internal arv CreateText(sqf a, string b, float c, FontStyle d, float e, float f, string g)
    {
        return new arv(a, b, c, d, e, f, g);
    }

    /// <summary>
    /// Создать элемент границы.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="top">Отступ верхней границы.</param>
    /// <param name="left">Отступ левой границы.</param>
    /// <param name="bottom">Отступ нижней границы.</param>
    /// <param name="right">Отступ правой границы.</param>
    /// <param name="wheight">Ширина.</param>
    /// <param name="height">Высота.</param>
    internal xjk CreateRectangle(sqf a, float b, float c, float d, float e, float f, float g)
    {
        return new xjk(a, b, c, d, e, f, g);
    }

    /// <summary>
    /// Создать элемент данных пути (по умолчанию).
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    internal pkh CreatePath(sqf a)
    {
        return new pkh(a);
    }

    /// <summary>
    /// Создать элемент данных пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="segment">Сегмент пути</param>
    internal pkh CreatePath(sqf a, List<gsj> b)
    {
        return new pkh(a, b);
    }

    /// <summary>
    /// Создать элемент данных пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="dataString">Данные пути (из атрибута Data)</param>
    internal pkh CreatePath(sqf a, string b)
    {
        return new pkh(a, b);
    }

    /// <summary>
    /// Создать элемент сегмента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="point">Значения точек пути.</param>
    /// <param name="isStroke">Рисуется ли контур сегмента.</param>
    internal gsj CreateLine(sqf a, PointF b, bool c)
    {
        return new gsj(a, b, c);
    }

    /// <summary>
    /// Создать элемент сегмента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ</param>
    /// <param name="startPoint">Точка начала пути</param>
    /// <param name="lineSegments">Линии сегмента</param>
    /// <param name="isStroke">Рисуется ли контур пути</param>
    internal gsj CreateLine(sqf a, PointF b, List<wzy> c, bool d)
    {
        return new gsj(a, b, c, d);
    }

    /// <summary>
    /// Создать элемент сегмента дуги пути.
    /// </summary>
    /// <param name="doc">Текущий XPS документ</param>
    /// <param name="point">Точка конца дуги</param>
    /// <param name="size">Размер дуги - эллипса, ей приндлежащего</param>
    /// <param name="rotation">Угол поворота дуги </param>
    /// <param name="isLargeArc">Определяет какую из двух возможных дуг выбирать</param>
    /// <param name="dir">Определяет в какую сторону рисуется дуга - по часовой стрелке или против</param>
    /// <param name="isStroke">Рисуется ли контур пути</param>
    internal uyt CreateArc(sqf a, PointF b, SizeF c, float d, bool e, XpsSweepDirection f, bool g)
    {
        return new uyt(a, b, c, d, e, f, g);
    }

    /// <summary>
    /// Создать элемент сегмента полигона пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="points">Массив точек полигона.</param>
    /// <param name="isStroke">Рисуется ли контур.</param>
    internal ieq CreatePolyline(sqf a, PointF[] b, bool c)
    {
        return new ieq(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент полилинии пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="points">Массив точек полилинии.</param>
    /// <param name="isStroke">Рисуется ли контур.</param>
    internal jqb CreatePolygon(sqf a, PointF[] b, bool c)
    {
        return new jqb(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент линии пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="points">Массив точек линии.</param>
    /// <param name="isStroke">Рисуется ли контур.</param>
    internal dtb CreateCurve(sqf a, PointF[] b, bool c)
    {
        return new dtb(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент кисти пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="brush">Кисть пути.</param>
    internal ouq CreateFill(sqf a, lfd b)
    {
        return new ouq(a, b);
    }

    /// <summary>
    /// Создать в модели элемент кисти пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="brush">Кисть пути.</param>
    internal ouq CreateFill(sqf a, System.Drawing.Color b)
    {
        return new ouq(a, b);
    }

    /// <summary>
    /// Создать в модели элемент пера пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="pen">Перо пути.</param>
    /// <param name="thickness">Толщина пера.</param>
    internal rwa CreateStroke(sqf a, lfd b, float c)
    {
        return new rwa(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент пера пути.
    /// </summary>
    /// <param name="color">Цвет.</param>
    /// <param name="thickness">Толщина.</param>
    internal rwa CreateStroke(System.Drawing.Color a, float b)
    {
        return new rwa(a, b);
    }

    /// <summary>
    /// Создать элемент градиента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="gss">Определения градиента.</param>
    /// <param name="startPoint">Начало кисти/градиента на устройстве.</param>
    /// <param name="endPoint">Конец кисти/градиента на устройстве.</param>
    internal orv CreateLinearGradient(sqf a, List<rwa> b, PointF c, PointF d)
    {
        return new orv(a, b, c, d);
    }

    /// <summary>
    /// Создать элемент градиента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="startPoint">Начало кисти/градиента на устройстве.</param>
    /// <param name="endPoint">Конец кисти/градиента на устройстве.</param>
    internal orv CreateLinearGradient(sqf a, PointF b, PointF c)
    {
        return new orv(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент радиального градиента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="gss">Определения градиента.</param>
    /// <param name="centerPoint">Координаты центра.</param>
    /// <param name="originPoint">Координаты начала.</param>
    /// <param name="radiusX">Радиус по X.</param>
    /// <param name="radiusY">Радиус по Y.</param>
    internal ipw CreateRadialGradient(sqf a, List<rwa> b, PointF c, PointF d, float e, float f)
    {
        return new ipw(a, b, c, d, e, f);
    }

    /// <summary>
    /// Создать в модели элемент радиального градиента пути.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="centerPoint">Координаты центра.</param>
    /// <param name="originPoint">Координаты начала.</param>
    /// <param name="radiusX">Радиус по X.</param>
    /// <param name="radiusY">Радиус по Y.</param>
    internal ipw CreateRadialGradient(sqf a, PointF b, PointF c, float d, float e)
    {
        return new ipw(a, b, c, d, e);
    }

    /// <summary>
    /// Создать в модели элемент визуальный кисти.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="visual">Ридуемый визуал кисти.</param>
    /// <param name="viewPort">Координаты визуального области кисти.</param>
    /// <param name="view">Координаты области отображения кисти.</param>
    internal ypl CreateImage(sqf a, clu b, RectangleF c, RectangleF d)
    {
        return new ypl(a, b, c, d);
    }

    /// <summary>
    /// Создать в модели элемент кисти изображения.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="uriString">Идентификатор изображения для кисти.</param>
    /// <param name="viewPort">Координаты области кисти.</param>
    /// <param name="view">Координаты области отображения кисти.</param>
    internal wpy CreateTextRun(sqf a, string b, RectangleF c, RectangleF d)
    {
        // The string is first resolved through eym.bqja, the same call that LoadDocument(sqf,
        // string) makes. The brush is then built around that result and the two rectangles.
        return new wpy(a, eym.bqja(a, b), c, d);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="color">Цвет.</param>
    internal lfd CreateColor(System.Drawing.Color a)
    {
        return new whi(a);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="a">Значение канала A (прозрачность).</param>
    /// <param name="r">Значение канала R (красный).</param>
    /// <param name="g">Значение канала G (зеленый).</param>
    /// <param name="b">Значение канала B (синий).</param>
    internal lfd CreateColor(int a, int b, int c, int d)
    {
        return new whi(a, b, c, d);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="r">Значение канала R (красный).</param>
    /// <param name="g">Значение канала G (зеленый).</param>
    /// <param name="b">Значение канала B (синий).</param>
    internal lfd CreateColor(int a, int b, int c)
    {
        return new whi(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="a">Значение канала A (прозрачность).</param>
    /// <param name="r">Значение канала R (красный).</param>
    /// <param name="g">Значение канала G (зеленый).</param>
    /// <param name="b">Значение канала B (синий).</param>
    internal lfd CreateColor(float a, float b, float c, float d)
    {
        return new whi(a, b, c, d);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="r">Значение канала R (красный).</param>
    /// <param name="g">Значение канала G (зеленый).</param>
    /// <param name="b">Значение канала B (синий).</param>
    internal lfd CreateColor(float a, float b, float c)
    {
        return new whi(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент кисти сплошного цвета.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="colorString">Строка с цветом.</param>
    /// <param name="colorContext">Данные по контексту цвета.</param>
    internal lfd CreateColor(sqf a, string b, float[] c)
    {
        // The colour string goes through mhj.dhtv, the same call that LoadImage(sqf, string)
        // makes. The result is paired with the colour-context array as given.
        return new blc(mhj.dhtv(a, b), c);
    }

    /// <summary>
    /// Создать в модели элемент объекта изображения.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="uriString">Идентификатор изображения для кисти.</param>
    internal eym LoadDocument(sqf a, string b)
    {
        return eym.bqja(a, b);
    }

    /// <summary>
    /// Создать в модели элемент объекта изображения.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="stream">Идентификатор изображения для кисти.</param>
    internal eym LoadDocument(sqf a, System.IO.Stream b)
    {
        // The stream overloads of LoadDocument, LoadImage and LoadFont all pass true as their last
        // argument; LoadDocument and LoadFont also pass an empty name. The string overloads pass
        // only the document and the string.
        return eym.bqja(a, b, string.Empty, true);
    }

    /// <summary>
    /// Создать в модели элемент шрифта.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="uriString">Идентификатор шрифта.</param>
    internal mhj LoadImage(sqf a, string b)
    {
        return mhj.dhtv(a, b);
    }

    /// <summary>
    /// Создать в модели элемент шрифта.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="stream">Идентификатор шрифта.</param>
    internal mhj LoadImage(sqf a, System.IO.Stream b)
    {
        return mhj.dhtv(a, b, true);
    }

    /// <summary>
    /// Создать в модели элемент шрифта.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="unicodeString">Текст шрифта.</param>
    /// <param name="fontStyle">Стиль шрифта.</param>
    internal imk LoadFont(sqf a, string b, FontStyle c)
    {
        return imk.cmvk(a, b, c);
    }

    /// <summary>
    /// Создать в модели элемент шрифта.
    /// </summary>
    /// <param name="doc">Текущий XPS-документ.</param>
    /// <param name="stream">Идентификатор шрифта.</param>
    internal imk LoadFont(sqf a, System.IO.Stream b)
    {
        return imk.cmvk(a, b, string.Empty, true);
    }
    internal override kzk Rebuild(bool a, sqf b)
    {
        // This two-argument form always throws. Containers are rebuilt through the abstract
        // four-argument Rebuild, which also takes the target container and an index.
        throw new InvalidOperationException(StringTable3.fnyf(-1480446643));
    }
    #endregion


    #region Visit
    /// <summary>
    /// Разбор дочерних элементов дерева.
    /// <para>Accept all child objects and parse them</para>
    /// </summary>
    internal void VisitXmlChildren(NodeProcessor a, System.Xml.XmlElement b)
    {
        System.Xml.XmlNode child;
        // Every child XML node goes to the processor with this container as owner, including text,
        // comment and whitespace nodes. Any filtering is up to ProcessNode.
        foreach (System.Xml.XmlNode k in b)
        {
            child = k;
            a.ProcessNode(this, child);
        }
    }

    /// <summary>
    /// Перебор элементов вложенного дерева.
    /// <para>Accept all child objects of the visitor</para>
    /// </summary>
    /// <param name="visitor">Посетитель</param>
    internal override void VisitChildren(absm a)
    {
        // Children are visited in list order, which is the order left by AddChild, InsertChild and
        // the removals.
        foreach (clu k in children)
        {
            k.__na97593e4e9edb3c473670d57(a);
        }
    }

    /// <summary>
    /// Посетить данный узел
    /// <para>Visit the node</para>
    /// </summary>
    /// <param name="visitor">Посетитель</param>
    internal override void __n9e6333320dcf57195c86741e(absm a)
    {
        base.__n9e6333320dcf57195c86741e(a);
    }
    #endregion


    #region Indexers
    /// <summary>
    /// Доступ к элементу по индексу (только на чтение).
    /// </summary>
    /// <returns>Запрашиваемый объект</returns>
    [System.Runtime.CompilerServices.IndexerName("hlbi")]
    public clu this[int a]
    {
        get
        {
            // Indexed reads are refused while the layout mode is the zero value of okq.
            if (this.layoutMode == 0)
            {
                throw new ArgumentException(StringTable3.fnyf(-1480446689));
            }

            dakr();

            dakh.fcem(a + 1);
            // The same range rule applies as in DetachAt: 0 to Count - 1. For example, with three
            // children, index 3 throws.
            if ((a < 0) || (a >= this.children.Count))
                throw new System.ArgumentException(StringTable3.fnyf(-1480447989) + a.ToString() + StringTable3.fnyf(-1479916640));
            return children[a];
        }
    }
    #endregion

    /// <summary>
    /// Возвращает количество элементов коллекции.
    /// </summary>
    /// <returns>Количество элементов коллекции.</returns>
    public int GetCount()
    {
        // dakr runs before the count is read, just as it does before indexed access.
        dakr();

        return this.children.Count;

    }

    #region Generic

    public System.Collections.Generic.IEnumerator<clu> GetEnumerator()
    {
        // The List enumerator is boxed to fit the interface. Adding or removing children during
        // enumeration makes the next MoveNext throw InvalidOperationException.
        return (IEnumerator<clu>)this.children.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


    #endregion Generic


    #region Properties
    internal override void ClearChildren()
    {
        // The base class is cleared first. The children are detached and the list emptied only in
        // mode beco; in every other mode the list stays unchanged.
        base.ClearChildren();

        if (this.layoutMode == okq.beco)
        {
            foreach (clu item in children)
            {
                // Each child is cleared before its parent link is cut, so its own subtree is
                // emptied while it is still attached here.
                item.ClearChildren();
                item.SetParent(null);
            }
            // The list is emptied in one step after the loop, because removing items inside the
            // foreach would throw.
            children.Clear();
        }
    }
    #endregion

    #region Params
    private okq layoutMode;
    private LayoutContainer parent;        //Родительская коллекция 
    private List<clu> children = new List<clu>();
    /// <summary>
    /// The key starts empty, so a container that was never read from XML acts like one whose
    /// attribute was missing.
    /// </summary>
    internal string referenceKey = string.Empty;
    #endregion
}
