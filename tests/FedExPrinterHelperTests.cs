/*
 * Sends labels to a printer through FedExPrinterHelper's three entry points and reads back what
 * was spooled. Each test gets its own spool folder, named by WINSPOOL_DIR, with a Zebra subfolder
 * for the one printer that exists. Each print job is expected to appear there as one file. A
 * printer name with no folder must make every call return false and spool nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace DortaTia.Tests
{
    /// <summary>
    /// Runs through the spooler stand-in, stubs/winspool, which test.sh builds and puts on
    /// LD_LIBRARY_PATH.
    /// </summary>
    public class FedExPrinterHelperTests : IDisposable
    {
        private readonly string spool = Path.Combine(Path.GetTempPath(), "spool-" + Guid.NewGuid().ToString("N"));

        public FedExPrinterHelperTests()
        {
            Directory.CreateDirectory(Path.Combine(spool, "Zebra"));
            Environment.SetEnvironmentVariable("WINSPOOL_DIR", spool);
        }

        public void Dispose()
        {
            Directory.Delete(spool, true);
        }

        /// <summary>
        /// The one document the printer holds, taken off the printer.
        /// </summary>
        private string TakeSpooled()
        {
            // Single throws if there are no documents or several, and the delete leaves the folder
            // empty for the next job's check.
            string document = Directory.GetFiles(Path.Combine(spool, "Zebra")).Single();
            string text = File.ReadAllText(document);
            File.Delete(document);
            return text;
        }

        [Fact]
        public void SpoolsBytesFilesAndStrings()
        {
            // The count of 6 means only the first six bytes, ^XA^XZ, are sent and the trailing
            // text is dropped.
            Assert.True(FedExPrinterHelper.SendBytesToPrinter("Zebra", Encoding.ASCII.GetBytes("^XA^XZ extra"), 6, "Label"));
            Assert.Equal("^XA^XZ", TakeSpooled());

            string file = Path.Combine(spool, "label.zpl");
            File.WriteAllText(file, "^XA^FDfile^FS^XZ");
            // Another stream holds the file open for reading, so SendFileToPrinter must still be
            // able to read it while it is shared.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.True(FedExPrinterHelper.SendFileToPrinter("Zebra", file));
            }
            Assert.Equal("^XA^FDfile^FS^XZ", TakeSpooled());

            Assert.True(FedExPrinterHelper.SendSZpltringToPrinter("Zebra", "^XA^FDtext^FS^XZ"));
            Assert.Equal("^XA^FDtext^FS^XZ", TakeSpooled());
        }

        [Fact]
        public void RefusesAPrinterThatDoesNotExist()
        {
            string file = Path.Combine(spool, "label.zpl");
            File.WriteAllText(file, "^XA^XZ");

            Assert.False(FedExPrinterHelper.SendBytesToPrinter("Missing", new byte[] { 1, 2 }, 2, "Label"));
            Assert.False(FedExPrinterHelper.SendFileToPrinter("Missing", file));
            Assert.False(FedExPrinterHelper.SendSZpltringToPrinter("Missing", "^XA^XZ"));
            Assert.Empty(Directory.GetFiles(Path.Combine(spool, "Zebra")));
        }
    }
}
