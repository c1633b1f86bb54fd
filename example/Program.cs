// A shipping desk's part, and no more: one command a run, calling the library and printing what
// comes back. The settings it passes on are in App.config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DortaTia;
using DortaTia.Requests;
using Newtonsoft.Json;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Shown for an unknown command and for a known one with the wrong argument count; square
        /// brackets mark the one optional argument.
        /// </summary>
        private const string Usage = @"Commands:
  validate <street1> <street2> <city> <state> <postal code> <country code>
  ship <request.json>
  delete <tracking number>
  close
  print <printer> <file>
  weigh [part of a device path]";

        /// <summary>
        /// Exit code 0 means the command ran, 2 that the usage text was shown, and 1 that an
        /// exception escaped the command.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                // With no arguments FirstOrDefault yields null, which matches no case and reaches
                // default; each when guard counts the command word too, so "ship a.json" has
                // Length 2 while "ship" alone falls through to usage.
                switch (args.FirstOrDefault())
                {
                    case "validate" when args.Length == 7:
                        // Arguments are positional, so an address without a second street line
                        // still needs an empty string as args[2] to keep the city at args[3].
                        Validate(new AddressToValidate { Street1 = args[1], Street2 = args[2], City = args[3], State = args[4], PostalCode = args[5], CountryCode = args[6] });
                        return 0;
                    case "ship" when args.Length == 2:
                        Ship(args[1]);
                        return 0;
                    case "delete" when args.Length == 2:
                        Console.WriteLine("Deleted: " + new InternationalShipmentHelper(new InternationalShipmentRequest { CountryCode = "US" }).DeleteShipment(args[1]));
                        return 0;
                    case "close" when args.Length == 1:
                        // The null-conditional prints "Severity: " with nothing after it when
                        // CloseGround returns null, rather than throwing.
                        Console.WriteLine("Severity: " + new CloseHelper().CloseGround()?.HighestSeverity);
                        return 0;
                    case "print" when args.Length == 3:
                        Console.WriteLine("Printed: " + FedExPrinterHelper.SendFileToPrinter(args[1], args[2]));
                        return 0;
                    // Length is at least 1 here, so one or two arguments pass: with a second, the
                    // device is searched for by that text, otherwise FindScaleDeviceId picks it.
                    case "weigh" when args.Length <= 2:
                        string devicePath = args.Length == 2 ? ScaleHelper.FindScaleDeviceWithString(args[1]) : ScaleHelper.FindScaleDeviceId();
                        Console.WriteLine("Scale: " + devicePath);
                        Console.WriteLine("Weight: " + new ScaleHelper(devicePath).GetScaleCurrentWeight() + " lb");
                        return 0;
                    default:
                        Console.WriteLine(Usage);
                        return 2;
                }
            }
            catch (Exception e)
            {
                // Every failure, from an unreadable file or bad JSON to a failed service call,
                // ends here with only its message printed and no stack trace.
                Console.WriteLine("Error: " + e.Message);
                return 1;
            }
        }

        private static void Validate(AddressToValidate address)
        {
            AddressValidationResponse response = new AddressValidationHelper(address).ValidateAddress();
            Console.WriteLine("Type: " + response.AddressValidationResponseType);
            StandardizedValidAddress standardized = response.StandardizedValidAddress;
            if (standardized != null)
            {
                // string.Join writes null parts as empty text, so a standardized address with no
                // state leaves two commas side by side in the printed line.
                Console.WriteLine("Standardized: " + string.Join(", ", standardized.AddressLines.Concat(new[]
                    { standardized.City, standardized.StateProvince, standardized.PostalCode, standardized.CountryCode, standardized.Country })));
            }
            foreach (KeyValuePair<string, string> detail in response.ValidationDetails)
            {
                Console.WriteLine("Detail: " + detail.Key + " " + detail.Value);
            }
        }

        private static void Ship(string requestFile)
        {
            var request = JsonConvert.DeserializeObject<InternationalShipmentRequest>(File.ReadAllText(requestFile));
            // A JSON file without ShipDate leaves DateTime's default value, which is taken as
            // unset and replaced by the local current time.
            if (request.ShipDate == default(DateTime))
            {
                request.ShipDate = DateTime.Now;
            }
            InternationalShipmentCreationResult result = new InternationalShipmentHelper(request).GetShipmentWithAllCustomsDocuments();
            Console.WriteLine("Severity: " + result.HighestSeverity);
            Console.WriteLine("Tracking number: " + result.TrackingNumber);
            Console.WriteLine("Charges: base {0}, surcharges {1}, discount {2}, handling {3}, total {4}",
                result.BaseCharge, result.Surcharges, result.TotalDiscount, result.Handling, result.Total);
            // string.Join throws on a null sequence, so a result without notes prints an empty
            // "Notes: " line instead of failing.
            Console.WriteLine("Notes: " + string.Join("; ", result.FedExNotes ?? new List<string>()));
            Console.WriteLine("Used ETD: " + result.UsedEtd);
            int order = 0;
            foreach (ShipmentDoument document in result.Documents ?? new List<ShipmentDoument>())
            {
                // Pre-increment numbers the files from 1: tracking number 7946 with a PDF and then
                // a ZPL document gives 7946-1.pdf and 7946-2.zpl; any encoding other than Pdf gets
                // .zpl.
                string file = result.TrackingNumber + "-" + ++order + (document.DocumentEncoding == DocumentEncoding.Pdf ? ".pdf" : ".zpl");
                // Written to the working directory, overwriting any existing file of the same
                // name.
                File.WriteAllBytes(file, document.DocumentBytes);
                Console.WriteLine("Wrote {0}, {1} copies to print", file, document.CopiesToPrint);
            }
        }
    }
}
