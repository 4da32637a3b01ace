// Stand-in for the document service: starts LxServicesStandIn on 127.0.0.1 until the process is
// ended. Usage: mono LxServices.exe [port]; the port defaults to App.config's "port", else 5080.
using System;
using System.Configuration;
using System.Threading;

namespace LxServices
{
    static class Program
    {
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["port"] ?? "5080";
            new LxServicesStandIn(int.Parse(port)).Start();
            Console.WriteLine("LxServices stand-in listening on http://127.0.0.1:{0}/", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
