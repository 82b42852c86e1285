using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CapaEntidades_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    /// <summary>
    /// Starts the web API stand-in (stubs/servidor/servidor_api.py) on a free loopback port with a
    /// fresh seeded store, and gives the configuration that points at it.
    /// </summary>
    public class ServidorApi : IDisposable
    {
        public const string Token = "TOKEN-PRUEBAS";
        public static readonly string Raiz = BuscarRaiz();
        private readonly Process proceso;
        public int Puerto { get; }
        /// <summary>The SQL Server stand-in's port: the one of the connection strings (tests/App.config, the sample's).</summary>
        public const int PuertoSql = 14330;
        /// <summary>What the stand-in printed: one line per request, "key data -> status".</summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Pedidos = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public ServidorApi()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            proceso = Process.Start(new ProcessStartInfo("python3", $"-u stubs/servidor/servidor_api.py --port {Puerto} --token {Token} --puerto-sql {PuertoSql}")
            { WorkingDirectory = Raiz, UseShellExecute = false, RedirectStandardOutput = true });
            proceso.OutputDataReceived += (s, e) => { if (e.Data != null) Pedidos.Enqueue(e.Data); };
            proceso.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Puerto).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("El servidor de pruebas no arrancó");
        }

        public ConfiguracionesApp Config(string pToken = Token)
        {
            ConfiguracionesApp c = new ConfiguracionesApp();
            c.ServidorPOST = $"http://127.0.0.1:{Puerto}/";
            c.ServidorIP = "127.0.0.1";
            c.BaseDatos = "club";
            c.TokenAPI = pToken;
            c.NroAccesoListaBlanca = 2;
            return c;
        }

        private static string BuscarRaiz()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "DorleDor.slnx")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        public void Dispose()
        {
            // python3 may be a launcher that starts the interpreter as its child: end that one too
            // (kill, not Process.Kill: a process ended but not yet reaped makes Kill throw)
            Process.Start("pkill", $"-f \"servidor_api.py --port {Puerto} \"").WaitForExit();
            Process.Start("kill", $"-9 {proceso.Id}").WaitForExit();
        }
    }
}
