// Stand-in for the Kactus application server, run as its own program:
// dotnet run --project stubs/AppServer -- <port> [idleSeconds]
using System;
using System.Threading;
using AppServer;

Servidor servidor = new Servidor(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 600, Console.Out);
servidor.Iniciar();
Console.WriteLine("AppServer escuchando en net.tcp://127.0.0.1:" + servidor.Puerto + "/KNmCsabaWCF");
Thread.Sleep(Timeout.Infinite);
