// The open shipment service's proxy, laid out as a Web Reference gives it: only the data classes
// that the library uses; none of its operations is called.
using System.Xml.Serialization;

namespace DortaTia.OpenShipSrv
{
    [XmlType(Namespace = "http://fedex.com/ws/openship/v11")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/openship/v11")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/openship/v11")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/openship/v11")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING
    }

    [XmlType(Namespace = "http://fedex.com/ws/openship/v11")]
    public partial class CreateOpenShipmentReply
    {
    }
}
