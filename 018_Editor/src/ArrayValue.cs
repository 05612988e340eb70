using System;

/// <summary>
/// Представляет элемент массива, заданный массивом и индексами.
/// </summary>
internal sealed class ArrayValue : TypedBase
{
    /// <summary>
    /// The referenced array; it is shared with clones, never copied.
    /// </summary>
    private Array cacheTable;

    /// <summary>
    /// One index per dimension of the array; the array is shared by reference with clones and
    /// merged values.
    /// </summary>
    private int[] indices;

    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    public ArrayValue() : base(14)
    {
    }

    /// <summary>
    /// Возвращает массив.
    /// </summary>
    public Array Items()
    {
        return this.cacheTable;
    }

    /// <summary>
    /// Устанавливает массив.
    /// </summary>
    public void Items(Array value)
    {
        this.cacheTable = value;
    }

    /// <summary>
    /// Возвращает индексы.
    /// </summary>
    public int[] Indices()
    {
        return this.indices;
    }

    /// <summary>
    /// Устанавливает индексы.
    /// </summary>
    public void SetIndices(int[] value)
    {
        this.indices = value;
    }

    /// <summary>
    /// Возвращает элемент массива по индексам.
    /// </summary>
    public override object ReadValue()
    {
        // Throws if the array is unset or the index count does not match its rank.
        return this.Items().GetValue(this.Indices());
    }

    /// <summary>
    /// Записывает значение в элемент массива по индексам.
    /// </summary>
    public override void WriteValue(object value)
    {
        this.Items().SetValue(value, this.Indices());
    }

    /// <summary>
    /// The clone shares the same array and indices arrays, so writes through either affect both.
    /// </summary>
    public override ValueWrapper Clone()
    {
        ArrayValue left = new ArrayValue();
        left.Items(this.Items());
        left.SetIndices(this.Indices());
        left.SetBoundType(this.GetBoundType());
        left.SetValueType(this.GetValueType());

        return left;
    }

    /// <summary>
    /// Only another array value can be merged; any other type code throws, after the value type has
    /// already been changed.
    /// </summary>
    public override ValueWrapper Merge(ValueWrapper value)
    {
        this.SetValueType(value.GetValueType());
        if (value.GetTypeCode() == 14)
        {
            ArrayValue newLeft = (ArrayValue)value;
            this.Items(newLeft.Items());
            this.SetIndices(newLeft.Indices());
            this.SetBoundType(newLeft.GetBoundType());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Сравнивает текущий экземпляр с другим объектом того же типа.
    /// </summary>
    /// <param name="other">Соответствующий объект.</param>
    /// <returns>
    /// Значение <value>true</value>, если массив тот же и индексы равны, в противном случае — <value>false</value>.
    /// </returns>
    public override bool IsCompatibleWith(TypedBase other)
    {
        // Casts without checking, so a different TypedBase type throws InvalidCastException;
        // arrays must be the same instance.
        ArrayValue left = (ArrayValue)other;
        return this.Items() == left.Items() && ArrayUtil.ArraysEqual(this.Indices(), left.Indices());
    }
}
