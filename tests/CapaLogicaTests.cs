using System;
using System.IO;
using System.Linq;
using CapaEntidades_PELLEREN;
using CapaLogica_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    /// <summary>
    /// The logic layer's classes as the forms call them.
    /// </summary>
    public class CapaLogicaTests : IClassFixture<ServidorApi>
    {
        private readonly ServidorApi servidor;

        public CapaLogicaTests(ServidorApi pServidor) { servidor = pServidor; }

        [Fact]
        public void AccesosYControladoresDeEstaPcConSusLectores()
        {
            var accesos = new CapaLogica_PELLEREN.CD_Accesos().TraerAccesosIntelektron(servidor.Config());
            Assert.Equal(new[] { 1, 2 }, accesos.Select(x => x.Id_Acceso));
            Assert.All(accesos, x => Assert.Equal(1, x.Cant_Controladores));

            var controladores = new CapaLogica_PELLEREN.CD_Controladores().TraerControladoresIntelektron(servidor.Config());
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, controladores.Select(x => x.Intelek_IP));
            Assert.True(controladores[1].Flag_AntiPassBack);
            Assert.Equal((ushort)1, controladores[0].Intelek_NroNodo);
            Assert.Equal("Pileta", controladores[1].Acceso);
            Assert.Equal(new[] { "D", "D10" }, controladores[1].Lista_Lectores_Conectados.Select(x => x.Tipo_Conversion));

            ConfiguracionesApp otraPc = servidor.Config();
            otraPc.ServidorIP = "10.9.9.9";
            Assert.Empty(new CapaLogica_PELLEREN.CD_Accesos().TraerAccesosIntelektron(otraPc));
        }

        [Fact]
        public void ListaBlancaPorPostDeLosAccesosPedidos()
        {
            var lb = new CapaLogica_PELLEREN.ListasBlancas();
            var acceso2 = lb.TraerListasBlancasPOST(servidor.Config());
            Assert.Equal(new uint[] { 1001, 1002, 1005, 12345678 }, acceso2.Select(x => x.Credencial_Nro));
            var ambos = lb.TraerListasBlancasPOST(servidor.Config(), "1,2");
            Assert.Equal(10, ambos.Count);
            Assert.DoesNotContain(ambos, x => x.Credencial_Nro == 1008);
        }

        [Fact]
        public void ValidacionExternaDelSocio()
        {
            Assert.True(new CleverSCA_API_Welvilor().API_Welvilor_Validar_SocioPOST(1, servidor.Config()));
            Assert.False(new CleverSCA_API_Welvilor().API_Welvilor_Validar_SocioPOST(2, servidor.Config()));
        }

        [Fact]
        public void ConversionesDeCredencialYFecha()
        {
            LectorCredenciales lc = new LectorCredenciales();
            Assert.Equal("00BC614E", lc.ConvertirFormatoH08(12345678));
            Assert.Equal("000000000000FF", lc.ConvertirFormatoH14(255));
            Assert.Equal("0000123456", lc.ConvertirFormatoD10(123456));
            DateTime d = new DateTime(2026, 12, 14, 23, 59, 58);
            Assert.Equal(d, lc.FechaToDateTime(new Estructuras().DateTimeToFecha(d, false)));
        }

        [Fact]
        public void PingYRed()
        {
            Assert.True(new LectorCredenciales().PlacaIntelektronPingActivo("127.0.0.2"));
            Assert.False(new LectorCredenciales().PlacaIntelektronPingActivo("no-existe.invalid"));
            Assert.True(new Internet().hayInternet());
            Assert.True(new Internet().hostPostActivo("127.0.0.1"));
        }

        [Fact]
        public void LogAgregaLineasFechadas()
        {
            string arch = Path.GetTempFileName();
            new Log_Errores().GrabarLog(arch, "uno");
            new Log_Errores().GrabarLog(arch, "dos");
            string[] lineas = File.ReadAllLines(arch);
            Assert.Equal(2, lineas.Length);
            Assert.EndsWith(" - dos", lineas[1]);
            Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), lineas[0]);
        }

        [Fact]
        public void ArchivosDeListaBlancaYHuellasSoloDeCredencialesHabilitadas()
        {
            string lbArch = Path.GetTempFileName(), huArch = Path.GetTempFileName();
            File.WriteAllLines(lbArch, new[] { "Id_Acceso;Razon_Social;Credencial_Nro;Id_Cliente;Mensaje", "1;GOMEZ ANA;1001;1;Bienvenida Ana", "", "1;PEREZ JUAN;1002;2;Hola Juan" });
            File.WriteAllLines(huArch, new[] { "Credencial_Nro;Nro;Huella", "1001;1;0A0B", "9999;1;FFFF", "1002;2;0c0d" });

            var lb = new CapaLogica_PELLEREN.ListasBlancas().TraerListaBlancaDesdeArch(lbArch);
            Assert.Equal(new[] { "GOMEZ ANA", "PEREZ JUAN" }, lb.Select(x => x.Razon_Social));
            Assert.Equal("Hola Juan", lb[1].Mensaje);

            var logica = new CapaLogica_PELLEREN.ArchHuellas();
            var huellas = logica.TraerHuellasDesdeArchSoloEnListaBlanca(huArch, lb);
            Assert.Equal(new uint[] { 1001, 1002 }, huellas.Select(x => x.Credencial_nro_Intelektron));
            Assert.Equal(new byte[] { 0x0C, 0x0D }, huellas[1].Huella);
            var tabla = logica.ListaHuellasADataTable(huellas);
            Assert.Equal("0C0D", tabla.Rows[1]["Huella"]);
        }
    }
}
