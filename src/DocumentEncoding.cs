namespace DortaTia
{
    /// <summary>
    /// How a document's bytes are encoded: a PDF file or ZPL printer language.
    /// </summary>
    public enum DocumentEncoding
    {
        Pdf,
        Zpl
    }
}
