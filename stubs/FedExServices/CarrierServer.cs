// Stand-in for the carrier's ship, address validation and close web services, which can't be
// reached from here. It answers the SOAP 1.1 requests that the proxies in src/ send, on the
// address given as the first argument (e.g. http://127.0.0.1:8081/), and keeps the shipments it
// makes in memory for as long as it runs. The rules it applies are in Carrier.cs.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ship = DortaTia.ShipServiceReference;
using Validation = DortaTia.AddressValidationServiceRef;
using Close = DortaTia.CloseSrv;

namespace FedExServices
{
    public class CarrierServer : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly ConcurrentDictionary<string, XmlSerializer> serializers = new ConcurrentDictionary<string, XmlSerializer>();
        private readonly HttpListener listener = new HttpListener();
        private readonly Carrier carrier = new Carrier();

        public CarrierServer(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            // One background thread takes requests one at a time, so a slow request holds up the
            // rest, unlike the carrier's service, which answers many clients at once.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new CarrierServer(args[0]))
            {
                Console.WriteLine("Carrier stand-in listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        /// <summary>
        /// Dispatches on the body's element; a body it can't read gets a SOAP fault.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            try
            {
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(XName.Get("Body", SoapNamespace)).Elements().First();
                object reply;
                string replyName;
                switch (request.Name.LocalName)
                {
                    case "ProcessShipmentRequest":
                        reply = carrier.ProcessShipment(Read<Ship.ProcessShipmentRequest>(request));
                        replyName = "ProcessShipmentReply";
                        break;
                    case "DeleteShipmentRequest":
                        // The reply is a ShipmentReply; ProcessShipmentReply carries the same
                        // severity and notifications and leaves the rest empty.
                        reply = carrier.DeleteShipment(Read<Ship.DeleteShipmentRequest>(request));
                        replyName = "ShipmentReply";
                        break;
                    case "AddressValidationRequest":
                        reply = carrier.ValidateAddresses(Read<Validation.AddressValidationRequest>(request));
                        replyName = "AddressValidationReply";
                        break;
                    case "GroundCloseRequest":
                        reply = carrier.GroundClose(Read<Close.GroundCloseRequest>(request));
                        replyName = "GroundCloseReply";
                        break;
                    default:
                        throw new InvalidOperationException("No operation takes " + request.Name);
                }
                // The reply is written under the request's own namespace and under the reply name
                // chosen above, with a serializer cached per type and element name.
                Write(context, 200, writer => Serializer(reply.GetType(), replyName, request.Name.NamespaceName).Serialize(writer, reply));
            }
            catch (Exception e)
            {
                string message = (e.InnerException ?? e).Message;
                Write(context, 500, writer =>
                {
                    writer.WriteStartElement("soap", "Fault", SoapNamespace);
                    writer.WriteElementString("faultcode", "soap:Client");
                    writer.WriteElementString("faultstring", "The request could not be read");
                    writer.WriteStartElement("detail");
                    writer.WriteElementString("desc", message);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                });
            }
        }

        private static T Read<T>(XElement element)
        {
            using (XmlReader reader = element.CreateReader())
            {
                return (T)Serializer(typeof(T), element.Name.LocalName, element.Name.NamespaceName).Deserialize(reader);
            }
        }

        private static XmlSerializer Serializer(Type type, string element, string xmlNamespace)
        {
            return serializers.GetOrAdd(type.FullName + " " + element, key => new XmlSerializer(type, new XmlRootAttribute(element) { Namespace = xmlNamespace }));
        }

        private static void Write(HttpListenerContext context, int status, Action<XmlWriter> writeBody)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            context.Response.Close();
        }
    }
}
