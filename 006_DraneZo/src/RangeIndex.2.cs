/*
 * Maintains a tree of dictionaries keyed by integer page numbers. Leaves hold a flat array of
 * alternating number and value entries sorted ascending, inner nodes hold an ordered child array,
 * and every node can carry a two-element bounds array. Add and Remove descend from the root
 * through FindKid to one leaf, edit it with SetInLeaf or RemoveFromLeaf, and then adjust bounds on
 * each node as the recursion unwinds. Lookup descends from the root to the leaf covering the number, and
 * GetKeys collects every stored number depth-first. Every new array, dictionary and indirect
 * object is created against the root passed to the constructor.
 */
using System;
using System.Collections.Generic;

internal sealed class RangeIndex
{
    /// <summary>
    /// Top node of the tree; it is also the container that every newly created array, dictionary
    /// and indirect object is bound to.
    /// </summary>
    private readonly INamedNodeCollection root;
    public RangeIndex(INamedNodeCollection root)
    {
        this.root = root;
    }

    /// <summary>
    /// Устанавливает значение на диапазоне чисел, содержащем номер <paramref name="pageNumber"/><para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы в пределах диапазона</param>
    public void Add(int pageNumber, INamedNodeCollection value)
    {
        // Public entry point; the collection is passed down as a plain object and stored as the
        // leaf value for this number.
        Add(this.root, pageNumber, (PdfObject)value);
    }

    /// <summary>
    /// Находит диапазон, содержащий номер <paramref name="pageNumber"/>, устанавливает значение <paramref name="value"/> и обновляет пределы диапазона<para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы в пределах диапазона</param>
    private void Add(INamedNodeCollection node, int pageNumber, PdfObject value)
    {
        //Если это конечный узел, просто устанавливаем значение
        INamedNodeCollection kid;
        if (IsLeaf(node))
        {
            SetInLeaf(node, pageNumber, value);
        }
        else
        {
            //А если это диапазон, то вызываем рекурсивно для элемента, покрывающий pageNumber
            kid = FindKid(node, pageNumber, true);
            // The recursion reaches a leaf first, so the bounds code below runs bottom-up, on the
            // child before its parent.
            Add(kid, pageNumber, value);
        }

        IItemList3 limits = null;
        // A node without bounds gets a new pair holding the page number at both ends, which is
        // then widened by later adds; adding 7 therefore gives [7, 7].
        if (!node.Contains(StringTable5.Lookup(-844171846)))
        {
            limits = new PdfArray2((INodeContainer)root);
            limits.Append(new PdfNumber(pageNumber));
            limits.Append(new PdfNumber(pageNumber));
            node.Set(StringTable5.Lookup(-844171846), (PdfObject)limits);
        }
        else
        {
            limits = node[StringTable5.Lookup(-844171846)].AsArray();
        }
        // Bounds only widen here: lower becomes the minimum and upper the maximum. For example,
        // [4, 9] becomes [4, 12] after adding 12, and adding 6 leaves it unchanged.
        if (limits[0].AsNumber().ToInt() > pageNumber)
        {
            limits[0] = new PdfNumber(pageNumber);
        }
        if (limits[1].AsNumber().ToInt() < pageNumber)
        {
            limits[1] = new PdfNumber(pageNumber);
        }
    }

    /// <summary>
    /// Удаляет метки на диапазонах, содержащих индекс <paramref name="pageNumber"/><para/>
    /// </summary>
    public bool Remove(int pageNumber)
    {
        return Remove(this.root, pageNumber);
    }

    /// <summary>
    /// Удаляет метки на диапазонах, содержащих индекс <paramref name="pageNumber"/><para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы</param>
    /// <returns>Признак того, что метка была удалена.</returns>
    private bool Remove(INamedNodeCollection node, int pageNumber)
    {
        bool removed = false;
        //Если это конечный узел, просто удаляем наш номер из диапазона
        if (IsLeaf(node))
        {
            removed = RemoveFromLeaf(node, pageNumber);
        }
        else
        {
            //А если это диапазон, то вызываем рекурсивно для элемента, покрывающий pageNumber

            INamedNodeCollection kid = FindKid(node, pageNumber, false);
            // FindKid is called with create false, so it returns null when no child covers the
            // number, and nothing is removed.
            if (kid != null)
            {
                removed = Remove(kid, pageNumber);
            }
        }
        // Bounds are recomputed only on nodes along the path where a removal happened, from the
        // leaf upward.
        if (removed)
        {
            UpdateLimits(node);
        }
        return removed;
    }

    /// <summary>
    /// Удаляет из конечного узла метку с номером <paramref name="pageNumber"/><para/>
    /// </summary>
    /// <returns>Признак того, что метка была удалена.</returns>
    private bool RemoveFromLeaf(INamedNodeCollection node, int pageNumber)
    {
        bool removed = false;

        if (node.Contains(StringTable5.Lookup(-844161039)))
        {
            if (node[StringTable5.Lookup(-844161039)] != null && node[StringTable5.Lookup(-844161039)].AsArray() != null)
            {
                IItemList3 nums = node[StringTable5.Lookup(-844161039)].AsArray();
                int index = 0;
                int found = -1;
                // Numbers sit at even positions and their values at odd positions, so the scan
                // steps by two and never compares a value.
                while (index < nums.Count())
                {
                    if (nums[index] != null && nums[index].AsNumber() != null && nums[index].AsNumber().ToInt() == pageNumber)
                    {
                        found = index;
                        break;
                    }
                    index += 2;
                }

                if (found != -1)
                {
                    // Both removals use the same position: the first drops the number and the
                    // second drops its value, which has shifted into that slot. For example, [3,
                    // a, 7, b] with 7 removed gives found 2, then [3, a, b], then [3, a].
                    if (found < nums.Count())
                    {
                        nums.RemoveAt(found);
                    }
                    if (found < nums.Count())
                    {
                        nums.RemoveAt(found);
                    }
                    removed = true;
                }
            }
        }
        return removed;
    }

    /// <summary>
    /// Извлекает массив <c>Limits</c><para/>
    /// </summary>
    private IItemList3 GetLimits(INamedNodeCollection node)
    {
        IItemList3 result = null;
        if (node.Contains(StringTable5.Lookup(-844171846)))
        {
            if (node[StringTable5.Lookup(-844171846)].AsArray() != null)
            {
                //Описание PDF Reference 1.7 page 855     Формат: [lowerlimit, upperlimit]
                IItemList3 limits = node[StringTable5.Lookup(-844171846)].AsArray();
                // An array with fewer than two entries yields null, so callers treat the node as
                // having no bounds.
                if (limits.Count() >= 2)
                {
                    result = limits;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Извлекает <c>Limits</c> как простой массив int
    /// </summary>
    private int[] GetLimitValues(INamedNodeCollection node)
    {
        IItemList3 limits = GetLimits(node);
        if (limits != null)
        {
            return new int[]{
                    limits[0].AsNumber().ToInt(),
                    limits[1].AsNumber().ToInt()
            };
        }
        // Without usable bounds, the result is [0, 0].
        return new int[2];
    }

    /// <summary>
    /// Расчета правильные значения для ключа Limits на основане значений содержащихся на странице – как следующий шаг после удаления метки<para/>
    /// </summary>
    private void UpdateLimits(INamedNodeCollection node)
    {
        // A node with no bounds array is left unchanged.
        IItemList3 limits = GetLimits(node);
        if (limits != null)
        {
            if (node.Contains(StringTable5.Lookup(-844161039)) && node[StringTable5.Lookup(-844161039)].AsArray() != null)
            {
                IItemList3 nums = node[StringTable5.Lookup(-844161039)].AsArray();
                // For a leaf, bounds come from the first number and the last number of the sorted
                // array, at position 0 and Count - 2. For example, [2, a, 5, b, 9, c] has a count
                // of 6 and a last index of 4, giving bounds [2, 9].
                if (nums.Count() > 0 && nums[0] != null)
                {
                    //Поиск минимального значения на начале страницы
                    if (nums[0].AsNumber() != null)
                    {
                        limits[0] = new PdfNumber(nums[0].AsNumber().ToInt());
                    }
                }
                int last = nums.Count() - 2;
                if (last >= 0 && nums[last] != null && nums[last].AsNumber() != null)
                {
                    //Поиск максимального значения на конце страницы
                    limits[1] = new PdfNumber(nums[last].AsNumber().ToInt());
                    return;
                }
            }
            else if (node.Contains(StringTable5.Lookup(-845035597)) && node[StringTable5.Lookup(-845035597)].AsArray() != null)
            {
                //Формат: [lowerlimit, upperlimit]
                IItemList3 kids = node[StringTable5.Lookup(-845035597)].AsArray();
                // For an inner node, the lower bound comes from the first child and the upper
                // bound from the last child. This relies on the children being kept in ascending
                // order.
                if (kids.Count() > 0)
                {
                    if (kids[0] != null && kids[0].AsDictionary() != null)
                    {
                        limits[0] = new PdfNumber(GetLimitValues(kids[0].AsDictionary())[0]);
                    }
                    int last = kids.Count() - 1;
                    if (kids[last] != null && kids[last].AsDictionary() != null)
                    {
                        limits[1] = new PdfNumber(GetLimitValues(kids[last].AsDictionary())[1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Метод проверяет, является ли заданный узел конечным (без дочерних диапазонов)<para/>
    /// </summary>
    private bool IsLeaf(INamedNodeCollection node)
    {
        // Only the presence of the child array decides, so a node with neither array counts as a
        // leaf.
        return !node.Contains(StringTable5.Lookup(-845035597));
    }

    /// <summary>
    /// Находит диапазон, содержащий заданный pageNumber<para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы в диапазоне</param>
    /// <returns>Диапазон</returns>
    private INamedNodeCollection FindKid(INamedNodeCollection node, int pageNumber, bool create)
    {
        //Ищем диапазон, содержащий pageNumber
        int index;
        IItemList3 kids = node[StringTable5.Lookup(-845035597)].AsArray();
        // Linear scan in array order; because the children are ordered by bounds, the scan can
        // stop at the first child that starts above the number.
        for (index = 0; index < kids.Count(); index++)
        {
            //Извлекаем дочерний узел
            INamedNodeCollection kid = kids[index].AsDictionary();
            //Порядок элементов в массиве Limits: [lowerlimit, upperlimit]
            int[] bounds = GetLimitValues(kid);
            int lower = bounds[0];
            int upper = bounds[1];
            // Take children bounded [1, 5] and [10, 20]. Page 7 passes the first child (7 > 5) and
            // stops at the second (7 < 10), leaving index 1. Page 25 runs past the end, leaving
            // index 2.
            if (pageNumber < lower)
            {
                //Если искомое число меньше lowerlimit, то оно лежит перед этим элементом и дальше можно не искать
                break;
            }
            if (pageNumber <= upper)
            {
                return kid;
            }
        }

        //Мы создадим кусок дерева, так как оно еще не построено.
        if (create)
        {
            INamedNodeCollection created = new PdfDictionary((INodeContainer)root);
            // The new empty dictionary goes at the stopping index, which keeps the children
            // ordered: before the first child whose lower bound exceeds the number, or at the end.
            // Add then fills it and sets its bounds.
            if (index >= kids.Count())
            {
                kids.Append((PdfObject)created);
            }
            else
            {
                kids.Insert((PdfObject)created, index);
            }
            return created;
        }
        return null;
    }

    /// <summary>
    /// Устанавливает значение на диапазоне, содержащем заданный pageNumber<para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы в диапазоне</param>
    private void SetInLeaf(INamedNodeCollection node, int pageNumber, PdfObject value)
    {
        //Ищем номер страницы в ключе Nums
        IItemList3 nums = null;
        if (node.Contains(StringTable5.Lookup(-844161039)) && node[StringTable5.Lookup(-844161039)] != null)
        {
            nums = node[StringTable5.Lookup(-844161039)].AsArray();
        }
        if (nums == null)
        {
            nums = new PdfArray2((INodeContainer)root);
            node.Set(StringTable5.Lookup(-844161039), (PdfObject)nums);
        }
        int index;
        // A value without a reference is wrapped as a new indirect object that takes the root's
        // next object id and generation 0.
        if (value.GetReference() == null)
        {
            value = new IPropertyOwner((INodeContainer)root, root.GetStyle().NextObjectId(), 0, value);
        }
        // The scan stops at an equal number to replace its value, or at the first larger number to
        // insert before it.
        for (index = 0; index < nums.Count(); index += 2)
        {
            //Если нашли - просто меняем объект, указатель которого расположен в соседней ячейке
            int current = nums[index].AsNumber().ToInt();
            if (current == pageNumber)
            {
                nums[index + 1] = value;
                return;
            }
            if (current > pageNumber)
            {
                break;
            }
        }

        //Нет - добавляем его в конце этого диапазона
        if (index >= nums.Count())
        {
            nums.Append(new PdfNumber(pageNumber));
            nums.Append(value);
            return;
        }

        //Или вставляем его перед первым номером, который больше нашего
        nums.Insert(new PdfNumber(pageNumber), index);
        nums.Insert(value, index + 1);
    }

    /// <summary>
    /// Получает значение, установленное на указанной странице.<para/>
    /// PDF Reference 1.7 страница 855 алгоритм для поиска .<para/>
    /// </summary>
    /// <param name="pageNumber">Номер страницы</param>
    /// <returns>Значение, связанное со страницей, или <c>null</c> если такового не существует.</returns>
    public PdfObject Lookup(int pageNumber)
    {
        PdfObject result = null;
        //1. Если является конечным узлом - используем его, а если нет - ищем диапазон, содержащий  pageNumber
        INamedNodeCollection node = this.root;
        // Uses the root when it is a leaf; otherwise it descends through the children that FindKid
        // selects, without creating any, until it reaches a leaf.
        while (node != null && !IsLeaf(node))
        {
            node = FindKid(node, pageNumber, false);
        }
        // When no child covers the number, the result stays null.
        if (node != null && node.Contains(StringTable5.Lookup(-844161039)) && node[StringTable5.Lookup(-844161039)] != null && node[StringTable5.Lookup(-844161039)].AsArray() != null)
        {
            //2. В выбранном диапазоне ищем элемент, содержащий число pageNumber
            IItemList3 nums = node[StringTable5.Lookup(-844161039)].AsArray();
            for (int index = 0; index < nums.Count(); index += 2)
            {
                if (nums[index].AsNumber().ToInt() == pageNumber)
                {
                    result = nums[index + 1];
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Рекурсивно переходит через дерево, чтобы собрать все номера
    /// </summary>
    private void CollectKeys(INamedNodeCollection node, List<int> keys)
    {
        // Numbers are appended in stored order, so ordered leaves and children give an ascending
        // list; duplicates are not filtered.
        if (IsLeaf(node))
        {
            if (node.Contains(StringTable5.Lookup(-844161039)) && node[StringTable5.Lookup(-844161039)].AsArray() != null)
            {
                IItemList3 nums = node[StringTable5.Lookup(-844161039)].AsArray();
                for (int i = 0; i < nums.Count(); i += 2)
                {
                    //Добавляем номер в список возвращаемых значений
                    keys.Add(nums[i].AsNumber().ToInt());

                }
            }
        }
        else if (node.Contains(StringTable5.Lookup(-845035597)) && node[StringTable5.Lookup(-845035597)].AsArray() != null)
        {
            foreach (PdfObject kid in node[StringTable5.Lookup(-845035597)].AsArray())
            {
                // Children that are not dictionaries are skipped.
                if (kid.AsDictionary() != null)
                {
                    CollectKeys(kid.AsDictionary(), keys);
                }
            }
        }
    }

    /// <summary>
    /// Возвращает все номера, содержащиеся в дереве<para/>
    /// </summary>
    public List<int> GetKeys()
    {
        // Each call builds a new list, and a tree with nothing stored returns an empty one.
        List<int> list = new List<int>();
        CollectKeys(this.root, list);
        return list;
    }
}
