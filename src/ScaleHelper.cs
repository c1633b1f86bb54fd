/*
 * Reads a weight from a USB HID scale through HidLibrary. The static methods list HID devices as a
 * map from device path to description, then pick a path by a description containing "weighing" or
 * by a path containing a search string. That path goes to the constructor, which keeps the device,
 * and GetScaleCurrentWeight opens it and decodes one five-byte report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HidLibrary;

namespace DortaTia
{
    /// <summary>
    /// inspired by
    /// https://stackoverflow.com/questions/38288272/here-is-a-trick-that-i-got-to-read-the-weight-from-the-usb-weight-scale-named-e
    /// </summary>
    public class ScaleHelper
    {
        private HidDevice currentDevice;
        private List<HidDevice> devices;

        public ScaleHelper(string devicePath)
        {
            currentDevice = HidDevices.GetDevice(devicePath);
        }

        /// <summary>
        /// First throws when no description matches; the catch turns that into a null return.
        /// </summary>
        public static string FindScaleDeviceId()
        {
            Dictionary<string, string> allDevices = GetAllDevices();
            try
            {
                KeyValuePair<string, string> deviceInfo = allDevices.First(x =>
                {
                    return x.Value.ToLower().Contains("weighing");
                });
                    
                return deviceInfo.Key;
            }
            catch(Exception)
            {

            }

            return null;
        }

        public static string FindScaleDeviceWithString(string searchString)
        {
            Dictionary<string, string> allDevices = GetAllDevices();
            try
            {
                KeyValuePair<string, string> deviceInfo = allDevices.First(x =>
                {
                    // The path is lowercased before comparing, so searchString must be lower case
                    // to match.
                    return x.Key.ToLower().Contains(searchString);
                });

                return deviceInfo.Key;
            }
            catch(Exception)
            {

            }

            return null;
        }

        public static Dictionary<string, string> GetAllDevices()
        {
            // ToDictionary throws if two devices report the same DevicePath.
            return HidDevices.Enumerate().ToDictionary(device => device.DevicePath, device => device.Description);
        }

        public decimal GetScaleCurrentWeight()
        {
            if (currentDevice == null)
            {
                throw new Exception("No scale is setup");
            }
            if (!currentDevice.IsConnected)
            {
                throw new Exception("Scale is not connected");
            }

            try
            {
                currentDevice.OpenDevice(DeviceMode.NonOverlapped, DeviceMode.NonOverlapped, ShareMode.ShareRead);
            }
            catch (Exception err)
            {
                throw new Exception("Could not open device communication", err);
            }
            if (currentDevice.IsOpen)
            {
                HidReport report = currentDevice.ReadReport();
                if (report.Data.Length != 5)
                {
                    throw new Exception("Data from scale not formatted correctly");
                }
                // Byte 4 is the high byte and byte 3 the low byte, in hundredths: Data[3]=10 and
                // Data[4]=1 give 266, returned as 2.66.
                decimal addition = report.Data[4] * 256;
                decimal currentWeight = report.Data[3] + addition;
                return currentWeight / 100;
            }
            // Reached only when opening raised no exception but the device still is not open.
            return 0;
        }
    }
}
