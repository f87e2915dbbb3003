// Stand-in game server: the console program.
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// dotnet run --project stubs/GameServer [port]; the port also comes from env IPET_PORT,
    /// default 5055. Runs until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("IPET_PORT");
            int port = string.IsNullOrEmpty(setting) ? 5055 : int.Parse(setting);
            var server = new Server { Log = Console.Out };
            server.Start(port);
            Console.WriteLine("Game server listening on 127.0.0.1:{0}", server.Port);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
            server.Stop();
        }
    }
}
