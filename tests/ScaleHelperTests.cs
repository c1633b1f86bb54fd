/*
 * Checks ScaleHelper's device lookups and weight reading against HID devices that exist as files
 * in a temporary folder named by HIDLIBRARY_DEVICES. Each test gets a new folder through the
 * constructor and loses it in Dispose. AddDevice writes a device file as its description line
 * followed by its report line.
 */
using System;
using System.IO;
using Xunit;

namespace DortaTia.Tests
{
    public class ScaleHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "hid-" + Guid.NewGuid().ToString("N"));

        public ScaleHelperTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("HIDLIBRARY_DEVICES", folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string AddDevice(string name, string description, string report)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, new[] { description, report });
            return path;
        }

        [Fact]
        public void FindsTheScaleAndReadsItsWeight()
        {
            AddDevice("keyboard-0001", "USB Keyboard", "1 2");
            // The keyboard sorts ahead of the scale in the folder, so the lookups must pick the
            // scale out from several devices. The test expects a weight of 3.00 from this
            // five-byte report.
            string scale = AddDevice("scale-0922", "Stamps.com Weighing Scale", "0 0 0 44 1");

            Assert.Equal(scale, ScaleHelper.FindScaleDeviceId());
            Assert.Equal(scale, ScaleHelper.FindScaleDeviceWithString("0922"));
            Assert.Equal("USB Keyboard", ScaleHelper.GetAllDevices()[Path.Combine(folder, "keyboard-0001")]);
            Assert.Equal(3.00m, new ScaleHelper(scale).GetScaleCurrentWeight());
        }

        [Fact]
        public void RefusesAMissingDeviceAndABadReport()
        {
            AddDevice("keyboard-0001", "USB Keyboard", "1 2");
            Assert.Null(ScaleHelper.FindScaleDeviceId());
            Assert.Null(ScaleHelper.FindScaleDeviceWithString("nothing"));

            // A path with no device file must throw rather than return a weight, and a four-byte
            // report is rejected as badly formatted.
            Exception missing = Assert.Throws<Exception>(() => new ScaleHelper(Path.Combine(folder, "none")).GetScaleCurrentWeight());
            Assert.Equal("No scale is setup", missing.Message);

            string shortReport = AddDevice("scale-0922", "Weighing Scale", "0 0 44 1");
            Exception badReport = Assert.Throws<Exception>(() => new ScaleHelper(shortReport).GetScaleCurrentWeight());
            Assert.Equal("Data from scale not formatted correctly", badReport.Message);
        }
    }
}
