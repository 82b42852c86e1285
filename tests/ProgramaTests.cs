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

// The program tests click on a screen and wait on timers: no other test runs beside them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
                while (true)
                {
                    try { cliente = escucha.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    salida = new StreamWriter(cliente.GetStream()) { AutoFlush = true, NewLine = "\n" };
                    StreamReader lector = new StreamReader(cliente.GetStream(), System.Text.Encoding.GetEncoding("latin1"));
                    new Thread(() =>
                    {
                        try
                        {
                            string linea;
                            while ((linea = lector.ReadLine()) != null) Lineas.Add(linea);
                        }
                        catch (IOException) { }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private TcpClient cliente;

        public void Detener() { escucha.Stop(); }

        /// <summary>The board closes its link.</summary>
        public void Cerrar() { cliente.Close(); }

        /// <summary>Forgets the lines seen so far.</summary>
        public void Limpiar()
        {
            string linea;
            while (Lineas.TryTake(out linea)) { }
            pendientes.Clear();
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
    /// Starts the program the README's way (stubs/iniciar.sh, on an X server of the test's) from a copy of its
    /// build folder whose config points at the test's web API stand-in, with the test as both boards.
    /// </summary>
    public class Programa : IDisposable
    {
        public readonly ServidorApi Servidor = new ServidorApi();
        public readonly Placa Placa1 = new Placa("127.0.0.1", 3001);
        public readonly Placa Placa2 = new Placa("127.0.0.2", 3001);
        private readonly Process proceso;
        private readonly Process xvfb;
        private Process ftp;
        private readonly string display;
        public readonly string Bin;

        public Programa() : this(new string[0]) { }

        /// <summary>Pairs of texts: each first one in the sample config is replaced by the second before the start.</summary>
        protected Programa(params string[] pCambios)
        {
            string origen = Path.Combine(ServidorApi.Raiz, "DorleDor", "bin", "Debug", "net48");
            Bin = Path.Combine(Path.GetTempPath(), "dorledor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Bin);
            foreach (string f in Directory.GetFiles(origen)) File.Copy(f, Path.Combine(Bin, Path.GetFileName(f)));
            // The build's config before any run protected it
            string cfg = Path.Combine(Bin, "DorleDor.exe.config");
            File.WriteAllText(cfg, File.ReadAllText(Path.Combine(ServidorApi.Raiz, "DorleDor", "obj", "Debug", "net48", "DorleDor.exe.config")).Replace("http://127.0.0.1:8099/", Servidor.Config().ServidorPOST).Replace("TOKEN-DORLEDOR", ServidorApi.Token));
            for (int i = 0; i < pCambios.Length; i += 2) File.WriteAllText(cfg, File.ReadAllText(cfg).Replace(pCambios[i], pCambios[i + 1]));
            IniciarFtp();
            // An X server of its own, so that the test can click the program's buttons
            int n = 150;
            while (File.Exists("/tmp/.X" + n + "-lock")) n++;
            display = ":" + n;
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", display + " -screen 0 1280x900x24") { UseShellExecute = false });
            Thread.Sleep(1000);
            AntesDeIniciar();
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(ServidorApi.Raiz, "stubs", "iniciar.sh") + " " + Argumentos) { UseShellExecute = false };
            psi.EnvironmentVariables["DORLEDOR_BIN"] = Bin;
            psi.EnvironmentVariables["DORLEDOR_PUERTO_API"] = Servidor.Puerto.ToString();
            psi.EnvironmentVariables["DISPLAY"] = display;
            // what the notepad.exe stand-in does when the admin mode opens the config: an edit
            psi.EnvironmentVariables["NOTEPAD_SCRIPT"] = "sed -i 's/key=\"LogNivel\" value=\"0\"/key=\"LogNivel\" value=\"3\"/' \"$1\"";
            proceso = Process.Start(psi);
        }


        /// <summary>The FTP server of the whitelist files, as the start script would start it.</summary>
        public void IniciarFtp()
        {
            ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -d stubs/ftp -u \"<FTP_USER>\" -P \"<FTP_PASSWORD>\"")
            { WorkingDirectory = ServidorApi.Raiz, UseShellExecute = false, RedirectStandardError = true });
            ftp.ErrorDataReceived += (s, e) => { };
            ftp.BeginErrorReadLine();
        }

        public void DetenerFtp() { Process.Start("kill", $"-9 {ftp.Id}").WaitForExit(); }

        /// <summary>Start: both boards linked and set up (timeouts, start message, relays off, clock).</summary>
        public void EsperarInicio()
        {
            foreach (Placa placa in new[] { Placa1, Placa2 })
            {
                if (placa.Vistas.Any(x => x.StartsWith("TIME"))) continue;
                Assert.NotNull(placa.Esperar("TIME", 60000));
                Assert.Contains(placa.Vistas, x => x.StartsWith("RCV_TIMEOUT|2500"));
                Assert.Contains(placa.Vistas, x => x.StartsWith("SND_TIMEOUT|3000"));
                Assert.Contains(placa.Vistas, x => x.StartsWith("DISPLAY") && x.Contains("Norvalen"));
                Assert.Contains(placa.Vistas, x => x.StartsWith("RELE"));
                // the boards are set up while the monitor loads; it is on screen a moment later
                Thread.Sleep(1500);
            }
        }

        /// <summary>Clicks at x, y of the main window, as a person would.</summary>
        public void Clic(int x, int y)
        {
            // Without a window manager the window gets the focus only when asked for it
            ClicEn("^DorleDor - ", " windowfocus", x, y);
        }

        /// <summary>Clicks at x, y of the window whose title matches pTitulo.</summary>
        public void ClicVentana(string pTitulo, int x, int y)
        {
            Thread.Sleep(1000);
            ClicEn(pTitulo, "", x, y);
        }

        private void ClicEn(string pTitulo, string pAntes, int x, int y)
        {
            for (int i = 0; i < 20; i++)
            {
                string[] geo = Xdotool($"search --name \"{pTitulo}\"{pAntes} getwindowgeometry --shell").Split('\n');
                if (geo.Any(l => l.StartsWith("X=")))
                {
                    int wx = int.Parse(geo.First(l => l.StartsWith("X=")).Substring(2)), wy = int.Parse(geo.First(l => l.StartsWith("Y=")).Substring(2));
                    Xdotool($"mousemove {wx + x} {wy + y} click 1");
                    return;
                }
                Thread.Sleep(500);
            }
            throw new Exception("No está en pantalla la ventana " + pTitulo);
        }

        public void ClicPantalla(int x, int y)
        {
            Thread.Sleep(1500);
            Xdotool($"mousemove {x} {y} click 1");
        }

        /// <summary>The program's arguments: which screen it starts with.</summary>
        protected virtual string Argumentos => "";

        /// <summary>What the screen holds before the program starts.</summary>
        protected virtual void AntesDeIniciar() { }

        /// <summary>A system tray on the test's screen (bottom right), where the program's icon shows.</summary>
        protected void Bandeja()
        {
            ProcessStartInfo psi = new ProcessStartInfo("trayer", "--edge bottom --align right --widthtype pixel --width 100 --heighttype pixel --height 30") { UseShellExecute = false };
            psi.EnvironmentVariables["DISPLAY"] = display;
            Process.Start(psi);
            Thread.Sleep(1000);
        }

        public void ClicDerechoPantalla(int x, int y)
        {
            Thread.Sleep(1500);
            Xdotool($"mousemove {x} {y} click 3");
        }

        public void Teclas(string pTeclas)
        {
            Thread.Sleep(500);
            Xdotool("key " + pTeclas);
        }

        public void Escribir(string pTexto)
        {
            Thread.Sleep(1500);
            Xdotool($"type {pTexto}");
            Xdotool("key Return");
        }

        /// <summary>Hides a window of the program, as a person would move it aside.</summary>
        public void Ocultar(string pTitulo)
        {
            Xdotool($"search --name \"{pTitulo}\" windowunmap");
        }

        /// <summary>Accepts the message box on screen.</summary>
        public void Aceptar()
        {
            Thread.Sleep(1500);
            Xdotool("key Return");
        }

        private string Xdotool(string pArgs)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xdotool", pArgs) { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["DISPLAY"] = display;
            using (Process x = Process.Start(psi))
            {
                string salida = x.StandardOutput.ReadToEnd();
                x.WaitForExit();
                return salida;
            }
        }

        /// <summary>Whether the window whose title matches pTitulo closed within pMs.</summary>
        public bool SeCerro(string pTitulo, int pMs)
        {
            for (DateTime limite = DateTime.Now.AddMilliseconds(pMs); DateTime.Now < limite; Thread.Sleep(500))
            {
                if (Xdotool($"search --onlyvisible --name \"{pTitulo}\"").Trim() == "") return true;
            }
            return false;
        }

        /// <summary>Whether the program ended within pMs (a process ended but not yet reaped counts).</summary>
        public bool Termino(int pMs)
        {
            string estado = "/proc/" + proceso.Id + "/stat";
            for (DateTime limite = DateTime.Now.AddMilliseconds(pMs); DateTime.Now < limite; Thread.Sleep(200))
            {
                if (proceso.HasExited || !File.Exists(estado) || File.ReadAllText(estado).Split(' ')[2] == "Z") return true;
            }
            return false;
        }

        public void Dispose()
        {
            // kill, not Process.Kill: a program that ended but was not reaped makes Kill throw
            Process.Start("kill", $"-9 {proceso.Id} {ftp.Id}").WaitForExit();
            Process.Start("kill", xvfb.Id.ToString()).WaitForExit();
            xvfb.WaitForExit();
            Placa1.Detener();
            Placa2.Detener();
            Servidor.Dispose();
            Directory.Delete(Bin, true);
        }
    }

    [CollectionDefinition("Programa")]
    public class ColeccionPrograma { }

    [Collection("Programa")]
    public class ProgramaTests : IClassFixture<Programa>
    {
        private readonly Programa p;

        public ProgramaTests(Programa pPrograma)
        {
            p = pPrograma;
            p.EsperarInicio();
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

        [Fact]
        public void PulsosDeRelayDelControladorSeleccionadoYDeTodosDesdeElAcceso()
        {
            p.Placa1.Limpiar();
            p.Placa2.Limpiar();
            p.Clic(884, 517);
            Assert.NotNull(p.Placa1.Esperar("RELE|node=1|id=1|mode=0"));
            Assert.Null(p.Placa2.Esperar("RELE", 1500));
            p.Placa1.Limpiar();
            p.Clic(641, 322);
            Assert.NotNull(p.Placa1.Esperar("RELE|node=1|id=1|mode=0"));
            Assert.NotNull(p.Placa2.Esperar("RELE|node=1|id=1|mode=0"));
        }

        [Fact]
        public void SincronizacionDeNovedadesBloqueaCambiaLaCredencialYDesbloquea()
        {
            p.Placa1.Limpiar();
            p.Clic(686, 571);
            Assert.NotNull(p.Placa1.Esperar("BLOCK|node=1|cause=2"));
            Assert.NotNull(p.Placa1.Esperar("DEL_USER|node=1|access=901"));
            Assert.Contains("access=1001", p.Placa1.Esperar("ADD_USER"));
            Assert.Contains("access=1001|id=1|size=6|data=0A1B2C3D4E5F", p.Placa1.Esperar("WRITE_TEMPLATE"));
            Assert.NotNull(p.Placa1.Esperar("BLOCK|node=1|cause=0"));
            p.Aceptar();
        }

        [Fact]
        public void ModosLiberadoYPanicoReabrenElMonitor()
        {
            p.Placa1.Limpiar();
            p.Clic(183, 25);
            p.Aceptar();
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));
            Assert.NotNull(p.Placa1.Esperar("TIME"));
            p.Placa1.Enviar("READ|1|999999|E");
            Assert.Contains("status=1|msg=AVANCE (L)", p.Placa1.Esperar("ANSWER"));

            p.Clic(294, 25);
            p.Aceptar();
            Assert.NotNull(p.Placa1.Esperar("RELE|node=1|id=1|mode=253"));
            Assert.Contains("AVANCE POR FAVOR", p.Placa1.Esperar("DISPLAY|node=1|timer=86400000"));
            p.Placa1.Enviar("READ|1|1001|E");
            Assert.Null(p.Placa1.Esperar("ANSWER", 3000));

            p.Clic(58, 25);
            p.Aceptar();
            p.Placa1.Limpiar();
            Assert.NotNull(p.Placa1.Esperar("TIME"));
            p.Placa1.Enviar("READ|1|1001|E");
            Assert.Contains("status=1|msg=BIENVENIDO", p.Placa1.Esperar("ANSWER"));
        }

        [Fact]
        public void ReporteYLogDetalladoConsultanAlServidor()
        {
            p.Clic(400, 25);
            p.ClicVentana("ltimas Entradas", 465, 21);
            p.ClicVentana("ltimas Entradas", 341, 23);
            p.ClicVentana("ltimas Entradas", 465, 21);
            Thread.Sleep(1000);
            Assert.Equal(2, p.Servidor.Pedidos.Count(x => x.StartsWith("CP_CD_ES_Rpt_Global_Ult_Accesos {\"pCantUltRegistros\":\"50\",\"pId_Acceso\":\"0\"} -> 200")));
            p.Ocultar("ltimas Entradas");

            p.Clic(619, 25);
            p.ClicVentana("Log Detallado", 465, 21);
            Thread.Sleep(1000);
            Assert.Contains(p.Servidor.Pedidos, x => x.StartsWith("CP_SCA_ConsultarLog {\"pCantUltRegistros\":\"50\",\"pId_Acceso\":\"0\"} -> 200"));
            p.Ocultar("Log Detallado");
        }

        [Fact]
        public void ConfiguracionRechazaUnaClaveMalaEditaYExporta()
        {
            string config = Path.Combine(p.Bin, "DorleDor.exe.config"), plano = config + ".plano";
            File.Delete(plano);
            p.Clic(725, 25);
            p.Escribir("mala");
            p.Aceptar();
            Thread.Sleep(1000);
            Assert.False(File.Exists(plano));

            // No = a plain copy
            p.Clic(725, 25);
            p.Escribir("admin-dorledor");
            p.ClicPantalla(640, 467);
            p.Aceptar();
            Assert.Contains("key=\"LogNivel\" value=\"0\"", File.ReadAllText(plano));

            // Yes = unprotect, edit in Notepad, protect again
            p.Clic(725, 25);
            p.Escribir("admin-dorledor");
            p.ClicPantalla(549, 467);
            p.Aceptar();
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(config), "<EncryptedData>").Count);
            // the edit stays through a change of mode and back
            p.Placa1.Limpiar();
            p.Clic(183, 25);
            p.Aceptar();
            Assert.NotNull(p.Placa1.Esperar("TIME"));
            p.Clic(58, 25);
            p.Aceptar();
            p.Placa1.Limpiar();
            Assert.NotNull(p.Placa1.Esperar("TIME"));
            p.Clic(725, 25);
            p.Escribir("admin-dorledor");
            p.ClicPantalla(640, 467);
            p.Aceptar();
            Assert.Contains("key=\"LogNivel\" value=\"3\"", File.ReadAllText(plano));
            Assert.Contains("key=\"ModoOperacion\" value=\"N\"", File.ReadAllText(plano));
        }
    }

    /// <summary>MetodoComunicacion 0 with the database down: the connection string points at a closed port.</summary>
    public class ProgramaModoLocalSinBase : Programa
    {
        public ProgramaModoLocalSinBase() : base("key=\"MetodoComunicacion\" value=\"1\"", "key=\"MetodoComunicacion\" value=\"0\"", "127.0.0.1,14330", "127.0.0.1,14339") { }
    }

    /// <summary>MetodoComunicacion 0: SQL Server (its stand-in) answers the access and the name.</summary>
    public class ProgramaModoLocal : Programa
    {
        public ProgramaModoLocal() : base("key=\"MetodoComunicacion\" value=\"1\"", "key=\"MetodoComunicacion\" value=\"0\"") { }
    }

    [Collection("Programa")]
    public class ProgramaModoLocalTests : IClassFixture<ProgramaModoLocal>
    {
        private readonly ProgramaModoLocal p;

        public ProgramaModoLocalTests(ProgramaModoLocal pPrograma)
        {
            p = pPrograma;
            p.EsperarInicio();
        }

        [Fact]
        public void LecturaDecididaPorSqlServer()
        {
            CleverSCA clever = new CleverSCA();
            p.Placa1.Enviar("READ|1|1003|E");
            Assert.Contains("status=1|msg=BIENVENIDO______|name=LOPEZ MARIA", p.Placa1.Esperar("ANSWER"));
            Assert.Single(clever.ObtenerUltimosAccesos(p.Servidor.Config(), 3));

            // anti-passback controller: only the decision (SinGrabado), nothing recorded
            p.Placa2.Enviar("READ|1|1005|E");
            Assert.Contains("status=1|msg=BIENVENIDO______|name=SOSA LAURA", p.Placa2.Esperar("ANSWER"));
            Assert.Empty(clever.ObtenerUltimosAccesos(p.Servidor.Config(), 5));

            p.Placa1.Enviar("READ|1|4242|E");
            Assert.Contains("status=0|msg=La Persona es in", p.Placa1.Esperar("ANSWER"));
        }
    }

    /// <summary>The client upload screen; its list comes from SQL Server.</summary>
    public class ProgramaClientes : Programa
    {
        protected override string Argumentos => "/clientes";
    }

    [Collection("Programa")]
    public class ClientesTests : IClassFixture<ProgramaClientes>
    {
        private readonly ProgramaClientes p;

        public ClientesTests(ProgramaClientes pPrograma) { p = pPrograma; }

        [Fact]
        public void SubirBorrarYCerrar()
        {
            // links to this PC's boards; the upload goes to the last link opened
            Assert.NotNull(p.Placa1.Esperar("TIME", 60000));
            Assert.NotNull(p.Placa2.Esperar("TIME", 10000));
            Thread.Sleep(1500);
            p.ClicVentana("Importador de Datos", 484, 365);
            string[] usuarios = Enumerable.Range(0, 7).Select(i => p.Placa2.Esperar("ADD_USER")).ToArray();
            Assert.Equal(new[] { "DIAZ PEDRO", "GOMEZ ANA", "LOPEZ MARIA", "PEREZ JUAN", "RUIZ CARLOS", "SOSA LAURA", "VEGA SOFIA" }, usuarios.Select(x => x.Split('|')[5].Substring(5)));
            Assert.Contains("access=12345678", usuarios[6]);
            // batches of five: each user keeps its own id
            Assert.Equal(Enumerable.Range(1, 7).Select(n => $"id={n}"), usuarios.Select(x => x.Split('|')[2]));
            p.Aceptar();

            p.Placa1.Limpiar();
            p.ClicVentana("Importador de Datos", 257, 365);
            Assert.NotNull(p.Placa1.Esperar("FLUSH_TEMPLATES"));
            Assert.NotNull(p.Placa1.Esperar("FLUSH_TABLE"));
            p.Aceptar();

            p.ClicVentana("Importador de Datos", 720, 365);
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));
            Assert.True(p.Termino(30000));
        }
    }

    /// <summary>The program started with a system tray on the screen.</summary>
    public class ProgramaConBandeja : Programa
    {
        // the tray ends with the test's X server
        protected override void AntesDeIniciar() { Bandeja(); }
    }

    [Collection("Programa")]
    public class ProgramaBandejaTests : IClassFixture<ProgramaConBandeja>
    {
        private readonly ProgramaConBandeja p;

        public ProgramaBandejaTests(ProgramaConBandeja pPrograma)
        {
            p = pPrograma;
            p.EsperarInicio();
        }

        [Fact]
        public void ElMenuDeLaBandejaCierraElPrograma()
        {
            p.Placa1.Limpiar();
            p.ClicDerechoPantalla(1266, 882);
            p.ClicPantalla(1170, 868);
            // closing the main window closes the monitor: relays off, links closed
            Assert.NotNull(p.Placa1.Esperar("RELE|node=1|id=255|mode=254"));
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));
            Assert.True(p.SeCerro("^DorleDor - ", 30000));
        }
    }

    /// <summary>Event mode, with today's event and the whitelist sync timer at one minute.</summary>
    public class ProgramaEvento : Programa
    {
        public ProgramaEvento() : base("key=\"ModoEvento\" value=\"N\"", "key=\"ModoEvento\" value=\"S\"",
            "14/12/2026 20:00", DateTime.Now.ToString("dd/MM/yyyy") + " 20:00",
            "key=\"TimerSincrNovedades\" value=\"5\"", "key=\"TimerSincrNovedades\" value=\"1\"") { }
    }

    [Collection("Programa")]
    public class ProgramaEventoTests : IClassFixture<ProgramaEvento>
    {
        private readonly ProgramaEvento p;

        public ProgramaEventoTests(ProgramaEvento pPrograma)
        {
            p = pPrograma;
            p.EsperarInicio();
        }

        [Fact]
        public void ElTimerSincronizaLasNovedades()
        {
            Assert.NotNull(p.Placa1.Esperar("BLOCK|node=1|cause=2", 90000));
            Assert.NotNull(p.Placa1.Esperar("DEL_USER|node=1|access=901"));
            Assert.Contains("access=1001", p.Placa1.Esperar("ADD_USER"));
            Assert.NotNull(p.Placa1.Esperar("BLOCK|node=1|cause=0"));
        }

        [Fact]
        public void CambiarFechaGuardaLaFechaDelEvento()
        {
            p.Clic(1021, 36);
            p.ClicVentana("Fecha del Evento", 23, 25);
            p.Teclas("Up");
            p.ClicVentana("Fecha del Evento", 290, 25);
            p.Aceptar();

            // read back through the admin mode's plain copy
            p.Clic(725, 25);
            p.Escribir("admin-dorledor");
            p.ClicPantalla(640, 467);
            p.Aceptar();
            Assert.Contains("key=\"FechaEvento\" value=\"" + DateTime.Now.AddDays(1).ToString("dd/MM/yyyy") + " 20:00\"", File.ReadAllText(Path.Combine(p.Bin, "DorleDor.exe.config.plano")));
        }
    }

    /// <summary>A key of the config left empty.</summary>
    public class ProgramaClaveVacia : Programa
    {
        public ProgramaClaveVacia() : base("key=\"LogNivel\" value=\"0\"", "key=\"LogNivel\" value=\"\"") { }
    }

    [Collection("Programa")]
    public class ProgramaClaveVaciaTests : IClassFixture<ProgramaClaveVacia>
    {
        private readonly ProgramaClaveVacia p;

        public ProgramaClaveVaciaTests(ProgramaClaveVacia pPrograma) { p = pPrograma; }

        [Fact]
        public void UnaClaveVaciaSeInformaAntesDeTerminar()
        {
            Assert.False(p.Termino(12000));
            p.Aceptar();
            Assert.True(p.Termino(10000));
            Assert.Null(p.Placa1.Esperar("OPEN", 100));
        }
    }

    /// <summary>No messages on the boards' displays; the whitelist still loads online.</summary>
    public class ProgramaSinMensajesDisplay : Programa
    {
        public ProgramaSinMensajesDisplay() : base("key=\"FlagMuestraMensajesDisplay\" value=\"1\"", "key=\"FlagMuestraMensajesDisplay\" value=\"0\"") { }
    }

    [Collection("Programa")]
    public class ProgramaSinMensajesDisplayTests : IClassFixture<ProgramaSinMensajesDisplay>
    {
        private readonly ProgramaSinMensajesDisplay p;

        public ProgramaSinMensajesDisplayTests(ProgramaSinMensajesDisplay pPrograma) { p = pPrograma; }

        [Fact]
        public void LaLecturaSeRespondeYCargaLaListaBlanca()
        {
            Assert.NotNull(p.Placa1.Esperar("TIME", 60000));
            Thread.Sleep(1500);
            p.Placa1.Enviar("READ|1|1001|E");
            Assert.Contains("status=1", p.Placa1.Esperar("ANSWER"));
            Assert.Contains("access=1001|status=1|name=GOMEZ ANA|msg=BIENVENIDO______", p.Placa1.Esperar("ADD_USER"));
        }
    }

    [Collection("Programa")]
    public class ProgramaModoLocalSinBaseTests : IClassFixture<ProgramaModoLocalSinBase>
    {
        private readonly ProgramaModoLocalSinBase p;

        public ProgramaModoLocalSinBaseTests(ProgramaModoLocalSinBase pPrograma) { p = pPrograma; }

        [Fact]
        public void SinServidorDeBaseDeDatosNoAbreElMonitor()
        {
            // MetodoComunicacion 0: the database check fails (no SQL Server answers the sample's
            // connection string), the program says so and opens no link to the boards.
            Assert.Null(p.Placa1.Esperar("OPEN", 12000));
            p.Aceptar();
            Assert.Null(p.Placa1.Esperar("OPEN", 3000));
            Assert.Null(p.Placa2.Esperar("OPEN", 100));
            Assert.False(p.Termino(100));
        }
    }

    [Collection("Programa")]
    public class ProgramaCierreTests : IClassFixture<Programa>
    {
        private readonly Programa p;

        public ProgramaCierreTests(Programa pPrograma)
        {
            p = pPrograma;
            p.EsperarInicio();
        }

        /// <summary>
        /// Reconectar acts on the window that is active; without a window manager a click on the
        /// window makes it so, and the button may need a second click, as a person would give it.
        /// </summary>
        private bool Reconectar(Placa pPlaca)
        {
            pPlaca.Limpiar();
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(1000);
                p.Clic(1050, 25);
                Thread.Sleep(500);
                p.Clic(498, 25);
                // a second click on a monitor already opening would close it
                if (pPlaca.Esperar("OPEN", 5000) != null) return pPlaca.Esperar("TIME", 15000) != null;
            }
            return false;
        }

        [Fact]
        public void CerrarResetearYLaCaidaDelEnlace()
        {
            // Cerrar: relays off, then the links close.
            p.Placa1.Limpiar();
            p.Clic(1001, 571);
            Assert.NotNull(p.Placa1.Esperar("RELE|node=1|id=255|mode=254"));
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));

            // Reconectar opens the monitor again.
            Assert.True(Reconectar(p.Placa1));

            // Cause 3 only warns: the monitor still answers.
            p.Placa1.Enviar("LINK|3");
            Thread.Sleep(1000);
            p.Placa1.Enviar("READ|1|1001|E");
            Assert.NotNull(p.Placa1.Esperar("ANSWER"));
            Assert.Contains(new CleverSCA().CP_CD_LOG_Detallado_Ult_Accesos_POST(p.Servidor.Config(), 50, 0), x => x.Descripcion.StartsWith("ADVERTENCIA") && x.Tipo == "IN");

            // Resetear placas: reset, then close.
            p.Clic(837, 571);
            p.Aceptar();
            Assert.NotNull(p.Placa1.Esperar("RESET"));
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));

            // The board closing its link is critical: logged, posted, and the program ends.
            Assert.True(Reconectar(p.Placa2), "Reconectar");
            p.Placa2.Cerrar();
            Assert.True(p.Termino(30000), "Termino");
            Assert.Contains(new CleverSCA().CP_CD_LOG_Detallado_Ult_Accesos_POST(p.Servidor.Config(), 50, 2), x => x.Tipo == "ER" && x.Descripcion.Contains("EventoConexion"));
        }
    }

    /// <summary>The unattended whitelist import, as the scheduled task starts it (no fingerprint reader).</summary>
    public class ProgramaImportarLB : Programa
    {
        public ProgramaImportarLB() : base("key=\"UtilizaLectorHuella\" value=\"1\"", "key=\"UtilizaLectorHuella\" value=\"0\"") { }
        protected override string Argumentos => "/importarlb";
    }

    [Collection("Programa")]
    public class ImportarLBTests : IClassFixture<ProgramaImportarLB>
    {
        private readonly ProgramaImportarLB p;

        public ImportarLBTests(ProgramaImportarLB pPrograma) { p = pPrograma; }

        [Fact]
        public void ImportacionDesatendidaCargaCadaAccesoEnSusPlacasYTermina()
        {
            foreach (Placa placa in new[] { p.Placa1, p.Placa2 })
            {
                Assert.NotNull(placa.Esperar("BLOCK|node=1|cause=2", 60000));
                Assert.NotNull(placa.Esperar("FLUSH_TEMPLATES"));
                Assert.NotNull(placa.Esperar("FLUSH_TABLE"));
            }
            Assert.True(p.Termino(30000));
            string[] Lineas(Placa pPlaca) => pPlaca.Vistas.Concat(pPlaca.Lineas).ToArray();
            // each access's members in order, with ids from 1, whatever order the list came in
            string[] Usuarios(Placa pPlaca) => Lineas(pPlaca).Where(x => x.StartsWith("ADD_USER")).Select(x => string.Join("|", x.Split('|').Skip(2).Take(2))).ToArray();
            string[] Esperados(params int[] pCredenciales) => pCredenciales.Select((c, n) => $"id={n + 1}|access={c}").ToArray();
            Assert.Equal(Esperados(1001, 1002, 1003, 1004, 1005, 1006), Usuarios(p.Placa1));
            Assert.Equal(Esperados(1001, 1002, 1005, 12345678), Usuarios(p.Placa2));
            // the turnstiles unblock once, after the last access is loaded
            Assert.Equal("BLOCK|node=1|cause=0", Lineas(p.Placa2).SkipWhile(x => !x.StartsWith("FLUSH_TABLE")).Skip(5).Single());
            Assert.Contains(p.Servidor.Pedidos, x => x.StartsWith("CP_SCA_RegistrarLog") && x.Contains("Acceso 2 finalizada. Se importaron: 4"));
        }
    }

    /// <summary>The whitelist and fingerprint import from the FTP server (Debian's pyftpdlib serving stubs/ftp).</summary>
    public class ProgramaImportarLBArch : Programa
    {
        protected override string Argumentos => "/importarlbarch";
    }

    [Collection("Programa")]
    public class ImportarLBArchTests : IClassFixture<ProgramaImportarLBArch>
    {
        private readonly ProgramaImportarLBArch p;

        public ImportarLBArchTests(ProgramaImportarLBArch pPrograma) { p = pPrograma; }

        [Fact]
        public void ProcesarDescargaPorFtpYSubeSoloHuellasDeLaListaBlanca()
        {
            Assert.NotNull(p.Placa1.Esperar("OPEN", 60000));

            // with the FTP server down the download fails: the screen says so and stays, and Procesar starts again
            p.DetenerFtp();
            p.ClicVentana("Importar Lista Blanca", 440, 710);
            p.Aceptar();
            p.Aceptar();
            Assert.False(p.Termino(3000));
            Assert.Null(p.Placa1.Esperar("BLOCK", 100));
            p.IniciarFtp();

            p.ClicVentana("Importar Lista Blanca", 440, 710);
            p.Aceptar();
            Assert.NotNull(p.Placa1.Esperar("FLUSH_TABLE", 20000));
            // batches of five: each member keeps its own id
            Assert.Equal(Enumerable.Range(1, 6).Select(n => $"id={n}"), Enumerable.Range(0, 6).Select(n => p.Placa1.Esperar("ADD_USER").Split('|')[2]));
            Assert.NotNull(p.Placa1.Esperar("FLUSH_TEMPLATES", 20000));
            string[] huellas = { p.Placa1.Esperar("WRITE_TEMPLATE", 20000), p.Placa1.Esperar("WRITE_TEMPLATE"), p.Placa1.Esperar("WRITE_TEMPLATE") };
            Assert.Equal(new[] { "access=1001", "access=1001", "access=1005" }, huellas.Select(x => x.Split('|')[3]));
            // credential 1008 has a fingerprint in the file but is not on the whitelist
            Assert.Null(p.Placa1.Esperar("WRITE_TEMPLATE", 3000));
            Assert.True(File.Exists(Path.Combine(p.Bin, "listablanca.csv")));
            Assert.Equal(File.ReadAllText(Path.Combine(ServidorApi.Raiz, "stubs", "ftp", "huellas.csv")), File.ReadAllText(Path.Combine(p.Bin, "huellas.csv")));
            p.Aceptar();

            // Cerrar closes the links and the screen
            p.Placa1.Limpiar();
            p.ClicVentana("Importar Lista Blanca", 800, 711);
            Assert.NotNull(p.Placa1.Esperar("CLOSE"));
            Assert.True(p.Termino(30000));
        }
    }
}
