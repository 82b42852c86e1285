/*
 * Plain settings holder with no logic of its own: every field keeps whatever the caller assigns,
 * and an unassigned string stays null, a number zero and a date DateTime.MinValue. The CleverSCA
 * POST calls read it on every request. EnviarPOST takes ServidorPOST, TokenAPI and BaseDatos, and
 * the Intelektron lookups also send ServidorIP. The SQL Server calls do not use it, because they
 * read Conexion.strConexion instead.
 */
using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Configuraciones de la aplicacion, leidas del archivo de configuracion por cada formulario.
    /// </summary>
    public class ConfiguracionesApp
    {
        /// <summary>
        /// URL passed to WebClient.UploadValues. A null or malformed value makes the upload throw,
        /// and EnviarPOST rethrows it with the calling method's name in the message.
        /// </summary>
        private string servidorPOST;
        private short metodoComunicacion;
        /// <summary>
        /// Sent as the "token" form field on every POST, next to the endpoint key set to "1".
        /// </summary>
        private string tokenAPI;
        /// <summary>
        /// Sent as the "db" form field. It is unrelated to the connection string that TraerClientes
        /// and ProbarConexion use.
        /// </summary>
        private string baseDatos;
        /// <summary>
        /// Sent as pIPServidor, passed through ValorJson, so the server returns only the accesses
        /// and controllers of this PC.
        /// </summary>
        private string servidorIP;
        private int timeOut_ServidorPOST;
        private string logNombreArch;
        private string logAppNombreArch;
        /// <summary>
        /// Declared uint, so it cannot hold a negative level.
        /// </summary>
        private uint logNivel;
        private bool flagMuestraMsjDisplay;
        private string modoOperacion;
        private int molineteRelayConfig;
        private string molineteLectorCredTipo;
        private bool modoEvento;
        private DateTime fechaEvento;
        private string servidorLB;
        private string rutaLocalListaBlanca;
        private int nroAccesoListaBlanca;
        private DateTime fechaUltActualLocalLB;
        private int timerSincrNovedades;
        private bool cargaListaBlancaModoOnline;
        private bool utilizaLectorHuella;
        /// <summary>
        /// The board port is an int, while the timeouts and keep-alive retry count below are uint
        /// and cannot hold negative values. Any negative value read from configuration has to be
        /// rejected or converted before it is assigned here.
        /// </summary>
        private int placaIntelektronPuerto;
        private uint placaIntelektronTimeOut;
        private uint placaIntelektronTimeOutKA;
        private uint placaIntelektronCantReintentosKA;
        private uint placaIntelektronTimeOutEnvio;
        private uint placaIntelektronTimeOutRecepcion;
        private bool flagValidacionAPIExternaValidacionSocio;
        private string tipoAPIExternaValidacionSocio;

        /// <summary>
        /// Every property is a direct pass-through to its field, with no range check, trimming or
        /// default applied on get or set.
        /// </summary>
        public string ServidorPOST { get => servidorPOST; set => servidorPOST = value; }
        public short MetodoComunicacion { get => metodoComunicacion; set => metodoComunicacion = value; }
        public string TokenAPI { get => tokenAPI; set => tokenAPI = value; }
        public string BaseDatos { get => baseDatos; set => baseDatos = value; }
        public string ServidorIP { get => servidorIP; set => servidorIP = value; }
        public int TimeOut_ServidorPOST { get => timeOut_ServidorPOST; set => timeOut_ServidorPOST = value; }
        public string LogNombreArch { get => logNombreArch; set => logNombreArch = value; }
        public string LogAppNombreArch { get => logAppNombreArch; set => logAppNombreArch = value; }
        public uint LogNivel { get => logNivel; set => logNivel = value; }
        public bool FlagMuestraMsjDisplay { get => flagMuestraMsjDisplay; set => flagMuestraMsjDisplay = value; }
        public string ModoOperacion { get => modoOperacion; set => modoOperacion = value; }
        public int MolineteRelayConfig { get => molineteRelayConfig; set => molineteRelayConfig = value; }
        public string MolineteLectorCredTipo { get => molineteLectorCredTipo; set => molineteLectorCredTipo = value; }
        public bool ModoEvento { get => modoEvento; set => modoEvento = value; }
        public DateTime FechaEvento { get => fechaEvento; set => fechaEvento = value; }
        public string ServidorLB { get => servidorLB; set => servidorLB = value; }
        public string RutaLocalListaBlanca { get => rutaLocalListaBlanca; set => rutaLocalListaBlanca = value; }
        public int NroAccesoListaBlanca { get => nroAccesoListaBlanca; set => nroAccesoListaBlanca = value; }
        public DateTime FechaUltActualLocalLB { get => fechaUltActualLocalLB; set => fechaUltActualLocalLB = value; }
        public int TimerSincrNovedades { get => timerSincrNovedades; set => timerSincrNovedades = value; }
        public bool CargaListaBlancaModoOnline { get => cargaListaBlancaModoOnline; set => cargaListaBlancaModoOnline = value; }
        public bool UtilizaLectorHuella { get => utilizaLectorHuella; set => utilizaLectorHuella = value; }
        public int PlacaIntelektronPuerto { get => placaIntelektronPuerto; set => placaIntelektronPuerto = value; }
        public uint PlacaIntelektronTimeOut { get => placaIntelektronTimeOut; set => placaIntelektronTimeOut = value; }
        public uint PlacaIntelektronTimeOutKA { get => placaIntelektronTimeOutKA; set => placaIntelektronTimeOutKA = value; }
        public uint PlacaIntelektronCantReintentosKA { get => placaIntelektronCantReintentosKA; set => placaIntelektronCantReintentosKA = value; }
        public uint PlacaIntelektronTimeOutEnvio { get => placaIntelektronTimeOutEnvio; set => placaIntelektronTimeOutEnvio = value; }
        public uint PlacaIntelektronTimeOutRecepcion { get => placaIntelektronTimeOutRecepcion; set => placaIntelektronTimeOutRecepcion = value; }
        public bool FlagValidacionAPIExternaValidacionSocio { get => flagValidacionAPIExternaValidacionSocio; set => flagValidacionAPIExternaValidacionSocio = value; }
        public string TipoAPIExternaValidacionSocio { get => tipoAPIExternaValidacionSocio; set => tipoAPIExternaValidacionSocio = value; }
    }
}
