using System;
using System.Linq;
using CapaDatos_PELLEREN;
using CapaEntidades_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    /// <summary>
    /// The data layer's POST calls against the web API stand-in.
    /// </summary>
    public class CleverSCAPostTests : IClassFixture<ServidorApi>
    {
        private readonly ServidorApi servidor;
        private readonly CleverSCA clever = new CleverSCA();

        public CleverSCAPostTests(ServidorApi pServidor) { servidor = pServidor; }

        private static AccesoCleverSCA Acceso(int pControlador, char pTipo, string pTag)
        {
            return new AccesoCleverSCA { Id_Controlador = pControlador, TipoAcceso = pTipo, Tag = pTag };
        }

        [Fact]
        public void RegistrarAccesoHabilitaRechazaDesconocidoYAplicaAntiPassBack()
        {
            RespuestaCleverSCA ok = clever.RegistrarAccesoPOST(Acceso(1, 'E', "1003"), servidor.Config());
            Assert.Equal(1, ok.Flag_Habilitado);
            Assert.Equal(3, ok.Id_Cliente);
            Assert.True(ok.Mensaje.Length <= 16);

            RespuestaCleverSCA desconocido = clever.RegistrarAccesoPOST(Acceso(1, 'E', "999999"), servidor.Config());
            Assert.Equal(0, desconocido.Flag_Habilitado);
            Assert.Equal("La Persona es inválida", desconocido.Mensaje);

            Assert.Equal(0, clever.RegistrarAccesoPOST(Acceso(1, 'E', "1008"), servidor.Config()).Flag_Habilitado);

            // Controller 2 has anti-passback: a second entry in a row is refused, an exit then passes.
            Assert.Equal(1, clever.RegistrarAccesoPOST(Acceso(2, 'E', "1005"), servidor.Config()).Flag_Habilitado);
            Assert.Equal(0, clever.RegistrarAccesoPOST(Acceso(2, 'E', "1005"), servidor.Config()).Flag_Habilitado);
            Assert.Equal(1, clever.RegistrarAccesoPOST(Acceso(2, 'S', "1005"), servidor.Config()).Flag_Habilitado);
        }

        [Fact]
        public void SinGrabadoSoloDecide()
        {
            Assert.Equal(1, clever.RegistrarAcceso_SinGrabadoPOST(Acceso(2, 'E', "0012345678"), servidor.Config()).Flag_Habilitado);
            Assert.Equal(1, clever.RegistrarAcceso_SinGrabadoPOST(Acceso(2, 'E', "0012345678"), servidor.Config()).Flag_Habilitado);
            Assert.Empty(clever.ObtenerUltimosAccesos(servidor.Config(), 7));
        }

        [Fact]
        public void ReportesDeEntradasSalidasYUltimosAccesosDelCliente()
        {
            // the reports leave the console's input alone
            Console.SetIn(new System.IO.StringReader("sigue\n"));
            clever.RegistrarAccesoPOST(Acceso(1, 'E', "1006"), servidor.Config());
            clever.RegistrarAccesoPOST(Acceso(1, 'S', "1006"), servidor.Config());

            var ultimos = clever.ObtenerUltimosAccesos(servidor.Config(), 6);
            Assert.Equal(2, ultimos.Count);
            Assert.Equal("Sede Central", ultimos[0].Acceso);

            var rpt = clever.CP_CD_ES_Rpt_Global_Ult_Accesos_POST(servidor.Config(), 2, 1);
            Assert.Equal(2, rpt.Count);
            Assert.Equal("S", rpt[0].Tipo);
            Assert.Equal("RUIZ CARLOS", rpt[0].Razon_Social);
            Assert.True(rpt[0].Id_ES > rpt[1].Id_ES);
            Assert.All(clever.CP_CD_ES_Rpt_Global_Ult_Accesos_POST(servidor.Config(), 50, 0), x => Assert.NotEqual(0, x.Id_Acceso));

            var filtro = clever.CP_CD_ES_Rpt_Global_Ult_Accesos_Filtro_POST(servidor.Config(), 1, 1);
            Assert.Single(filtro);
            Assert.Equal("1006", filtro[0].Id_Tarjeta);
            Assert.Equal("sigue", Console.In.ReadLine());
        }

        [Fact]
        public void LogGrabadoSeConsultaElMasNuevoPrimero()
        {
            Console.SetIn(new System.IO.StringReader("sigue\n"));
            clever.RegistrarLogErrorPOST("primero, con [corchetes]", "IN", 2, servidor.Config());
            clever.RegistrarLogErrorPOST("segundo", "ER", 2, servidor.Config());
            var log = clever.CP_CD_LOG_Detallado_Ult_Accesos_POST(servidor.Config(), 5, 2);
            Assert.Equal(new[] { "segundo", "primero, con [corchetes)" }, log.Select(x => x.Descripcion));
            Assert.Equal("ER", log[0].Tipo);
            Assert.Equal("sigue", Console.In.ReadLine());
        }

        [Fact]
        public void DatosDelCliente()
        {
            Assert.Equal("GOMEZ ANA", clever.ObtenerApeNomClientePOST(1, servidor.Config()));
            Assert.Equal(4, clever.ObtenerId_ClientePOST("22777888", servidor.Config()));
            Assert.Equal(0, clever.ObtenerId_ClientePOST("nadie", servidor.Config()));
            Assert.Equal("Cuota adeudada", clever.ObtenerDatosAdicionalesPOST(2, servidor.Config()));
            // a name and additional data with a comma in them
            Assert.Equal("MORA, LUIS", clever.ObtenerApeNomClientePOST(8, servidor.Config()));
            Assert.Equal("Baja, cuota adeudada", clever.ObtenerDatosAdicionalesPOST(8, servidor.Config()));
        }

        [Fact]
        public void VisitaYPatenteDevuelvenElCliente()
        {
            Visita v = new Visita { Apellido = "Nuevo", Nombre = "Visitante", Doc_Nro = 30111222, Credencial_Nro = "5555" };
            int id = clever.RegistrarVisitaPOST(v, servidor.Config());
            Assert.True(id > 8);
            Assert.Equal(id, clever.RegistrarVisitaPOST(v, servidor.Config()));
            Assert.Equal("3", clever.RegistrarPatentePOST(new Patente { Id_Cliente = 3, Id_Controlador = 1 }, servidor.Config(), 1));
        }

        [Fact]
        public void NovedadesSeEntreganUnaVezYHuellasPorCliente()
        {
            var novedades = clever.DescargarNovedadesPOST(servidor.Config(), "1");
            Assert.Equal(new[] { 1, 2 }, novedades.Select(x => x.Id_Novedad));
            Assert.Equal("901", novedades[0].Credencial_Nro_Anterior);
            Assert.Equal("GOMEZ ANA", novedades[0].Razon_Social);
            Assert.Empty(clever.DescargarNovedadesPOST(servidor.Config(), "1"));

            var huellas = clever.Descargar_Clientes_HuellasPOST(servidor.Config(), 1, "1001");
            Assert.Equal(2, huellas.Count);
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0x2C, 0x3D, 0x4E, 0x5F }, huellas[0].Huella);
            Assert.Equal(1001u, huellas[0].Credencial_Nro);
        }

        [Fact]
        public void ControladorPorNumeroDeSerieYSusComandos()
        {
            Assert.Equal(2, clever.ObtenerNroControladorPOST("ITK-0002", servidor.Config()).Id_Controlador);
            Assert.Equal(1, clever.ObtenerNroControladorPOST2("ITK-0001", servidor.Config()));
            Assert.Equal(0, clever.ObtenerNroControladorPOST2("NO-EXISTE", servidor.Config()));
            Controlador c = clever.ObtenerDatosControladorPOST(1, servidor.Config());
            Assert.Equal("REL1", c.Ent_Comando);
            Assert.Equal("REL2", c.Sal_Comando);
        }

        [Fact]
        public void StatusDistintoDe200LanzaConElMensajeDelServidor()
        {
            Exception ex = Assert.Throws<Exception>(() => clever.ObtenerApeNomClientePOST(1, servidor.Config("MAL")));
            Assert.Contains("Status: 401", ex.Message);
            Assert.Contains("Token invalido", ex.Message);
            Assert.Throws<Exception>(() => clever.RegistrarAccesoPOST(Acceso(1, 'E', "1001"), servidor.Config("MAL")));
        }
    }
}
