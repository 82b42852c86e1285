using CapaDatos_PELLEREN;
using CapaEntidades_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    /// <summary>
    /// The data layer's SQL Server calls (MetodoComunicacion 0) against the SQL Server stand-in,
    /// through Conexion.strConexion (tests/App.config).
    /// </summary>
    public class CleverSCASqlTests : IClassFixture<ServidorApi>
    {
        private readonly CleverSCA clever = new CleverSCA();

        public CleverSCASqlTests(ServidorApi pServidor) { }

        [Fact]
        public void ControladorPorNumeroDeSerieYNombreDelCliente()
        {
            Controlador c = clever.ObtenerNroControlador("ITK-0002", "127.0.0.1");
            Assert.Equal(2, c.Id_Controlador);
            Assert.Equal("ITK-0002", c.Nro_Serie);
            Assert.Equal(1, clever.ObtenerNroControlador2("ITK-0001", "127.0.0.1"));
            Assert.Equal(0, clever.ObtenerNroControlador2("ITK-0001", "10.9.9.9"));
            Assert.Equal("LOPEZ MARIA", clever.ObtenerApeNomCliente(3));
            Assert.Equal("", clever.ObtenerApeNomCliente(99));
        }

        [Fact]
        public void RegistrarAccesoPorElProcedimientoYSinGrabar()
        {
            AccesoCleverSCA acceso = new AccesoCleverSCA { Id_Controlador = 2, TipoAcceso = 'E', Tag = "1001" };
            Assert.Equal(1, clever.RegistrarAcceso_SinGrabado(acceso).Flag_Habilitado);
            RespuestaCleverSCA ok = clever.RegistrarAcceso(acceso);
            Assert.Equal(1, ok.Flag_Habilitado);
            Assert.Equal(1, ok.Id_Cliente);
            Assert.Equal("Antipassback", clever.RegistrarAcceso(acceso).Mensaje);
            Assert.Equal("La Persona es inválida", clever.RegistrarAcceso(new AccesoCleverSCA { Id_Controlador = 1, Tag = "77" }).Mensaje);
        }

        [Fact]
        public void ClientesActivosConSuCredencial()
        {
            var tabla = new CapaLogica_PELLEREN.Clientes().TraerTodo();
            Assert.Equal(7, tabla.Rows.Count);
            Assert.Equal("DIAZ PEDRO", tabla.Rows[0][1]);
            Assert.Equal("1004", tabla.Rows[0][3]);
            Assert.True(new CapaLogica_PELLEREN.MotorBaseDatos().motorBaseDatosActivo());
        }
    }
}
