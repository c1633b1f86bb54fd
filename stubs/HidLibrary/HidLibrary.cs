// Stand-in for the HidLibrary package and the USB scale behind it; no registry here serves the
// package, and there is no HID device. Each device is a file in the folder named by the
// environment variable HIDLIBRARY_DEVICES: its first line is the device's description and its
// second line the bytes of the report the device sends, as decimal numbers separated by spaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HidLibrary
{
    public enum DeviceMode
    {
        NonOverlapped
    }

    public enum ShareMode
    {
        ShareRead
    }

    public class HidReport
    {
        public HidReport(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }

    public class HidDevice
    {
        internal HidDevice(string devicePath)
        {
            DevicePath = devicePath;
            Description = File.ReadLines(devicePath).FirstOrDefault() ?? "";
        }

        public string DevicePath { get; private set; }

        public string Description { get; private set; }

        public bool IsConnected
        {
            get { return File.Exists(DevicePath); }
        }

        public bool IsOpen { get; private set; }

        public void OpenDevice(DeviceMode readMode, DeviceMode writeMode, ShareMode shareMode)
        {
            IsOpen = true;
        }

        /// <summary>
        /// The report is read from the device's file on every call, so a new weight shows at once.
        /// </summary>
        public HidReport ReadReport()
        {
            string line = File.ReadLines(DevicePath).Skip(1).FirstOrDefault() ?? "";
            return new HidReport(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(byte.Parse).ToArray());
        }
    }

    public static class HidDevices
    {
        public static HidDevice GetDevice(string devicePath)
        {
            return File.Exists(devicePath) ? new HidDevice(Path.GetFullPath(devicePath)) : null;
        }

        public static IEnumerable<HidDevice> Enumerate()
        {
            string folder = Environment.GetEnvironmentVariable("HIDLIBRARY_DEVICES");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return Enumerable.Empty<HidDevice>();
            }
            return Directory.GetFiles(folder).OrderBy(path => path).Select(path => new HidDevice(Path.GetFullPath(path)));
        }
    }
}
