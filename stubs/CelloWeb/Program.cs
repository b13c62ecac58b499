// Starts the stand-ins for a Cello's web server and for the firmware cloud until killed:
//   CelloWeb.exe FIRMWAREFOLDER [CELLO_URL [CLOUD_URL [MAC]]]
// (defaults http://127.0.0.1:47080/, http://127.0.0.1:47090/, AABBCCDDEEFF).
using System;
using System.Threading;

namespace CelloWeb
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("CelloWeb.exe FIRMWAREFOLDER [CELLO_URL [CLOUD_URL [MAC]]]");
                return;
            }

            var cello = new CelloWebServer(args.Length > 1 ? args[1] : "http://127.0.0.1:47080/", args.Length > 3 ? args[3] : "AABBCCDDEEFF");
            var cloud = new FirmwareCloud(args.Length > 2 ? args[2] : "http://127.0.0.1:47090/", args[0]);
            cello.Start();
            cloud.Start();
            Console.WriteLine("Cello " + cello.Mac + " web server and firmware cloud (" + cloud.Folder + ") running");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
