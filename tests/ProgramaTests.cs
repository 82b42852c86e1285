using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CapaDatos_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    /// <summary>
    /// A board on a loopback address as the program sees it: the test listens where the
    /// controller's IP and port point, reads the lines the board library stand-in sends, and
    /// writes the board's lines (READ, INPUT, LINK).
    /// </summary>
    public class Placa
    {
        private readonly TcpListener escucha;
        private StreamWriter salida;
        public readonly BlockingCollection<string> Lineas = new BlockingCollection<string>();

        public Placa(string pIp, int pPuerto)
        {
            escucha = new TcpListener(IPAddress.Parse(pIp), pPuerto);
            escucha.Start();
            new Thread(() =>
            {
                TcpClient cliente = escucha.AcceptTcpClient();
                salida = new StreamWriter(cliente.GetStream()) { AutoFlush = true, NewLine = "\n" };
                using (StreamReader lector = new StreamReader(cliente.GetStream(), System.Text.Encoding.GetEncoding("latin1")))
                {
                    string linea;
                    while ((linea = lector.ReadLine()) != null) Lineas.Add(linea);
                }
            }) { IsBackground = true }.Start();
        }

        public void Enviar(string pLinea) { salida.WriteLine(pLinea); }

        /// <summary>
        /// The first line not yet taken that starts with pInicio, waiting for it up to pMs. The
        /// program sends whitelist changes from their own threads, so they may come before or after
        /// the answer.
        /// </summary>
        public string Esperar(string pInicio, int pMs = 8000)
        {
            DateTime limite = DateTime.Now.AddMilliseconds(pMs);
            string linea;
            do
            {
                linea = pendientes.FirstOrDefault(x => x.StartsWith(pInicio));
                if (linea != null)
                {
                    pendientes.Remove(linea);
                    return linea;
                }
            } while (Lineas.TryTake(out linea, Math.Max(0, (int)(limite - DateTime.Now).TotalMilliseconds)) && AgregarVista(linea));
            return null;
        }

        private bool AgregarVista(string pLinea)
        {
            Vistas.Add(pLinea);
            pendientes.Add(pLinea);
            return true;
        }

        private readonly List<string> pendientes = new List<string>();
        public readonly List<string> Vistas = new List<string>();
    }

    /// <summary>
    /// Starts the program the README's way (stubs/iniciar.sh, under xvfb-run) from a copy of its
    /// build folder whose config points at the test's web API stand-in, with the test as both boards.
    /// </summary>
    public class Programa : IDisposable
    {
        public readonly ServidorApi Servidor = new ServidorApi();
        public readonly Placa Placa1 = new Placa("127.0.0.1", 3001);
        public readonly Placa Placa2 = new Placa("127.0.0.2", 3001);
        private readonly Process proceso;
        public readonly string Bin;

        public Programa()
        {
            string origen = Path.Combine(ServidorApi.Raiz, "003_DorleDor", "bin", "Debug", "net48");
            Bin = Path.Combine(Path.GetTempPath(), "dorledor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Bin);
            foreach (string f in Directory.GetFiles(origen)) File.Copy(f, Path.Combine(Bin, Path.GetFileName(f)));
            // The build's config before any run protected it
            string cfg = Path.Combine(Bin, "DorleDor.exe.config");
            File.WriteAllText(cfg, File.ReadAllText(Path.Combine(ServidorApi.Raiz, "003_DorleDor", "obj", "Debug", "net48", "DorleDor.exe.config")).Replace("http://127.0.0.1:8099/", Servidor.Config().ServidorPOST).Replace("TOKEN-DORLEDOR", ServidorApi.Token));
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(ServidorApi.Raiz, "stubs", "iniciar.sh")) { UseShellExecute = false };
            psi.EnvironmentVariables["DORLEDOR_BIN"] = Bin;
            psi.EnvironmentVariables["DORLEDOR_PUERTO_API"] = Servidor.Puerto.ToString();
            psi.EnvironmentVariables.Remove("DISPLAY");
            proceso = Process.Start(psi);
        }

        public void Dispose()
        {
            Process.Start("pkill", "-f \"^mono DorleDor.exe\"").WaitForExit();
            // xvfb-run stops its X server once the program has ended
            if (!proceso.WaitForExit(10000)) proceso.Kill();
            Servidor.Dispose();
            Directory.Delete(Bin, true);
        }
    }

    public class ProgramaTests : IClassFixture<Programa>
    {
        private readonly Programa p;

        public ProgramaTests(Programa pPrograma)
        {
            p = pPrograma;
            // Start: both boards linked and set up (timeouts, start message, relays off, clock).
            foreach (Placa placa in new[] { p.Placa1, p.Placa2 })
            {
                if (placa.Vistas.Any(x => x.StartsWith("TIME"))) continue;
                Assert.NotNull(placa.Esperar("TIME", 60000));
                Assert.Contains(placa.Vistas, x => x.StartsWith("RCV_TIMEOUT|2000"));
                Assert.Contains(placa.Vistas, x => x.StartsWith("DISPLAY") && x.Contains("Norvalen"));
                Assert.Contains(placa.Vistas, x => x.StartsWith("RELE"));
            }
        }

        [Fact]
        public void LecturaEnModoNormalRespondeALaPlacaYMantieneLaListaBlanca()
        {
            p.Placa1.Enviar("READ|1|1001|E");
            Assert.Contains("status=1|msg=BIENVENIDO______|name=GOMEZ ANA", p.Placa1.Esperar("ANSWER"));
            Assert.Contains("access=1001", p.Placa1.Esperar("ADD_USER"));

            p.Placa1.Enviar("READ|1|999999|E");
            Assert.Contains("status=0|msg=La Persona es in", p.Placa1.Esperar("ANSWER"));
            Assert.Contains("access=999999", p.Placa1.Esperar("DEL_USER"));

            // Any other refusal is answered with status 3.
            p.Placa1.Enviar("READ|1|1008|E");
            Assert.Contains("status=3|msg=Socio inactivo", p.Placa1.Esperar("ANSWER"));

            // The external member check (type M) turns the grant of a member behind on fees into a refusal.
            p.Placa1.Enviar("READ|1|1002|E");
            Assert.Contains("access=1002|status=3", p.Placa1.Esperar("ANSWER"));

            // A read from a reader the controller doesn't list is dropped unanswered.
            p.Placa1.Enviar("READ|9|1003|E");
            Assert.Null(p.Placa1.Esperar("ANSWER", 3000));
        }

        [Fact]
        public void AntiPassBackPreguntaSinGrabarYElGiroDelMolineteRegistraElPaso()
        {
            CleverSCA clever = new CleverSCA();
            p.Placa2.Enviar("READ|1|1005|E");
            Assert.Contains("status=1", p.Placa2.Esperar("ANSWER"));
            Assert.Empty(clever.ObtenerUltimosAccesos(p.Servidor.Config(), 5));

            p.Placa2.Enviar("INPUT|0|1");
            Thread.Sleep(2000);
            var pasos = clever.ObtenerUltimosAccesos(p.Servidor.Config(), 5);
            Assert.Single(pasos);
            Assert.Equal("OK", pasos[0].Resultado);

            // A second entry in a row: refused, and the refusal is recorded.
            p.Placa2.Enviar("READ|1|1005|E");
            Assert.Contains("status=3|msg=Antipassback", p.Placa2.Esperar("ANSWER"));
            Assert.Equal("RECHAZADO", clever.ObtenerUltimosAccesos(p.Servidor.Config(), 5)[0].Resultado);
        }
    }
}
