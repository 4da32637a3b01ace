using System;
using Dalrotro.Common.Configuration;
using LxServices;

namespace Dalrotro.Common.Tests
{
    /// <summary>
    /// Starts the document service stand-in with fresh seed data, on the port of the address that
    /// the test App.config gives WebRequestHelper, and stops it after the test.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected readonly LxServicesStandIn _service = new LxServicesStandIn(new Uri(ApplicationConfiguration.ServiceUri).Port);

        protected StandInTest()
        {
            _service.Start();
        }

        public void Dispose()
        {
            _service.Stop();
        }
    }
}
