using System;
using FedExServices;
using Xunit;

// The tests share one carrier stand-in, one database and one set of environment variables.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DortaTia.Tests
{
    /// <summary>
    /// Starts the carrier stand-in on the address that App.config gives the proxies.
    /// </summary>
    public class CarrierFixture : IDisposable
    {
        private readonly CarrierServer server = new CarrierServer("http://127.0.0.1:8081/");

        public void Dispose()
        {
            server.Dispose();
        }
    }

    [CollectionDefinition("Carrier")]
    public class CarrierCollection : ICollectionFixture<CarrierFixture>
    {
    }
}
