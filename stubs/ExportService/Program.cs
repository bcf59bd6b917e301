// Starts the replacement export service until Ctrl+C: dotnet run --project stubs/ExportService [-- outbox-folder]
using System;
using System.IO;
using System.Threading;

namespace ExportService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var outbox = Path.GetFullPath(args.Length > 0 ? args[0] : "outbox");
            var server = new ExportServer(outbox);
            server.Start();
            Console.WriteLine("Export service at " + server.Address + ", mail into " + outbox + ". Press Ctrl+C to stop.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
