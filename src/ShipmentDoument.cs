/*
 * Holds one document's bytes, its encoding and how many copies to print.
 */
namespace DortaTia
{
    public class ShipmentDoument
    {
        public byte[] DocumentBytes { get; set; }

        public DocumentEncoding DocumentEncoding { get; set; }

        public int CopiesToPrint { get; set; }
    }
}
