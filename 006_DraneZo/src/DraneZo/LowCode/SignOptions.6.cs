using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Set options of signing PDF Documents
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        //Ссертификат - поток
        internal Stream pfxStream;
        //Пароль для сетрификата 
        internal string pfxPassword;
        // Страница, которую мы хотим поставить для вывода информации о подписи
        private int pageNumber;
        // Будет ли видна подпись в выходном файле PDF или нет. true - буит видна
        private bool isVisible;
        // Координаты на странице
        private Rectangle rectangle;
        /// <summary>
        /// Reason, Contact and Location start as empty strings and are copied onto the signature
        /// for every input.
        /// </summary>
        private string reasong;
        private string contact;
        private string location;
        private string name;

        /// <summary>
        /// Private, so every instance gets these defaults plus a certificate from one of the public
        /// constructors.
        /// </summary>
        private SignOptions()
        {
            PageNumber = 1;
            Visible = true;
            // The default stamp is a 100 by 100 box from (10,10) to (110,110) on page 1.
            this.Rectangle = new Rectangle(10, 10, 110, 110, true);
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            // A null Name makes Signature create a new field instead of looking one up.
            Name = null;
        }

        /// <summary>
        /// конструктор если передаем сертификат как путь
        /// </summary>
        /// <param name="pfx"></param>
        /// <param name="password"></param>
        public SignOptions(string pfx, string password)
            : this()
        {
            // Read into memory at once, so no file handle stays open.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.pfxPassword = password;
        }

        /// <param name="pfx">Certificate's input stream.</param>
        /// <param name="password"> The certificate password.</param>
        public SignOptions(Stream pfx, string password)
            : this()
        {
            // The caller's stream is kept as given, and the same stream is used for every
            // signature made with these options.
            this.pfxStream = pfx;
            this.pfxPassword = password;
        }

        /// <summary>
        /// Номер страницы для проставления штампа подписи
        /// </summary>
        /// <value></value>
        public int PageNumber { get => pageNumber; set => pageNumber = value; }

        /// <summary>
        /// Показывать ли часть документа штампа или должна быть скрыта
        /// </summary>
        /// <value></value>
        public bool Visible { get => isVisible; set => isVisible = value; }

        /// <summary>
        /// Прямоугольник где будет показана информация о подписи
        /// </summary>
        /// <value></value>
        public Rectangle Rectangle { get => rectangle; set => rectangle = value; }

        /// <summary>
        /// Получает и задает причину подписания.
        /// </summary>
        public string Reason { get => reasong; set => reasong = value; }

        /// <summary>
        /// Получает или устанавливает информацию о контактах для подписанта.
        /// </summary>
        public string Contact { get => contact; set => contact = value; }

        /// <summary>
        /// Получает или устанавливает физическое расположение, откуда документ был подписан.
        /// </summary>
        public string Location { get => location; set => location = value; }

       /// <summary>
       /// Имя подписывателя (может отсутствовать)
       /// </summary>
       /// <value></value>
        public string Name { get => name; set => name = value; }
    }
}
