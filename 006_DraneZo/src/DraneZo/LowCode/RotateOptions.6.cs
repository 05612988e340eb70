namespace DraneZo.LowCode
{
    /// <summary>
    /// Представляет параметры для операции Rotate
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation rotateValue;
        /// <summary>
        /// По умолчанию Rotate = None
        /// </summary>
        public RotateOptions()
        {
            // None is the default until Rotation is set after construction; the property holds a
            // single value.
            this.Rotation = Rotation.None;
        }
        /// <summary>
        /// Устанавливает угол поворота, за раз может он быть только один, в определенном перечислении. 
        /// </summary>
        public Rotation Rotation { get => rotateValue; set => rotateValue = value; }
    }
}
