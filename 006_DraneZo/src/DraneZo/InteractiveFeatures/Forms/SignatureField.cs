using System;

namespace DraneZo.InteractiveFeatures.Forms
{
   
   
    /// <summary>
    /// Represents a digital signature data.
    /// </summary>
    public sealed class SignatureField : Field
    {
        //digital signature
        private Signature signature_0;
        /// <summary>
        /// Gets signature data related to, contained in desigbnated field.
        /// </summary>
        public Signature Signature
        {
            get { return signature_0; }
        }
       
        /// <summary>
        /// Signs the document by certitificate, desingated with password.
        /// </summary>
        /// <param name="signature">Descriptive, external information of signature.</param>
        /// <param name="pfx">PFX format certificate with private key.</param>
        /// <param name="pass">PFX container password.</param>
        /// <remarks>
        /// <para>
        /// Please, use this method for signing the document by digital signature.
        /// It also rebuilds the document security. 
        /// </para>
        /// </remarks>
        public void Sign(Signature signature, System.IO.Stream pfx, string pass)
        {
            // The appearance entry must exist before the normal state can be replaced or added
            // further down.
            EnsureAppearanceEntry();
            Document.smethod_10(ownerDocument.Pages);
            Document.smethod_7();
            PdfModel.IPdfContext wr = ownerDocument.interface101_0.imethod_1();
            XForm form = XForm.smethod_0(wr);
            // All appearance forms share one box the size of the field, with the origin at its
            // lower-left corner.
            form.Matrix = new DraneZo.DOM.Matrix();
            form.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
            //create xobjects for applying apperance 
            //create n0
            XForm n0 = null;
            if (signature.imageStream != null)
            {
                // The image layer n0 is built only when an image was supplied; the image is scaled
                // to fill the field by the width/height matrix.
                n0 = XForm.smethod_0(wr); 
                n0.Resources.Images.Add(signature.imageStream);

                n0.Matrix = new DraneZo.DOM.Matrix();
                n0.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
                n0.Contents.Add(new Operator.GSave(),
                    new Operator.ConcatenateMatrix(Rect.Width, 0, 0, Rect.Height, 0, 0),
                    new Operator.Do("Im0"),
                    new Operator.GRestore());
                n0.Name = "n0";
            }
            //create n2
            XForm n2 = XForm.smethod_0(wr);
            n2.Matrix = new DraneZo.DOM.Matrix();
            n2.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
            // An unset date (MinValue) is replaced with the current local time before it is shown
            // or signed.
            if (signature.Date == DateTime.MinValue)
                signature.Date = DateTime.Now;

            if (signature.ShowProperties != false)
            {
                DraneZo.Text.Font arial = DraneZo.Text.FontRepository.FindFont("Arial");
                string arialname;
                n2.Resources.Fonts.Add((DraneZo.Text.Font)arial, out arialname);
                
                string sdate;

                // Local times carry their UTC offset in the text; UTC and unspecified times are
                // printed without one.
                if (signature.Date.Kind == DateTimeKind.Local)
                    sdate = signature.Date.ToString("yyyy.MM.dd HH:mm:ss zzz");
                else
                    sdate = signature.Date.ToString("yyyy.MM.dd HH:mm:ss");

                // Text starts 10 points below the top edge and each line moves down 12 points, so
                // four lines need about 46 points of height.
                n2.Contents.Add(new Operator.GSave(),
                    new Operator.ConcatenateMatrix(1, 0, 0, 1, 0, 0),
                    new Operator.BT(),
                    new Operator.SetTextMatrix(1, 0, 0, 1, 0, Rect.Height - 10),
                    new Operator.SetTextLeading(12.0),
                    new Operator.SetRGBColorStroke(0.3, 0.5, 1),
                    new Operator.SetRGBColor(0.3, 0.5, 1),
                    new Operator.SelectFont(arialname, 10),
                    new Operator.ShowText(string.Format("Digitally signed by '{0}'", new ns13.CertificateLoader(pfx, pass).method_30()[0].Subject), arial),
                    new Operator.MoveToNextLine(),
                    new Operator.ShowText(string.Format("Date: {0}", sdate), arial),
                    new Operator.MoveToNextLine(),
                    new Operator.ShowText(string.Format("Reason: {0}", (signature.Reason == null) ? "undefined" : signature.Reason), arial),
                    new Operator.MoveToNextLine(),
                    new Operator.ShowText(string.Format("Location: {0}", (signature.Location == null) ? "undefined" : signature.Location), arial),
                    new Operator.ET(),
                    new Operator.GRestore());
            }
            else
                n2.Contents.Add(new Operator.GSave(), new Operator.GRestore());
            n2.Name = "n2";
            // n0 is drawn before n2, so the text is painted over the image.
            if (n0 != null)
            {
                form.Resources.Forms.Add(n0);
                form.Contents.Add(new Operator.GSave(),
                    new Operator.ConcatenateMatrix(1, 0, 0,
                        1, 0, 0),
                    new Operator.Do("n0"),
                    new Operator.GRestore(),
                    new Operator.GSave(),
                    new Operator.ConcatenateMatrix(1, 0, 0,
                        1, 0, 0),
                    new Operator.Do("n2"),
                    new Operator.GRestore());
            }
            else
                form.Contents.Add(new Operator.GSave(),
                    new Operator.ConcatenateMatrix(1, 0, 0,
                        1, 0, 0),
                    new Operator.Do("n2"),
                    new Operator.GRestore());
            form.Resources.Forms.Add(n2);
            
            // FRM is referred to by this name from ap1; the names n0, n2 and FRM must match the Do
            // operators.
            form.Name = "FRM";

            XForm ap1 = XForm.smethod_0(wr);
            ap1.Matrix = new DraneZo.DOM.Matrix();
            ap1.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
            ap1.Contents.Add(new Operator.GSave(),
                new Operator.ConcatenateMatrix(1, 0, 0, 1, 0, 0),
                new Operator.Do("FRM"),
                new Operator.GRestore());

            ap1.Resources.Forms.Add(form);

            // An existing normal appearance is overwritten; otherwise a new one is added.
            if (States["N"] != null)
                States["N"] = ap1;
            else
                States.Add("N", ap1);
            
            signature_0 = signature;
            signature_0.interface101_0 = ownerDocument.interface101_0;
            // Signing happens after the appearance is set, so the signed content includes the new
            // appearance.
            signature_0.Sign(PartialName, pfx, pass);
            
            Document.smethod_8();
        }
        internal SignatureField(PdfModel.IAnnotationDictionary ifieldDict, Document pdfDoc)
            : base(ifieldDict, pdfDoc)
        {
            // Only a field with a V entry is treated as signed; otherwise Signature stays null.
            if (ifieldDict.imethod_18().imethod_47("V"))
            {
                PdfModel.IPdfDictionary sigDict = ifieldDict.imethod_18()["V"].imethod_18();
                if (sigDict != null)
                {
                    string subFilter = sigDict["SubFilter"].imethod_17().imethod_39();
                    // Only these three SubFilter values are recognized; any other leaves Signature
                    // null and skips the rest.
                    if (subFilter == "adbe.x509.rsa_sha1")
                        signature_0 = new PKCS1(sigDict, ownerDocument.interface101_0);
                    else if (subFilter == "adbe.pkcs7.sha1")
                        signature_0 = new PKCS7(sigDict, ownerDocument.interface101_0);
                    else if (subFilter == "adbe.pkcs7.detached")
                        signature_0 = new PKCS7Detached(sigDict, ownerDocument.interface101_0);
                    if (signature_0 == null)
                        return;
                    if (sigDict.imethod_47("Name"))
                        signature_0.Authority = sigDict["Name"].imethod_16().imethod_39();
                    if (sigDict.imethod_47("Reason"))
                        signature_0.Reason = sigDict["Reason"].imethod_16().imethod_39();
                    if (sigDict.imethod_47("ContactInfo"))
                        signature_0.ContactInfo = sigDict["ContactInfo"].imethod_16().imethod_39();
                    if (sigDict.imethod_47("Location"))
                        signature_0.Location = sigDict["Location"].imethod_16().imethod_39();
                    if (sigDict.imethod_47("M"))
                        signature_0.Date = new PdfModel.PdfDateParser(sigDict["M"].imethod_16()).imethod_0();
                    // ByteRange is copied as integers, in the same order as in the dictionary.
                    signature_0.byteRange = new int[sigDict["ByteRange"].imethod_19().imethod_39()];
                    int counter = 0;
                    foreach (DorroNix.IIntegerObject val in sigDict["ByteRange"].imethod_19())
                        signature_0.byteRange[counter++] = val.imethod_39();
                    signature_0.signatureData = PartialName;
                }
            }
        }
       
       
        /// <summary>
        /// Inits the field
        /// </summary>
        protected override void Initialize(Page page)
        {
            base.Initialize(page);

            GetEngineDictionary().imethod_50("FT", new DorroNix.PdfName("Sig"));
            GetEngineDictionary().imethod_50("F", new DorroNix.PdfNumber(4));
        }
        /// <summary>
        /// Creates a new signatire field.
        /// </summary>
        /// <param name="page">Page to which to add signature.</param>
        /// <param name="rect">Position of signepd field on page.</param>
        /// <remarks>
        /// <para>
        /// Coordinates of lower-left and upper-right corners of rect 
        /// respectively. Values are measured in points where 72 points 
        /// equals 1 inch.
        /// </para>
        /// </remarks>
        public SignatureField(Page page, Rectangle rect)
            : base(page, rect)
        {

        }
        /// <summary>
        /// Signs the document by certitificate, specified by external certificate instance.
        /// </summary>
        /// <param name="signature">Signature object, contains the data to sign the document, certificate, reason of signing, location etc. </param>
        /// <remarks>
        /// <para>
        /// Please use this method to sign the document for desired <see cref="SignatureField"/> contains in it.
        /// It also updates maintainces the security see <see cref="SignatureField"/>.
        /// </para>
        /// </remarks>
        public void Sign(Signature signature)
        {
            // This overload needs the certificate stream inside the signature object; without it,
            // it throws before changing anything.
            if (signature.pfxStream == null)
                throw new ApplicationException("Certificate file was not provided.");
            Sign(signature, signature.pfxStream, signature.password);
        }
       
        /// <summary>
        /// Internal API.
        /// </summary>
        internal void ClearSignature()
        {
            // Throws if the field holds no signature, since signature_0 is dereferenced first.
            signature_0.ResetContents();
            signature_0 = null;
        }
    }
}
