// Stand-in for the tax authority's CPR address service (eTax_WebService), for local runs and tests.
using System;
using System.ServiceModel;
using System.Threading;

namespace Jalmerel.Federation.Stubs.TaxService
{
    /// <summary>
    /// Hosts <see cref="CPRService"/> with the endpoint of the config file until the process is stopped.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            using (ServiceHost host = new ServiceHost(typeof(CPRService)))
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine("Tax service stand-in listening on {0}", endpoint.Address);
                }
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
