/*
 * Serializable holder for a tracking number, its PDF label bytes and label parts.
 */
using System;
using System.Collections.Generic;

namespace DortaTia
{
    [Serializable]
    public class Label
    {
        public string TrackingNumber { get; set; }

        public byte[] PDFLabel { get; set; }

        public List<string> LabelParts { get; set; }
    }
}
