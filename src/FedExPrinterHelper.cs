using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;

namespace DortaTia
{
    /// <summary>
    /// Sends raw printer language data straight to the Windows spooler, so the printer driver does
    /// not render it.
    /// </summary>
    public class FedExPrinterHelper
    {
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Level 1 tells the spooler that DOCINFOA is a DOC_INFO_1 structure.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal class DOCINFOA
        {
            /// <summary>
            /// The three fields must stay in this order to match the native DOC_INFO_1 layout.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
        #region Funcion to send to printer
        /// <summary>
        /// send the given bytes to the printer name.
        /// </summary>
        /// <param name="printerName">Name of printer to send bytes to</param>
        /// <param name="bytes">bytes to send to file</param>
        /// <param name="count">number of bytes in the bytes array</param>
        /// <param name="documnetTitle">purpose of communication</param>
        /// <returns></returns>
        public static bool SendBytesToPrinter(string printerName, byte[] bytes, Int32 count, string documnetTitle)
        {
            // The whole array is copied, but only count bytes are written, so count must not
            // exceed bytes.Length.
            IntPtr unmanagedBytes = Marshal.AllocCoTaskMem(bytes.Length);
            
            Marshal.Copy(bytes, 0, unmanagedBytes, bytes.Length);
            bool flag = FedExPrinterHelper.SendBytesToPrinter(printerName, unmanagedBytes, count, documnetTitle);
            // The memory is freed only on this path; an exception from the send would leak it.
            Marshal.FreeCoTaskMem(unmanagedBytes);
            return flag;
        }

        /// <summary>
        /// @docs: https://support.microsoft.com/en-us/help/322091/how-to-send-raw-data-to-a-printer-by-using-visual-c-net 
        /// This function sends data to the printer that is in native printer languages. to do this it uses Windows Library functions for printing.
        /// </summary>
        /// <param name="szPrinterName">Name of printer to send bytes to</param>
        /// <param name="pBytes">unmannaged bytes to write to printer</param>
        /// <param name="dwCount">number of bytes to communicate</param>
        /// <param name="documentTitle">purpose of communication</param>
        /// <returns></returns>
        private static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount, string documentTitle)
        {
            Int32 dwError = 0, dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            bool bSuccess = false; // Assume failure unless you specifically succeed.
            di.pDocName = documentTitle;
            // The RAW data type makes the spooler pass the bytes through unchanged, as label
            // printers expect.
            di.pDataType = "RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter))
                    {
                        // write what we have to send to the printer.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // Each successful Start call is matched by its End call in reverse order,
                        // whether or not the write succeeded.
                        EndPagePrinter(hPrinter);
                    }
                    // End the document.
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }
            // check there was an error.
            if (bSuccess == false)
            {
                // The error code is read but never returned; callers only get the bool.
                dwError = Marshal.GetLastWin32Error();
            }

            // Success reflects only the WritePrinter call and does not check that dwWritten equals
            // dwCount.
            return bSuccess;
        }

        /// <summary>
        /// @docs: https://support.microsoft.com/en-us/help/809872/how-to-send-a-raw-text-file-to-a-printer-by-using-visual-c
        /// This function reads a file from disk and sends bytes to the printer to print.
        /// </summary>
        /// <param name="szPrinterName">Name of printer to send bytes to</param>
        /// <param name="szFileName">file to read bytes from</param>
        /// <returns></returns>
        public static bool SendFileToPrinter(string szPrinterName, string szFileName)
        {
            // Open the file for reading only.
            FileStream fs = new FileStream(szFileName, FileMode.Open, FileAccess.Read);
            // Create a BinaryReader on the file.
            BinaryReader br = new BinaryReader(fs);

            bool success = false;
            // Unmanaged pointer.
            IntPtr ptrUnmanagedBytes = new IntPtr(0);
            // Convert.ToInt32 throws on files of 2 GB or more.
            int nLength = Convert.ToInt32(fs.Length);

            byte[] Allbytes = br.ReadBytes(nLength);
            // Closing the reader also closes the file stream; an exception before this line leaves
            // the file open.
            br.Close();
            ptrUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);
            Marshal.Copy(Allbytes, 0, ptrUnmanagedBytes, nLength);
            // The file name is used as the spooler document title.
            success = SendBytesToPrinter(szPrinterName, ptrUnmanagedBytes, nLength, szFileName);
            Marshal.FreeCoTaskMem(ptrUnmanagedBytes);
            return success;
        }

        /// <summary>
        /// This function sends a string to the printer which should correspond to printer language code.
        /// </summary>
        /// <param name="szPrinterName">Name of printer to send bytes to</param>
        /// <param name="szString">string to send to printer</param>
        /// <returns></returns>
        public static bool SendSZpltringToPrinter(string szPrinterName, string szString)
        {
            // Returns what the spooler reports for the write.
            IntPtr pBytes;
            // How many characters are in the string?
            Int32 dwCount = szString.Length;
            // Assume that the printer is expecting ANSI text.
            pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            // Send the converted ANSI string to the printer.
            bool success = SendBytesToPrinter(szPrinterName, pBytes, dwCount, "FedEx Label");
            Marshal.FreeCoTaskMem(pBytes);
            return success;
        }
        #endregion
    }
}
