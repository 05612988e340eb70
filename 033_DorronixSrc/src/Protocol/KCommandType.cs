namespace Dorronix.Src.Protocol
{
    /// <summary>
    /// The task commands a host sends; the names are the "cmd" strings of the JSON requests.
    /// </summary>
    enum KCommandType
    {
        none = 0,

        // convert
        pdf_to_doc,
        pdf_to_docx,
        pdf_to_pptx,
        pdf_to_xls,
        pdf_to_xlsx,
        pdf_to_jpg,
        pdf_to_png,
        pdf_to_bmp,
        pdf_to_tif,
        pdf_to_gif,
        pdf_to_txt,
        doc_to_pdf,
        docx_to_pdf,
        xls_to_pdf,
        xlsx_to_pdf,
        ppt_to_pdf,
        pptx_to_pdf,
        jpg_to_pdf,
        png_to_pdf,
        bmp_to_pdf,
        txt_to_pdf,

        // operate
        pdf_pickup_pages,
        pdf_delete_pages,
        pdf_encrypt,
        pdf_decrypt,
        pdf_add_watermark,
        pdf_watermark_preview,
        pdf_merge,
        pdf_split,
        pdf_extract_images,
        pdf_compress,
        ppt_extract_pages,
        ppt_merge,
        word_extract_pages,
        word_merge,
        excel_extract_pages,
    }
}
