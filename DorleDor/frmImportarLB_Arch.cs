/*
 * Windows Forms screen that fetches a whitelist of members and a fingerprint file, shows them in
 * grids, and writes them to every connected access-control board through the native libitkcom.dll
 * library. On load it reads the app settings, fetches accesses and controllers, checks that the
 * database or FTP server answers, and opens a TCP link to each board that replies to a ping. It
 * stores each link handle on the controller record, and every later board call skips records whose
 * Handle is 0. Uploads follow a fixed order: download the list, download the prints, block nodes
 * and clear the boards, push users in batches on a worker thread, then push templates. In
 * automatic mode a one-second timer moves through these steps by reading and writing
 * NroPasoProcesoAutomatico; the buttons call the same steps by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using CapaEntidades_PELLEREN;
using CapaLogica_PELLEREN;
using System.Threading;
using System.Net;
using System.Text;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using static CapaEntidades_PELLEREN.Estructuras;
using Enumeradores = CapaEntidades_PELLEREN.Enums;
using CD_Accesos = CapaEntidades_PELLEREN.CD_Accesos;
using CD_Controladores = CapaEntidades_PELLEREN.CD_Controladores;
using ListasBlancas = CapaEntidades_PELLEREN.ListasBlancas;
using ArchHuellas = CapaEntidades_PELLEREN.ArchHuellas;

namespace DorleDor
{
    /// <summary>
    /// Holds all shared state for the import: the configuration, the controller list whose Handle
    /// fields carry open links, the downloaded lists and the automatic step counter. UI events,
    /// timer ticks and the upload worker threads all read and write these fields.
    /// </summary>
    public class frmImportarLB_Arch : Form
    {

        #region Funciones de las .dll de Intelektron
        /// <summary>
        /// Native entry points of libitkcom.dll. Each returns a uint status, and links are named by
        /// the h_link value that itk_open returns. Boards are addressed by their node number on
        /// that link. This form examines only two results: itk_open's, used as a handle with 0
        /// meaning no link, and itk_read_template's, where 1 means the template was found.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_keepalive(uint timeout, uint retry, uint dest_node);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_init([MarshalAs(UnmanagedType.LPStr)] string log_fname, uint log_level);
        /// <summary>
        /// The return value becomes the controller's Handle. abrirConexion passes null for all
        /// three callbacks, so no user, input or connection events come back to this form.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_open(
            ref uint error_code,
            ushort source_node,
            sbyte packet_protocol,
            [MarshalAs(UnmanagedType.LPStr)] string conn_string,
            uint timeout,
            UIntPtr callback_args,
            [Out, MarshalAs(UnmanagedType.FunctionPtr)] user_callback callback_user,
            [Out, MarshalAs(UnmanagedType.FunctionPtr)] input_callback callback_aux_input,
            [Out, MarshalAs(UnmanagedType.FunctionPtr)] conn_callback callback_conn);

        /// <summary>
        /// Callback signatures that itk_open can invoke; none of them is registered by the code in
        /// this form.
        /// </summary>
        public delegate void user_callback(UIntPtr args, uint h_link, ushort src_node, ref EventoUsuario user_info);
        public delegate void input_callback(UIntPtr args, uint h_link, ushort src_node, ref EventoEntradaAuxiliar user_info);
        public delegate void conn_callback(UIntPtr args, uint h_link, uint cause);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_rcv_timeout(uint h_link, uint timeout);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_snd_timeout(uint h_link, uint timeout);
        /// <summary>
        /// Sends count message structures to one board display. cargarMensajeInicio passes two
        /// lines with a timer of 2000.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_display_msg(uint h_link, ushort dest_node, ushort count, [MarshalAs(UnmanagedType.LPArray), In] Estructuras.ITK_DSP_MSG_INFO[] dsp_msg, uint timer, ref ushort shows);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_rele_control(uint h_link, ushort dest_node, byte rele_id, byte time_mode);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_time(uint h_link, ushort dest_node, ref Fecha date_time);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_get_info(uint h_link, ushort dest_node, string request, [Out, MarshalAs(UnmanagedType.LPStr)] StringBuilder answer);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_close(uint h_link);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_uninit();
        /// <summary>
        /// Writes records_to_add entries of user_info starting at record_index, and reports how
        /// many were stored through records_added.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_add_user(uint h_link, ushort dest_node, ushort record_index, ushort records_to_add, [MarshalAs(UnmanagedType.LPArray), In] Usuario[] user_info, ref uint records_added);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_table(uint h_link, ushort dest_node, byte table_id);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_templates(uint h_link, ushort dest_node, ushort sensor_id);
        /// <summary>
        /// Fills template_data, up to template_size bytes, with the template stored for access_id
        /// in slot template_id.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_read_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] template_data, uint template_size);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_write_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id, [MarshalAs(UnmanagedType.LPArray), In] byte[] template_data, uint template_size);
        /// <summary>
        /// The blocking helpers call this with cause 2 and the unblocking helpers with cause 0.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_block_node(uint h_link, ushort dest_node, ushort cause_id);

        #endregion

        #region Atributos de Clases
        /// <summary>
        /// Opened once per form. subirClientesLector and subirHuellasLector write
        /// FechaUltActualLocalLB back through this same object and save it to the executable's
        /// config file.
        /// </summary>
        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        ConfiguracionesApp ObjEntidadConfigApp = new ConfiguracionesApp();
        Controlador ObjEntidadControlador = new Controlador();
        Respuestas ObjEntidadRespuesta = new Respuestas();
        /// <summary>
        /// Filled by cargarAccesos. autoInicializacion raises Cant_Controladores_Conectados on the
        /// entry matching each connected controller, so every controller's Id_Acceso needs a match
        /// in this list.
        /// </summary>
        List<CD_Accesos> Lista_Accesos = new List<CD_Accesos>();
        /// <summary>
        /// Every board operation loops over this list and skips entries whose Handle is 0.
        /// abrirConexion is the only place that sets Handle.
        /// </summary>
        List<CD_Controladores> Lista_Controladores = new List<CD_Controladores>();
        /// <summary>
        /// Copy of the controllers used only to feed the boards grid. Its count becomes CantPlacas
        /// and appears in the finish messages.
        /// </summary>
        List<PlacaIntelektron> ListaPlacasIntelektron = new List<PlacaIntelektron>();
        /// <summary>
        /// Result of the last whitelist load. cargarHuellas requires it to be non-empty and passes
        /// it to the fingerprint loader.
        /// </summary>
        List<ListasBlancas> ListaBlancaDescargada = new List<ListasBlancas>();
        /// <summary>
        /// Templates loaded by cargarHuellas. Its Count gates borrarDatosAnterioresYSubirHuellas
        /// and sets the number of records uploaded.
        /// </summary>
        List<ArchHuellas> ArchHuellasDescargado = new List<ArchHuellas>();
        Internet ObjLogicaInternet = new Internet();
        /// <summary>
        /// Credentials used by every FTP request in this form: the listing requests and both
        /// downloads.
        /// </summary>
        String UsuarioFTP = "<FTP_USER>";
        String PasswordFTP = "<FTP_PASSWORD>";
        /// <summary>
        /// Shared message buffer. Several methods build text here, then show it in a dialog, post
        /// it with RegistrarLogErrorPOST, or both. Later calls overwrite it.
        /// </summary>
        String MensajeInfo = "";
        CleverSCA ObjLogicaCleverSCA = new CleverSCA();

        #endregion

        #region Variables Creadas
        /// <summary>
        /// Set only by the constructors. The board loops in this form use the per-controller
        /// handles instead.
        /// </summary>
        private uint HandleEquipoConectado;
        private UInt16 PlacaIntelektronNroNodo;
        /// <summary>
        /// True only with the first constructor. btnCerrar_Click then closes all links and
        /// uninitialises the library; with a caller-supplied link both are left alone.
        /// </summary>
        private bool FlagDesinicializarAlSalir;
        /// <summary>
        /// CantClientes and CantPlacas feed the time estimate in borrarDatosAnterioresYSubir.
        /// CantHuellas feeds the estimate in borrarDatosAnterioresYSubirHuellas.
        /// </summary>
        private int CantClientes;
        private int CantHuellas;
        private int CantPlacas;
        /// <summary>
        /// When true, the step methods update NroPasoProcesoAutomatico and the upload paths skip
        /// their confirmation dialogs.
        /// </summary>
        private bool FlagProcesoAutomatico;
        private System.Windows.Forms.Timer timerProcesoAuto = new System.Windows.Forms.Timer();
        /// <summary>
        /// Step counter read by timerProcesoAuto_Tick. The values are: 0 list download, 1 print
        /// download, 2 user upload, 3 print upload, -1 a step is still running, and -2 finished.
        /// Any other value stops the timer.
        /// </summary>
        private int NroPasoProcesoAutomatico = 0;
        /// <summary>
        /// Set only by btnProcesar_Click. At step -2 it decides between showing a final message and
        /// exiting the application.
        /// </summary>
        private bool FlagMostrarMensajesProceso = false;
        /// <summary>
        /// Parses one line of a Unix-style FTP directory listing. For '-rw-r--r-- 1 u g 5120 Mar  5
        /// 14:30 huellas.csv' it yields month Mar, day 5, yearTime 14:30 and fileName huellas.csv.
        /// Older files carry a year in yearTime instead of a time. Because the leading .* is
        /// greedy, the last month abbreviation on the line anchors the match, without regard to
        /// case.
        /// </summary>
        public static Regex ListadoArchivosFTPExpRegulares = new Regex(@".*(?<month>(Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec))\s*(?<day>[0-9]*)\s*(?<yearTime>([0-9]|:)*)\s*(?<fileName>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// MensajeError keeps line breaks for the dialog. MensajeErrorSinSaltoLinea is the same
        /// text flattened for the log file and the remote log.
        /// </summary>
        private string MensajeError = "";
        private string MensajeErrorSinSaltoLinea = "";
        Log_Errores ObjLogicaLogErrores = new Log_Errores();
        #endregion


        #region Funciones Constructoras de la Clase
        /// <summary>
        /// Used when this form owns the board connection: handles start at 0 and the library is
        /// shut down when the form is closed.
        /// </summary>
        public frmImportarLB_Arch(bool pFlagProcesoAutomatico)
        {
            FlagProcesoAutomatico = pFlagProcesoAutomatico;
            HandleEquipoConectado = 0;
            FlagDesinicializarAlSalir = true;
            FlagMostrarMensajesProceso = false;
            InitializeComponent();
        }
        /// <summary>
        /// Used when a caller already holds a link. The handle and node are only stored here, and
        /// closing the form leaves the library initialised.
        /// </summary>
        public frmImportarLB_Arch(uint pHandleEquipoConectado, UInt16 pPlacaIntelektronNroNodo, bool pFlagProcesoAutomatico)
        {
            FlagProcesoAutomatico = pFlagProcesoAutomatico;
            HandleEquipoConectado = pHandleEquipoConectado;
            PlacaIntelektronNroNodo = pPlacaIntelektronNroNodo;
            FlagDesinicializarAlSalir = false;
            InitializeComponent();
        }
        #endregion


        #region Funciones Principales

        #region Iniciar Config y Dar Contextos

        /// <summary>
        /// Startup sequence, and its order matters. cargarAccesos and cargarControladores read
        /// settings loaded by cargarConfiguraciones, and autoInicializacion needs both lists. Board
        /// work and the timer setup run only if the data-source check passes; otherwise the form
        /// stays open with empty grids.
        /// </summary>
        private void frmImportarLB_Arch_Load(object sender, EventArgs e)
        {
            // In automatic mode, other copies of this executable are killed so the scheduled run
            // can proceed. An interactive launch gives way instead and closes itself.
            if (aplicacionYaAbierta())
            {
                if (FlagProcesoAutomatico)
                    cierraAplicacionesIguales();
                else
                {
                    MessageBox.Show("ERROR: No se pueden abrir 2 instancias de ElviRio al mismo tiempo, cierre cualquier otra instancia abierta.", "ERROR");
                    Close();
                    return;
                }
            }
            cargarConfiguraciones();
            cargarAccesos();
            cargarControladores();

            CantClientes = 0;
            CantHuellas = 0;
            CantPlacas = 0;
            // Appends the configured access number to the label's fixed prefix.
            lblNroAcceso.Text += ObjEntidadConfigApp.NroAccesoListaBlanca;

            inicializarSistemaArchivos();

            Boolean FlagPasoCondicionesPrevias = false;
            // MetodoComunicacion 0 checks the database engine. Any other value checks internet
            // access and then the FTP host.
            if (ObjEntidadConfigApp.MetodoComunicacion == 0) //BD Remota
            {
                MotorBaseDatos ObjLogicaMotorDB = new MotorBaseDatos();

                if (!ObjLogicaMotorDB.motorBaseDatosActivo())
                {
                    MessageBox.Show("EL SERVIDOR DE BASE DE DATOS ESTA CAÍDO.\nVerifiquelo con su técnico de red.");
                }
                else
                {
                    FlagPasoCondicionesPrevias = true;
                }
            }
            else
            {
                if (!ObjLogicaInternet.hayInternet())
                {
                    MessageBox.Show("NO HAY CONEXIÓN A INTERNET.\nVerifiquelo con su proveedor de Internet.");
                }
                else
                {
                    string host = ObjEntidadConfigApp.ServidorLB;
                    host = host.Replace("ftp://", "");
                    host = host.Replace("/", "");
                    if (!ObjLogicaInternet.hostPostActivo(host))
                    {
                        MessageBox.Show("EL SERVIDOR DE FTP: " + host + " ESTÁ CAÍDO.\nSi el servidor es contratado a traves de Orion Datos S.A. envie un ticket a http://orion-datos.example/soporte  \n, en caso contrario comuniquese con su proveedor de Servidores Virtuales.");
                    }
                    else
                    {
                        FlagPasoCondicionesPrevias = true;
                    }
                }
            }

            if (FlagPasoCondicionesPrevias)
            {
                // Builds the boards grid before autoInicializacion opens the links, so the grid
                // shows ping results rather than handles.
                cargaLectores();
                dgvPlacasIntelektron.DataSource = ListaPlacasIntelektron;

                autoInicializacion();

                // The timer is wired only here. In manual mode it exists but stays off until
                // btnProcesar_Click or btnPrueba_Click enables it.
                timerProcesoAuto.Tick += new EventHandler(timerProcesoAuto_Tick);
                timerProcesoAuto.Interval = 1000; //1000 milisegundos
                timerProcesoAuto.Enabled = false;

                if (FlagProcesoAutomatico)
                {
                    btnProcesar.Visible = false;
                    timerProcesoAuto.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Counts processes with this executable's name. A count above one means another copy is
        /// running besides the current one.
        /// </summary>
        private static bool aplicacionYaAbierta()
        {
            string proceso_actual = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

            // busco instancias del proceso
            System.Diagnostics.Process[] procesos = System.Diagnostics.Process.GetProcessesByName(proceso_actual);
            //retorna true si la instancia ya esta en ejecución
            if (procesos.Length > 1)
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Kills every process with the same name, except the current one, which is identified by
        /// its process id.
        /// </summary>
        private void cierraAplicacionesIguales()
        {

            string proceso_actual = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

            System.Diagnostics.Process[] procesos = System.Diagnostics.Process.GetProcessesByName(proceso_actual);
            foreach (System.Diagnostics.Process proceso in procesos)
            {
                if (proceso.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                    proceso.Kill();
            }

        }


        /// <summary>
        /// Copies app settings into ObjEntidadConfigApp, all inside one try. The first missing key
        /// (the indexer returns null) or unparsable value aborts the rest, leaving later fields at
        /// their defaults with only a message box as notice.
        /// </summary>
        void cargarConfiguraciones()
        {
            try
            {
                ObjEntidadConfigApp.ServidorPOST = config.AppSettings.Settings["ServidorPOST"].Value;
                ObjEntidadConfigApp.MetodoComunicacion = Convert.ToInt16(config.AppSettings.Settings["MetodoComunicacion"].Value);
                ObjEntidadConfigApp.TokenAPI = config.AppSettings.Settings["TokenAPI"].Value;
                ObjEntidadConfigApp.BaseDatos = config.AppSettings.Settings["BaseDatos"].Value;
                ObjEntidadConfigApp.ServidorIP = config.AppSettings.Settings["ServidorIP"].Value;
                ObjEntidadConfigApp.LogNombreArch = config.AppSettings.Settings["LogNombreArch"].Value;
                ObjEntidadConfigApp.LogAppNombreArch = config.AppSettings.Settings["LogAppNombreArch"].Value;
                ObjEntidadConfigApp.LogNivel = Convert.ToUInt32(config.AppSettings.Settings["LogNivel"].Value);
                // Numeric flags are on only for the value 1. ModoEvento instead compares the
                // string 'S', and FlagValidacionAPIExternaValidacionSocio compares the string '1'.
                if (Convert.ToInt32(config.AppSettings.Settings["FlagMuestraMensajesDisplay"].Value) == 1)
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = true;
                else
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = false;
                ObjEntidadConfigApp.ModoOperacion = config.AppSettings.Settings["ModoOperacion"].Value;
                ObjEntidadConfigApp.MolineteRelayConfig = Convert.ToInt32(config.AppSettings.Settings["MolineteRelayConfig"].Value);

                if(config.AppSettings.Settings["ModoEvento"].Value == "S")
                {
                    ObjEntidadConfigApp.ModoEvento = true;
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + System.Environment.MachineName + " en Modo Evento.";
                }
                else
                {
                    ObjEntidadConfigApp.ModoEvento = false;
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + System.Environment.MachineName + " en Modo Sede.";
                }
                
                ObjEntidadConfigApp.FechaEvento = Convert.ToDateTime(config.AppSettings.Settings["FechaEvento"].Value);

                ObjEntidadConfigApp.ServidorLB = config.AppSettings.Settings["ServidorLB"].Value;
                ObjEntidadConfigApp.RutaLocalListaBlanca = config.AppSettings.Settings["RutaLocalListaBlanca"].Value;
                ObjEntidadConfigApp.NroAccesoListaBlanca = Convert.ToInt32(config.AppSettings.Settings["NroAccesoListaBlanca"].Value);
                ObjEntidadConfigApp.FechaUltActualLocalLB = Convert.ToDateTime(config.AppSettings.Settings["FechaUltActualLocalLB"].Value);
                ObjEntidadConfigApp.TimerSincrNovedades = Convert.ToInt32(config.AppSettings.Settings["TimerSincrNovedades"].Value);

                if (Convert.ToInt32(config.AppSettings.Settings["CargaListaBlancaModoOnline"].Value) == 1)
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = true;
                else
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = false;
                if (Convert.ToInt32(config.AppSettings.Settings["UtilizaLectorHuella"].Value) == 1)
                    ObjEntidadConfigApp.UtilizaLectorHuella = true;
                else
                    ObjEntidadConfigApp.UtilizaLectorHuella = false;
                // The startup message is posted to the remote log only in method 1. It is sent
                // before the board timeout settings below are read.
                if(ObjEntidadConfigApp.MetodoComunicacion == 1)
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);

                ObjEntidadConfigApp.PlacaIntelektronTimeOut = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOut"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOutKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronCantReintentosKA"].Value);

                // TipoAPIExternaValidacionSocio is read only when the validation flag is '1'.
                if (config.AppSettings.Settings["FlagValidacionAPIExternaValidacionSocio"].Value == "1")
                {
                    ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = true;
                    ObjEntidadConfigApp.TipoAPIExternaValidacionSocio = config.AppSettings.Settings["TipoAPIExternaValidacionSocio"].Value;
                }
                else
                    ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarConfiguraciones(). Excepcion: " + ex.Message);
            }
            
        }

        /// <summary>
        /// If the call throws, Lista_Accesos keeps its previous value, which is empty on a fresh
        /// form.
        /// </summary>
        void cargarAccesos()
        {
            try
            {
                CapaLogica_PELLEREN.CD_Accesos ObjLogicaAccesos = new CapaLogica_PELLEREN.CD_Accesos();
                Lista_Accesos = ObjLogicaAccesos.TraerAccesosIntelektron(ObjEntidadConfigApp);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarAccesos(). Excepcion: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the controllers, then pings each one by IP and stores the result in Flag_HayPing.
        /// Any exception leaves the list as far as it was assigned and shows a message.
        /// </summary>
        void cargarControladores()
        {
            try
            {
                CapaLogica_PELLEREN.CD_Controladores ObjLogicaControladores = new CapaLogica_PELLEREN.CD_Controladores();
                LectorCredenciales ObjLogicaLector = new LectorCredenciales();

                Lista_Controladores = ObjLogicaControladores.TraerControladoresIntelektron(ObjEntidadConfigApp);
                for (int i = 0; i < Lista_Controladores.Count(); i++)
                {
                    Lista_Controladores[i].Flag_HayPing = ObjLogicaLector.PlacaIntelektronPingActivo(Lista_Controladores[i].Intelek_IP);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarControladores(). Excepcion: " + ex.Message);
            }
        }
        /// <summary>
        /// Both dialogs start in RutaLocalListaBlanca and list only CSV files.
        /// </summary>
        void inicializarSistemaArchivos()
        {
            ofdListaBlancaArch.Title = "Elegir un Archivo de Lista Blanca (Formato: Intelektron)";
            ofdListaBlancaArch.Filter = "Archivo de Lista Blanca (*.csv)|*.csv";
            ofdListaBlancaArch.InitialDirectory = ObjEntidadConfigApp.RutaLocalListaBlanca;

            ofdHuellasArch.Title = "Elegir un Archivo de Huellas Dactilares (Formato: Intelektron)";
            ofdHuellasArch.Filter = "Archivo de Huellas Dactilares (*.csv)|*.csv";
            ofdHuellasArch.InitialDirectory = ObjEntidadConfigApp.RutaLocalListaBlanca; 
        }

        /// <summary>
        /// Builds one grid row per controller with IP, node, serial number and id, pinging each
        /// board again. The node number is converted to ushort, so a value outside 0 to 65535
        /// throws here. The count is stored in CantPlacas and appended to the label.
        /// </summary>
        void cargaLectores()
        {
            LectorCredenciales ObjLogicaCredenciales = new LectorCredenciales();
            CleverSCA ObjLogicaClever = new CleverSCA();



            foreach (CD_Controladores rowControlador in Lista_Controladores)
            {
                PlacaIntelektron ObjPlacaIntelektron = new PlacaIntelektron();
                ObjPlacaIntelektron.Ip = rowControlador.Intelek_IP;
                ObjPlacaIntelektron.NroNodo =  Convert.ToUInt16(rowControlador.Intelek_NroNodo);
                ObjPlacaIntelektron.NroSerie = rowControlador.Nro_Serie;
                ObjPlacaIntelektron.Id_Controlador = rowControlador.Id_Controlador;
                ObjPlacaIntelektron.Flag_HayPing = ObjLogicaCredenciales.PlacaIntelektronPingActivo(ObjPlacaIntelektron.Ip);
                ListaPlacasIntelektron.Add(ObjPlacaIntelektron);
            }

            CantPlacas = ListaPlacasIntelektron.Count();
            lblPlacasContoladas.Text = lblPlacasContoladas.Text + " (Cantidad: " + CantPlacas.ToString() + "):";

        }
        #endregion

        #region Conexión con Intelektron
        /// <summary>
        /// Initialises the library and opens the links, then counts controllers with a nonzero
        /// handle. For each one it raises the connected count on the matching access; an unmatched
        /// Id_Acceso makes Find return null and throw. With at least one link, the welcome text is
        /// displayed if FlagMuestraMsjDisplay is set. With none, the error is logged locally,
        /// posted in method 1 and shown.
        /// </summary>
        void autoInicializacion()
        {
            int cantControladoresConectados = 0;
        

            inicializarLibreria();
            abrirConexion();

            foreach (CD_Controladores objEntidadPlacaIntelektron in Lista_Controladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    cantControladoresConectados++;
                    Lista_Accesos.Find(x => x.Id_Acceso == objEntidadPlacaIntelektron.Id_Acceso).Cant_Controladores_Conectados++;
                }
                    
            }

            if(cantControladoresConectados > 0)
            {
                if (ObjEntidadConfigApp.FlagMuestraMsjDisplay)
                {
                    cargarMensajeInicio();
                }
            }
            else // no pudo conectarme a ningun nodo porque físicamente estan desconectados los nodos
            {

                // Timestamp uses day/month and 24-hour time, for example '05/03 14:30'.
                MensajeError = "Procedimiento: autoInicializacion(LB). \nPC Host: "+ System.Environment.MachineName + ". \nDetalle: No se pudo abrir la conexión con ningún Nodo. \nHora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". \n";
                MensajeErrorSinSaltoLinea = MensajeError.Replace("\n","");
                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", 0, ObjEntidadConfigApp);
                MessageBox.Show(MensajeError);

            }

        }

        /// <summary>
        /// Sets keepalive timeout and retry count before itk_init, passing sourceConsola as the
        /// destination node. Both status values are discarded.
        /// </summary>
        private void inicializarLibreria()
        {
            uint retApi = 0;
            uint sourceConsola = 0xFFFF;

            retApi = itk_set_keepalive(ObjEntidadConfigApp.PlacaIntelektronTimeOutKA, ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA, sourceConsola);

            retApi = itk_init(ObjEntidadConfigApp.LogNombreArch, ObjEntidadConfigApp.LogNivel);


        }

        /// <summary>
        /// Only boards that answer a ping get itk_open over TCP/IP, using the connection string
        /// 'ip:port', a timeout of 100 and source node 0. Other boards keep whatever Handle they
        /// had, which is 0 for freshly loaded records, and that is how later loops skip them.
        /// </summary>
        void abrirConexion()
        {
            uint error_code = 0;
            ushort srcHost;
            string conn_stringHost;
            uint timeoutHost;
            UIntPtr callback_argsHost;

            srcHost = 0;
            callback_argsHost = UIntPtr.Zero;

            uint retApi;

            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                LectorCredenciales ObjLogicaLector = new LectorCredenciales();
                if(ObjLogicaLector.PlacaIntelektronPingActivo(itemControlador.Intelek_IP))
                {

                    conn_stringHost = itemControlador.Intelek_IP + ":" + itemControlador.Intelek_Puerto_Host.ToString();
                    timeoutHost = 100;
                
                    retApi = itk_open(ref error_code, srcHost, (sbyte)Enumeradores.ITK_LINK_TYPE_EN.ITK_LINK_TYPE_TCPIP, conn_stringHost, timeoutHost, callback_argsHost, null, null, null);

                    itemControlador.Handle = retApi;
                }
            }
        }



        void cargarMensajeInicio()
        {
            uint retApi;
            ushort shows;
            uint timer;
            Estructuras.ITK_DSP_MSG_INFO dsp1 = new Estructuras.ITK_DSP_MSG_INFO();
            Estructuras.ITK_DSP_MSG_INFO dsp2 = new Estructuras.ITK_DSP_MSG_INFO();

            timer = 2000;
            shows = 0;
            dsp1.line = Enumeradores.LineaMensajeEnum.MENSAJE_EN_LINEA_1;
            dsp1.pos = 1;
            dsp1.cmd_line = Enumeradores.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            dsp1.cmd_pos = Enumeradores.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            dsp1.font = 0;
            dsp1.data = "Orion Datos S.A.";

            dsp2.line = Enumeradores.LineaMensajeEnum.MENSAJE_EN_LINEA_2;
            dsp2.pos = 2;
            dsp2.cmd_line = Enumeradores.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            dsp2.cmd_pos = Enumeradores.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            dsp2.font = 0;
            dsp2.data = "IMPORTANDO SOCIOS";


            Estructuras.ITK_DSP_MSG_INFO[] items = new Estructuras.ITK_DSP_MSG_INFO[] { dsp1, dsp2 };
            ushort count = (ushort)items.Length;

            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_display_msg(itemControlador.Handle, itemControlador.Intelek_NroNodo, count, items, timer, ref shows);
                }
            }



        }

        /// <summary>
        /// Links are closed before itk_uninit, so every open handle goes through itk_close first.
        /// </summary>
        void autoDesinicializacion()
        {
            cerrarConexion();
            desinicializarLibreria();
        }

        void cerrarConexion()
        {
            uint retApi = 0;
            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_close(itemControlador.Handle);
                }
            }

        }
        /// <summary>
        /// Blocks one node with cause 2. A zero handle means no link, and the call is skipped.
        /// </summary>
        void bloquearMolinete(uint pHandle, UInt16 pNroNodo)
        {
            uint retApi = 0;
            ushort cause_id = 2;

            if (pHandle != 0)
            {
                retApi = itk_block_node(pHandle, pNroNodo, cause_id);
            }
        }

        /// <summary>
        /// Applies cause 2 to every connected board. The upload paths call this before clearing
        /// data and undo it with desbloquearMolinetes when the worker thread finishes.
        /// </summary>
        void bloquearMolinetes()
        {
            uint retApi = 0;
            ushort cause_id = 2;

            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_block_node(itemControlador.Handle, itemControlador.Intelek_NroNodo, cause_id);
                }
            }

        }
        void desbloquearMolinete(uint pHandle, UInt16 pNroNodo)
        {
            uint retApi = 0;
            ushort cause_id = 0;

            if (pHandle != 0)
            {
                retApi = itk_block_node(pHandle, pNroNodo, cause_id);
            }
        }

        void desbloquearMolinetes()
        {
            uint retApi = 0;
            ushort cause_id = 0;

            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_block_node(itemControlador.Handle, itemControlador.Intelek_NroNodo, cause_id);
                }
            }

        }

        void desinicializarLibreria()
        {
            uint retApi = itk_uninit();
        }


        /// <summary>
        /// Flushes table 0 on every connected board.
        /// </summary>
        void borrarTodosUsuarios()
        {
            byte table_id = 0; // Borra todos los usuarios.
            uint retApi = 0;
            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_flush_table(itemControlador.Handle, itemControlador.Intelek_NroNodo, table_id);
                }
            }
        }

        /// <summary>
        /// Flushes the templates of sensor 0 on every connected board.
        /// </summary>
        void borrarTodosTemplates()
        {
            ushort sensor_id = 0;
            uint retApi = 0;
            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_flush_templates(itemControlador.Handle, itemControlador.Intelek_NroNodo, sensor_id);
                }
            }
        }

        /// <summary>
        /// Reads the template for the given access id and slot from each connected board into one
        /// shared buffer, so retApi holds the last board's result. A result of 1 puts the buffer on
        /// the clipboard as uppercase hex without dashes; {0x0A, 0xFF} becomes '0AFF'. The outcome
        /// is left in MensajeInfo for the caller.
        /// </summary>
        void leerHuella(uint pAccess_id,byte pNroHuella)
        {
            uint retApi = 0;
            ushort sensor_id = 0;

            Estructuras.Usuario user0 = new Estructuras.Usuario();
            user0.access_id = pAccess_id;
            byte template_id0 = pNroHuella; //0 = solo cliente generico, 1 a 4 = cliente más 1 a 4 huellas

            // Fixed 384-byte buffer; its length is also passed as template_size.
            byte[] template_data = new byte[0x180];
            uint template_size = Convert.ToUInt32(template_data.Length);

            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_read_template(itemControlador.Handle, itemControlador.Intelek_NroNodo, sensor_id, user0.access_id, template_id0, template_data, template_size);
                }
            }

            if(retApi == 1)
            {
                string retHuellaPlantilla = BitConverter.ToString(template_data).Replace("-", string.Empty); //Convierte el Byte[] a Hexadecimal

                Clipboard.SetText(retHuellaPlantilla);

                MensajeInfo = "Huella encontrada. Copiada al Portapapeles";
            }else
                MensajeInfo = "Huella NO encontrada.";
        }

        /// <summary>
        /// Writes the given template bytes to slot pNroHuella of sensor 0 on every connected board.
        /// Its length is sent as the size, and each status value is discarded.
        /// </summary>
        void subeHuellaALector(uint pAccess_id, byte pNroHuella, byte[] pHuella)
        {
            uint retApi = 0;
            ushort sensor_id = 0;

            Estructuras.Usuario user0 = new Estructuras.Usuario();
            user0.access_id = pAccess_id;
            byte template_id0 = pNroHuella; //0 = solo cliente generico, 1 a 4 = cliente más 1 a 4 huellas

            byte[] template_data0 = pHuella; //Byte[] de la huella para enviarle en front
            uint template_size0 = Convert.ToUInt32(template_data0.Length);

            LectorHuellas ObjLogicaHuellas = new LectorHuellas();
            foreach (CD_Controladores itemControlador in Lista_Controladores)
            {
                if (itemControlador.Handle != 0)
                {
                    retApi = itk_write_template(itemControlador.Handle, itemControlador.Intelek_NroNodo, sensor_id, user0.access_id, template_id0, template_data0, template_size0);
                }
            }

        }

        #endregion

        #region Servicio Rest

        /// <summary>
        /// Loads the whitelist from the POST service in method 1, or from the file named in
        /// txtArchLB otherwise. It binds the list to the grid, takes the row count as CantClientes,
        /// appends it to the label and posts an info line in method 1.
        /// </summary>
        void procesoDescargarListaBlancaAPI()
        {
            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = -1; //Espera hasta que el metodo cargarListaBlancaAPI termine

            CapaLogica_PELLEREN.ListasBlancas ObjLogicaLB = new CapaLogica_PELLEREN.ListasBlancas();
            if (ObjEntidadConfigApp.MetodoComunicacion == 1)
            {
                ListaBlancaDescargada = ObjLogicaLB.TraerListasBlancasPOST(ObjEntidadConfigApp);
            }
            else
            {
                ListaBlancaDescargada = ObjLogicaLB.TraerListaBlancaDesdeArch(txtArchLB.Text);
            }
            dgvListaBlanca.DataSource = ListaBlancaDescargada;
            CantClientes = dgvListaBlanca.RowCount;
            lblListaBlanca.Text += " (Cantidad: " + CantClientes.ToString() + "):";



            MensajeInfo = "ElviRioIn desde PC Host: " + System.Environment.MachineName + 
                    " descargó la Lista Blanca con: " + CantClientes.ToString() + 
                    " registros para cargar en: " + CantPlacas.ToString() + " placas.";
            if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
        }
        #endregion

        #region Servicio FTP
        /// <summary>
        /// Step 0. Marks the step busy, downloads the list file and loads it. An exception in
        /// either call stops automatic mode and resets the step to 0; on success in automatic mode
        /// it advances to step 1.
        /// </summary>
        private void procesobtnDescargarArchFTP()
        {
            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = -1; //Espera hasta que el metodo cargarListaBlanca termine

            try
            {
                descargarFTPListaBlanca();
                cargarListaBlanca(txtArchLB.Text);
            }
            catch (Exception ex)
            {
                //Detiene el proceso automatico; Procesar lo vuelve a empezar desde la descarga
                FlagProcesoAutomatico = false;
                timerProcesoAuto.Enabled = false;
                NroPasoProcesoAutomatico = 0;
                MessageBox.Show("ERROR. Clase: frmImportarLB_Arch. Metodo: procesobtnDescargarArchFTP(). Excepcion: " + ex.Message);
                return;
            }

            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = 1; //habilita el metodo que carga las huellas

        }
        /// <summary>
        /// Step 1. Downloads and loads prints only when UtilizaLectorHuella is set; otherwise it
        /// goes straight to step 2. Exceptions from the download are not caught here and reach the
        /// timer tick or click handler.
        /// </summary>
        private void procesobtnDescargarArchHuellasFTP()
        {
            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = -1; //Espera hasta que el metodo cargarHuellas termine

            if (ObjEntidadConfigApp.UtilizaLectorHuella)
            {
                descargarFTPArchHuellas();
                cargarHuellas(txtArchHuellas.Text);
            }

            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = 2; //habilita el metodo que borra los datos anteriores y sube los clientes masivamente
        }
        #endregion

        #region Subidas Intelektron

        /// <summary>
        /// Step 2. Stays at -1 until the worker thread started by borrarDatosAnterioresYSubir
        /// writes 3 or -2.
        /// </summary>
        void procesoBorrarDatosAnterioresYSubirClientes()
        {
            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = -1; //Espera hasta que el metodo borrarDatosAnterioresYSubir termine

            borrarDatosAnterioresYSubir();
        }
        /// <summary>
        /// Step 3. Stays at -1 until subirHuellasLector writes -2.
        /// </summary>
        void procesoBorrarDatosAnterioresYSubirHuellas()
        {
            if (FlagProcesoAutomatico)
                NroPasoProcesoAutomatico = -1; //Espera hasta que el metodo borrarDatosAnterioresYSubirHuellas termine

            borrarDatosAnterioresYSubirHuellas();
        }

        #endregion


        /// <summary>
        /// Same start as btnProcesar_Click, but FlagMostrarMensajesProceso stays false, so reaching
        /// step -2 exits the application instead of showing a message.
        /// </summary>
        private void btnPrueba_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Espere a que termine todo el proceso");
            FlagProcesoAutomatico = true;
            timerProcesoAuto.Enabled = true; //Enciende el proceso automatico
        }


        /// <summary>
        /// Estimates 0.014 s per client per board: 3000 clients on 2 boards give 84 s, shown as
        /// '1:24'. The progress maximum is then 84 - 5 = 79 one-second ticks, floored at 0. It then
        /// blocks all nodes, clears templates and users, and starts subirClientesLector on a new
        /// thread so the form stays responsive.
        /// </summary>
        void borrarDatosAnterioresYSubir()
        {
            if (dgvListaBlanca.Rows.Count == 0)
            {
                MessageBox.Show("Primero debe descargar la Lista Blanca");
            }
            else
            {
                TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(CantClientes * 0.014 * CantPlacas));
                String tiempoEstimado = String.Format("{0}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);
                if (!FlagProcesoAutomatico)
                    MessageBox.Show("NO CIERRE EL PROGRAMA HASTA QUE SE INDIQUE QUE FINALIZÓ EL PROCESO.\n Tiempo estimado: " + tiempoEstimado);

                int milisegBarraProgreso = Convert.ToInt32(ts.TotalMilliseconds / 1000) - 5; //tiempo de espera por el intervalo de subida
                if (milisegBarraProgreso < 0)
                    pbCargaLB.Maximum = 0;
                else
                    pbCargaLB.Maximum = milisegBarraProgreso;

                timerBarraProgreso.Enabled = true;


                // Nodes stay blocked from here until subirClientesLector calls
                // desbloquearMolinetes after the last batch.
                bloquearMolinetes();

                borrarTodosTemplates();
                borrarTodosUsuarios();


                // The row count is captured on the UI thread and handed to the worker as its loop
                // limit.
                int cantRegistrosAImportar = dgvListaBlanca.Rows.Count;
                if (cantRegistrosAImportar > 0)
                {
                    ThreadStart ts2 = delegate () { subirClientesLector(cantRegistrosAImportar); };
                    Thread objThread = new Thread(ts2);
                    objThread.Start();
                }
            }
        }

        /// <summary>
        /// Estimates 0.53333 s per print per board: 100 prints on 2 boards give 106.666, which
        /// Convert.ToInt32 rounds to 107 s, shown as '1:47', with a progress maximum of 104. Only
        /// templates are cleared here; the users loaded in step 2 stay on the boards.
        /// </summary>
        void borrarDatosAnterioresYSubirHuellas()
        {
            if (ArchHuellasDescargado.Count == 0 || dgvListaBlanca.Rows.Count == 0)
            {
                MessageBox.Show("Primero debe descargar el archivo de Huellas y el de Lista Blanca");
            }
            else
            {
                TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(CantHuellas * 0.53333 * CantPlacas));
                String tiempoEstimado = String.Format("{0}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);
                if (!FlagProcesoAutomatico)
                    MessageBox.Show("NO CIERRE EL PROGRAMA HASTA QUE SE INDIQUE QUE FINALIZÓ EL PROCESO.\n Tiempo estimado: " + tiempoEstimado);

                int milisegBarraProgreso = Convert.ToInt32(ts.TotalMilliseconds / 1000) - 3; //tiempo de espera por el intervalo de subida
                if (milisegBarraProgreso < 0)
                    pbCargaLB.Maximum = 0;
                else
                    pbCargaLB.Maximum = milisegBarraProgreso;

                timerBarraProgreso.Enabled = true;


                bloquearMolinetes();

                borrarTodosTemplates();

                int cantRegistrosAImportar = ArchHuellasDescargado.Count;
                if (cantRegistrosAImportar > 0)
                {
                    ThreadStart ts2 = delegate () { subirHuellasLector(cantRegistrosAImportar); };
                    Thread objThread = new Thread(ts2);
                    objThread.Start();
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread. Reads grid rows in groups of up to five, so 12 rows become
        /// calls with i = 5, 5 and 2. Each record takes its user_id from the 1-based row number,
        /// the name from column 1, the message from column 4 and the access id from column 2. Each
        /// group goes to every connected board through itk_add_user with i as the count.
        /// </summary>
        void subirClientesLector(int pCantRegistrosAImportar)
        {
            // Sized 10, but a group fills at most indexes 0 to 4.
            Estructuras.Usuario[] user_info = new Estructuras.Usuario[10];
            Estructuras.Usuario user_info_el;
            user_info_el = new Estructuras.Usuario();
            ushort i = 0;
            

            int contDgv = 1;
            ushort index = 0; //Carga todos desde indice 0
            uint records_added = 0;
            while (contDgv <= pCantRegistrosAImportar)
            {
                i = 0;
                for (int j = 0; j < 5; j++)
                {
                    if (contDgv > pCantRegistrosAImportar)
                        break;
                    i++;
                    user_info_el.user_id = contDgv.ToString();
                    user_info_el.user_name = dgvListaBlanca.Rows[contDgv - 1].Cells[1].Value.ToString();
                    user_info_el.user_msg = dgvListaBlanca.Rows[contDgv - 1].Cells[4].Value.ToString();
                    // 'Socio' becomes 'Socio___________' (5 letters plus 11 underscores); longer
                    // text is then cut to 16.
                    user_info_el.user_msg = user_info_el.user_msg.PadRight(16, '_'); // completa con "_" hasta 16 caracteres
                    user_info_el.user_msg = user_info_el.user_msg.Substring(0, 16);//Elimina cifra restante >16
                    user_info_el.status = 0x01; //1 = usuario habilitado
                    user_info_el.sec_level = 0x01; //0x00 = No autoriza Operaciones de Lectura a Escritura, 0x01 si.
                    user_info_el.access_id = Convert.ToUInt32(dgvListaBlanca.Rows[contDgv - 1].Cells[2].Value); //Id acceso a donde se carga el cliente
                    user_info_el.access_ctl = Convert.ToUInt16(Enumeradores.ControlAccesoEnum.ITK_ACCTL_CTL);
                    user_info_el.mask_fields = Convert.ToUInt32(Enumeradores.MaskFieldEnum.ITK_UDATA_MASK);
                    user_info[j] = user_info_el;

                    contDgv++;
                }

                foreach (CD_Controladores itemControlador in Lista_Controladores)
                {
                    uint retApi = 0;
                    if (itemControlador.Handle != 0)
                    {
                        retApi = itk_add_user(itemControlador.Handle, itemControlador.Intelek_NroNodo, index, i, user_info, ref records_added);
                    }
                }


            }
            MensajeInfo = "Importación de Lista Blanca finalizada. Se importaron: " + pCantRegistrosAImportar + " socios en " + ListaPlacasIntelektron.Count().ToString() + " placas.";

            //guardo e inidico la fecha de última actualización local de el archivo de lista blanca para futuras sincronizaciones: 
            config.AppSettings.Settings["FechaUltActualLocalLB"].Value = DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            // Modified mode writes only the changed settings back to the executable's config file.
            config.Save(ConfigurationSaveMode.Modified);


            // Unblocks after every group has been sent and the date saved.
            desbloquearMolinetes();

            // Without fingerprint use the run ends here, so the message says the program can be
            // closed. With it, automatic mode moves on to step 3.
            if (!ObjEntidadConfigApp.UtilizaLectorHuella)
                MensajeInfo += " Ya puede cerrar el programa.";
            if (!FlagProcesoAutomatico)
            {
                MessageBox.Show(MensajeInfo, "Importación de Lista Blanca");
            }
            else
            {
                if(ObjEntidadConfigApp.UtilizaLectorHuella)
                    NroPasoProcesoAutomatico = 3; //Permite ejecutar el siguiente proceso
                else
                    NroPasoProcesoAutomatico = -2; //Desabilita el proceso automatico
            }
            if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
        }

        /// <summary>
        /// Uploads each loaded template to slot Nro - 1 on every connected board, so Nro 1 goes to
        /// slot 0 and Nro 4 to slot 3. A Nro of 0 wraps to 255 in the default unchecked context.
        /// cantHuellasSubidas counts the uploads attempted, not board results.
        /// </summary>
        void subirHuellasLector(int pCantRegistrosAImportar)
        {
            LectorHuellas ObjLogicaHuellas = new LectorHuellas();
            int cantHuellasSubidas = 0;
            if(ArchHuellasDescargado != null && ListaBlancaDescargada != null)
            {
                foreach (ArchHuellas itemHuella in ArchHuellasDescargado)
                {
                    subeHuellaALector(itemHuella.Credencial_nro_Intelektron, (byte)(itemHuella.Nro - 1), itemHuella.Huella);
                    cantHuellasSubidas++;
                }
            }
            else
            {
                MessageBox.Show("Primero debe descargar la lista blanca y las huellas!", "ERROR");
            }

            // Reports attempted uploads against the count passed in, which
            // borrarDatosAnterioresYSubirHuellas took from ArchHuellasDescargado.Count.
            MensajeInfo = "Importación de Huellas finalizada. Se importaron: " + cantHuellasSubidas.ToString() + " de " + pCantRegistrosAImportar.ToString() + " huellas en " + ListaPlacasIntelektron.Count().ToString() + " placas.";

            //guardo e inidico la fecha de última actualización local de el archivo de lista blanca para futuras sincronizaciones: 
            config.AppSettings.Settings["FechaUltActualLocalLB"].Value = DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            config.Save(ConfigurationSaveMode.Modified);


            // Releases the nodes blocked before the templates were cleared.
            desbloquearMolinetes();
            if (!FlagProcesoAutomatico)
            {
                MessageBox.Show(MensajeInfo + " Ya puede cerrar el programa.", "Importación de Huellas");
            }
            else
            {
                NroPasoProcesoAutomatico = -2; //Desabilita el proceso automatico
            }

            if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
        }

        #region Archivos Planos
        /// <summary>
        /// Needs txtArchLB to be filled, either by the FTP download or by the file dialog. In
        /// method 1 the list comes from the POST service and the file is not read; otherwise the
        /// file at txtArchLB.Text is parsed. Each call appends another count suffix to
        /// lblListaBlanca.
        /// </summary>
        void cargarListaBlanca(string pArchivo)
        {
            CapaLogica_PELLEREN.ListasBlancas ObjLogicaLB = new CapaLogica_PELLEREN.ListasBlancas();
            if (String.IsNullOrEmpty(txtArchLB.Text))
            {
                MessageBox.Show("Debe elegir primero un archivo");
            }
            else
            {
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ListaBlancaDescargada = ObjLogicaLB.TraerListasBlancasPOST(ObjEntidadConfigApp);
                }
                else
                {
                    ListaBlancaDescargada = ObjLogicaLB.TraerListaBlancaDesdeArch(txtArchLB.Text);
                }
                dgvListaBlanca.DataSource = ListaBlancaDescargada;
                CantClientes = dgvListaBlanca.RowCount;
                lblListaBlanca.Text += " (Cantidad: " + CantClientes.ToString() + "):";

                MensajeInfo = "ElviRioIn desde PC Host: " + System.Environment.MachineName + 
                    " descargó la Lista Blanca con: " + CantClientes.ToString() + 
                    " registros para cargar en: " + CantPlacas.ToString() + " placas.";
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
            }
        }
        /// <summary>
        /// Needs a print file path and a non-empty whitelist, which is why step 1 runs after step
        /// 0. The loader receives both, and the grid shows a DataTable built from its result.
        /// </summary>
        void cargarHuellas(string pArchivo)
        {
            CapaLogica_PELLEREN.ArchHuellas ObjLogicaHuellas = new CapaLogica_PELLEREN.ArchHuellas();
            if (String.IsNullOrEmpty(txtArchHuellas.Text) || ListaBlancaDescargada.Count == 0)
            {
                MessageBox.Show("Debe tener la lista blanca y el archivo de huellas descargado");
            }
            else
            {
                ArchHuellasDescargado = ObjLogicaHuellas.TraerHuellasDesdeArchSoloEnListaBlanca(txtArchHuellas.Text, ListaBlancaDescargada);
                dgvListaHuellas.DataSource =ObjLogicaHuellas.ListaHuellasADataTable(ArchHuellasDescargado);
                CantHuellas = ArchHuellasDescargado.Count;
                lblHuellas.Text += " (Cantidad: " + CantHuellas.ToString() + "):" ;
                MensajeInfo = "ElviRioIn desde PC Host: " + System.Environment.MachineName +
                    " descargó la lista de Huellas con: " + CantHuellas.ToString() +
                    " registros para cargar en: " + CantPlacas.ToString() + " placas.";
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
            }
            
        }

        /// <summary>
        /// Builds the remote name from the two-digit access number: access 1 gives
        /// 'listablanca_acc01.csv'. It lists the directory first to show the file date, then
        /// downloads. ServidorLB must end with '/' and RutaLocalListaBlanca with a path separator,
        /// since both are joined by plain concatenation. Errors propagate to the caller.
        /// </summary>
        void descargarFTPListaBlanca()
        {
            string fileName = "listablanca_acc" + ObjEntidadConfigApp.NroAccesoListaBlanca.ToString("D2") + ".csv";
            descargarFechaUltActualizacionFTPListaBlanca(fileName);
            String ftpUrl = ObjEntidadConfigApp.ServidorLB + fileName;
            
            // The local copy is always named 'listablanca.csv' whatever the access number, and
            // each download overwrites it.
            String pathDownload = ObjEntidadConfigApp.RutaLocalListaBlanca + "listablanca.csv";

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            request.KeepAlive = true;
            request.UsePassive = true;
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(UsuarioFTP, PasswordFTP);
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader fileReader = new StreamReader(stream))
                    {
                        // The content goes through StreamReader and StreamWriter, so it is decoded
                        // and re-encoded as text rather than copied byte for byte.
                        using (StreamWriter writer = new StreamWriter(pathDownload))
                        {
                            writer.Write(fileReader.ReadToEnd());
                            writer.Flush();
                        }
                    }
                }
            }


            // Leaves the path in txtArchLB, where cargarListaBlanca reads it.
            txtArchLB.Text = pathDownload;
        }
        /// <summary>
        /// Same download as the whitelist, using the fixed name 'huellas.csv' both remotely and
        /// locally. The local path is left in txtArchHuellas for cargarHuellas.
        /// </summary>
        void descargarFTPArchHuellas()
        {
            string fileName = "huellas.csv";
            descargarFechaUltActualizacionFTPHuellas(fileName);

            String ftpUrl = ObjEntidadConfigApp.ServidorLB + fileName;

            String pathDownload = ObjEntidadConfigApp.RutaLocalListaBlanca + "huellas.csv";

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            request.KeepAlive = true;
            request.UsePassive = true;
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(UsuarioFTP, PasswordFTP);
            request.Method = WebRequestMethods.Ftp.DownloadFile;

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader fileReader = new StreamReader(stream))
                    {
                        using (StreamWriter writer = new StreamWriter(pathDownload))
                        {
                            writer.Write(fileReader.ReadToEnd());
                            writer.Flush();
                        }
                    }
                }
            }


            txtArchHuellas.Text = pathDownload;
        }

        /// <summary>
        /// Sends a LIST request for the file URL and parses each returned line. A line whose
        /// fileName equals the requested name sets the label as 'day/month time-or-year', for
        /// example '5/Mar 14:30'. If no line matches, the label keeps its previous text.
        /// </summary>
        private void descargarFechaUltActualizacionFTPListaBlanca(string pNombreArchivo) //pNombreArchivo que debe buscar en el Server, ej: listablanca_acc01.csv
        {
            String ftpUrl = ObjEntidadConfigApp.ServidorLB + pNombreArchivo;
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);

            request.UsePassive = true;
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(UsuarioFTP, PasswordFTP);
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;



            var reader = new StreamReader(request.GetResponse().GetResponseStream());

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                Match matches = ListadoArchivosFTPExpRegulares.Match(line);
                var fileName = matches.Groups["fileName"].Value;
                if(pNombreArchivo == fileName)
                {
                    string day = matches.Groups["day"].Value;
                    string month = matches.Groups["month"].Value;
                    string timeYear = matches.Groups["yearTime"].Value;
                    lblListaBlancaUltActualizacion.Text = day + "/" + month + " " + timeYear;
                    
                }
            }
            reader.Close();
        }
        /// <summary>
        /// Same listing parse as for the whitelist, but it writes to the fingerprint date label.
        /// </summary>
        private void descargarFechaUltActualizacionFTPHuellas(string pNombreArchivo) //pNombreArchivo que debe buscar en el Server, ej: huellas.csv
        {
            String ftpUrl = ObjEntidadConfigApp.ServidorLB + pNombreArchivo;
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);

            request.UsePassive = true;
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(UsuarioFTP, PasswordFTP);
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;



            var reader = new StreamReader(request.GetResponse().GetResponseStream());

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                Match matches = ListadoArchivosFTPExpRegulares.Match(line);
                var fileName = matches.Groups["fileName"].Value;
                if (pNombreArchivo == fileName)
                {
                    string day = matches.Groups["day"].Value;
                    string month = matches.Groups["month"].Value;
                    string timeYear = matches.Groups["yearTime"].Value;
                    lblHuellasUltActualizacion.Text = day + "/" + month + " " + timeYear;

                }
            }
            reader.Close();
        }

        /// <summary>
        /// Puts the dialog's FileName into txtArchLB for cargarListaBlanca.
        /// </summary>
        void btnAbrirArchLB_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Eliga un Archivo de Lista Blanca con fomato: Intelektron");
            ofdListaBlancaArch.ShowDialog();
            txtArchLB.Text = ofdListaBlancaArch.FileName;
        }

        /// <summary>
        /// Puts the dialog's FileName into txtArchHuellas for cargarHuellas.
        /// </summary>
        void btnAbrirArchHuellas_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Eliga un Archivo de Huellas con fomato: Intelektron");
            ofdHuellasArch.ShowDialog();
            txtArchHuellas.Text = ofdHuellasArch.FileName;
        }


        /// <summary>
        /// Runs step 0 by hand. With automatic mode off, the step counter is left unchanged.
        /// </summary>
        void btnDescargarArchFTP_Click(object sender, EventArgs e)
        {
            procesobtnDescargarArchFTP();
        }

        void btnDescargarArchHuellasFTP_Click(object sender, EventArgs e)
        {
            procesobtnDescargarArchHuellasFTP();
        }
        #endregion

        /// <summary>
        /// Loads the list from the path in txtArchLB; in method 1 it uses the POST service instead.
        /// </summary>
        void btnProcesarArchivo_Click(object sender, EventArgs e)
        {
            cargarListaBlanca(txtArchLB.Text);
        }




        /// <summary>
        /// Clears templates and users on every connected board without blocking the nodes first and
        /// without a progress estimate.
        /// </summary>
        void btnBorrarDatosPlaca_Click(object sender, EventArgs e)
        {
            borrarTodosTemplates();
            borrarTodosUsuarios();

            MessageBox.Show("Proceso Finalizado");

        }


        /// <summary>
        /// Runs the same block, clear and threaded upload as step 2.
        /// </summary>
        void btnSubirClientesLector_Click(object sender, EventArgs e)
        {
            procesoBorrarDatosAnterioresYSubirClientes();
        }

        /// <summary>
        /// Runs the same template clear and threaded upload as step 3.
        /// </summary>
        private void btnSubirHuellas_Click(object sender, EventArgs e)
        {
            procesoBorrarDatosAnterioresYSubirHuellas();
        }

        /// <summary>
        /// Starts the step machine from the current NroPasoProcesoAutomatico, which is 0 on a fresh
        /// form, and asks for a final message instead of exiting.
        /// </summary>
        void btnProcesar_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Espere a que termine todo el proceso. Un mensaje lo alertará cuando finalice");

            FlagMostrarMensajesProceso = true;
            FlagProcesoAutomatico = true;
            timerProcesoAuto.Enabled = true; //Enciende el proceso automatico
        }

        /// <summary>
        /// Shuts down links and the library only if this form initialised them, then closes the
        /// form.
        /// </summary>
        void btnCerrar_Click(object sender, EventArgs e)
        {
            if (FlagDesinicializarAlSalir)
            {
                autoDesinicializacion();
            }
            Close();
        }

        /// <summary>
        /// Advances one step per second until Maximum, then turns itself off. It follows the time
        /// estimate, not the real upload.
        /// </summary>
        private void timerBarraProgreso_Tick(object sender, EventArgs e)
        {
            if (pbCargaLB.Value < pbCargaLB.Maximum)
                pbCargaLB.PerformStep();
            else
                timerBarraProgreso.Enabled = false;
        }

        /// <summary>
        /// El objetivo principal es llamar a los métodos accesorios en un orden predefinido escalonadamente, usando el NroPasoProcesoAutomatico de la clase
        /// </summary>
        private void timerProcesoAuto_Tick(object sender, EventArgs e)
        {
            // Ticks arrive every second on the UI thread. Steps that start long work set -1 first,
            // so later ticks fall into the no-op case until the step writes the next value.
            switch (NroPasoProcesoAutomatico)
            {
                case -2: //proceso terminado
                    FlagProcesoAutomatico = false;
                    timerProcesoAuto.Enabled = false;
                    if (FlagMostrarMensajesProceso)
                    {
                        MessageBox.Show("Completo todo el proceso");
                    }
                    else
                    {
                        System.Windows.Forms.Application.Exit(); //Cierra el programa, pero no los demas modulos de la aplicación
                    }
                    break;
                case -1: //un proceso en ejecución

                    break;

                case 0: //Descarga Lista Blanca del FTP
                    procesobtnDescargarArchFTP();
                    break;

                case 1: //Descarga Huellas del FTP
                    procesobtnDescargarArchHuellasFTP();
                    break;
                case 2: //Sube Clientes a Placas
                    procesoBorrarDatosAnterioresYSubirClientes();
                    break;
                case 3: //Sube Huellas a Placas
                    procesoBorrarDatosAnterioresYSubirHuellas();
                    break;
                // Any value outside -2 to 3 stops automatic mode and the timer.
                default:
                    FlagProcesoAutomatico = false;
                    timerProcesoAuto.Enabled = false;
                    break;
            }



        }
        #endregion

        #region Código generado por el Diseñador de Windows Forms

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// timerBarraProgreso is registered in components and is disposed with it. timerProcesoAuto
        /// was created apart from that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All file, download and upload controls and the path boxes are created
        /// hidden, so the only visible buttons are Procesar and Cerrar. ControlBox is off, leaving
        /// Cerrar as the in-form way to close. The progress timer ticks every 1000 ms, and the bar
        /// steps by 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportarLB_Arch));
            this.btnCerrar = new System.Windows.Forms.Button();
            this.ofdListaBlancaArch = new System.Windows.Forms.OpenFileDialog();
            this.btnAbrirArchLB = new System.Windows.Forms.Button();
            this.txtArchLB = new System.Windows.Forms.TextBox();
            this.lblArchLB = new System.Windows.Forms.Label();
            this.btnProcesarArchivo = new System.Windows.Forms.Button();
            this.dgvListaBlanca = new System.Windows.Forms.DataGridView();
            this.btnBorrarDatosPlaca = new System.Windows.Forms.Button();
            this.btnSubirClientesLector = new System.Windows.Forms.Button();
            this.btnDescargarArchFTP = new System.Windows.Forms.Button();
            this.dgvPlacasIntelektron = new System.Windows.Forms.DataGridView();
            this.lblPlacasContoladas = new System.Windows.Forms.Label();
            this.lblListaBlanca = new System.Windows.Forms.Label();
            this.lblListaBlancaUltActualizacion = new System.Windows.Forms.Label();
            this.lblNroAcceso = new System.Windows.Forms.Label();
            this.pbCargaLB = new System.Windows.Forms.ProgressBar();
            this.timerBarraProgreso = new System.Windows.Forms.Timer(this.components);
            this.btnSubirHuellas = new System.Windows.Forms.Button();
            this.lblHuellas = new System.Windows.Forms.Label();
            this.dgvListaHuellas = new System.Windows.Forms.DataGridView();
            this.lblArchHuellas = new System.Windows.Forms.Label();
            this.txtArchHuellas = new System.Windows.Forms.TextBox();
            this.btnAbrirArchHuellas = new System.Windows.Forms.Button();
            this.btnDescargarArchHuellasFTP = new System.Windows.Forms.Button();
            this.ofdHuellasArch = new System.Windows.Forms.OpenFileDialog();
            this.lblHuellasUltActualizacion = new System.Windows.Forms.Label();
            this.btnPrueba = new System.Windows.Forms.Button();
            this.btnProcesar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaBlanca)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlacasIntelektron)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaHuellas)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCerrar
            // 
            this.btnCerrar.Location = new System.Drawing.Point(630, 643);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(111, 37);
            this.btnCerrar.TabIndex = 5;
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.UseVisualStyleBackColor = true;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // btnAbrirArchLB
            // 
            this.btnAbrirArchLB.Location = new System.Drawing.Point(621, 47);
            this.btnAbrirArchLB.Name = "btnAbrirArchLB";
            this.btnAbrirArchLB.Size = new System.Drawing.Size(25, 20);
            this.btnAbrirArchLB.TabIndex = 8;
            this.btnAbrirArchLB.Text = "...";
            this.btnAbrirArchLB.UseVisualStyleBackColor = true;
            this.btnAbrirArchLB.Visible = false;
            this.btnAbrirArchLB.Click += new System.EventHandler(this.btnAbrirArchLB_Click);
            // 
            // txtArchLB
            // 
            this.txtArchLB.Location = new System.Drawing.Point(116, 47);
            this.txtArchLB.Name = "txtArchLB";
            this.txtArchLB.Size = new System.Drawing.Size(499, 20);
            this.txtArchLB.TabIndex = 6;
            this.txtArchLB.Visible = false;
            // 
            // lblArchLB
            // 
            this.lblArchLB.AutoSize = true;
            this.lblArchLB.Location = new System.Drawing.Point(29, 50);
            this.lblArchLB.Name = "lblArchLB";
            this.lblArchLB.Size = new System.Drawing.Size(68, 13);
            this.lblArchLB.TabIndex = 14;
            this.lblArchLB.Text = "Archivo L.B.:";
            this.lblArchLB.Visible = false;
            // 
            // btnProcesarArchivo
            // 
            this.btnProcesarArchivo.Location = new System.Drawing.Point(661, 46);
            this.btnProcesarArchivo.Name = "btnProcesarArchivo";
            this.btnProcesarArchivo.Size = new System.Drawing.Size(80, 20);
            this.btnProcesarArchivo.TabIndex = 7;
            this.btnProcesarArchivo.Text = "Procesar";
            this.btnProcesarArchivo.UseVisualStyleBackColor = true;
            this.btnProcesarArchivo.Visible = false;
            this.btnProcesarArchivo.Click += new System.EventHandler(this.btnProcesarArchivo_Click);
            // 
            // dgvListaBlanca
            // 
            this.dgvListaBlanca.AllowUserToAddRows = false;
            this.dgvListaBlanca.AllowUserToDeleteRows = false;
            this.dgvListaBlanca.AllowUserToResizeColumns = false;
            this.dgvListaBlanca.AllowUserToResizeRows = false;
            this.dgvListaBlanca.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvListaBlanca.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvListaBlanca.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListaBlanca.Location = new System.Drawing.Point(32, 83);
            this.dgvListaBlanca.Name = "dgvListaBlanca";
            this.dgvListaBlanca.ReadOnly = true;
            this.dgvListaBlanca.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaBlanca.Size = new System.Drawing.Size(709, 119);
            this.dgvListaBlanca.TabIndex = 11;
            // 
            // btnBorrarDatosPlaca
            // 
            this.btnBorrarDatosPlaca.Location = new System.Drawing.Point(35, 570);
            this.btnBorrarDatosPlaca.Name = "btnBorrarDatosPlaca";
            this.btnBorrarDatosPlaca.Size = new System.Drawing.Size(144, 33);
            this.btnBorrarDatosPlaca.TabIndex = 2;
            this.btnBorrarDatosPlaca.Text = "Borrar Datos Placas";
            this.btnBorrarDatosPlaca.UseVisualStyleBackColor = true;
            this.btnBorrarDatosPlaca.Visible = false;
            this.btnBorrarDatosPlaca.Click += new System.EventHandler(this.btnBorrarDatosPlaca_Click);
            // 
            // btnSubirClientesLector
            // 
            this.btnSubirClientesLector.Location = new System.Drawing.Point(185, 570);
            this.btnSubirClientesLector.Name = "btnSubirClientesLector";
            this.btnSubirClientesLector.Size = new System.Drawing.Size(144, 33);
            this.btnSubirClientesLector.TabIndex = 3;
            this.btnSubirClientesLector.Text = "Subir Clientes a las Placas";
            this.btnSubirClientesLector.UseVisualStyleBackColor = true;
            this.btnSubirClientesLector.Visible = false;
            this.btnSubirClientesLector.Click += new System.EventHandler(this.btnSubirClientesLector_Click);
            // 
            // btnDescargarArchFTP
            // 
            this.btnDescargarArchFTP.Location = new System.Drawing.Point(116, 5);
            this.btnDescargarArchFTP.Name = "btnDescargarArchFTP";
            this.btnDescargarArchFTP.Size = new System.Drawing.Size(144, 36);
            this.btnDescargarArchFTP.TabIndex = 0;
            this.btnDescargarArchFTP.Text = "Descargar Lista Blanca";
            this.btnDescargarArchFTP.UseVisualStyleBackColor = true;
            this.btnDescargarArchFTP.Visible = false;
            this.btnDescargarArchFTP.Click += new System.EventHandler(this.btnDescargarArchFTP_Click);
            // 
            // dgvPlacasIntelektron
            // 
            this.dgvPlacasIntelektron.AllowUserToAddRows = false;
            this.dgvPlacasIntelektron.AllowUserToDeleteRows = false;
            this.dgvPlacasIntelektron.AllowUserToResizeColumns = false;
            this.dgvPlacasIntelektron.AllowUserToResizeRows = false;
            this.dgvPlacasIntelektron.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPlacasIntelektron.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPlacasIntelektron.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPlacasIntelektron.Location = new System.Drawing.Point(32, 445);
            this.dgvPlacasIntelektron.Name = "dgvPlacasIntelektron";
            this.dgvPlacasIntelektron.ReadOnly = true;
            this.dgvPlacasIntelektron.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPlacasIntelektron.Size = new System.Drawing.Size(709, 119);
            this.dgvPlacasIntelektron.TabIndex = 13;
            // 
            // lblPlacasContoladas
            // 
            this.lblPlacasContoladas.AutoSize = true;
            this.lblPlacasContoladas.Location = new System.Drawing.Point(29, 428);
            this.lblPlacasContoladas.Name = "lblPlacasContoladas";
            this.lblPlacasContoladas.Size = new System.Drawing.Size(98, 13);
            this.lblPlacasContoladas.TabIndex = 18;
            this.lblPlacasContoladas.Text = "Placas Controladas";
            // 
            // lblListaBlanca
            // 
            this.lblListaBlanca.AutoSize = true;
            this.lblListaBlanca.Location = new System.Drawing.Point(29, 67);
            this.lblListaBlanca.Name = "lblListaBlanca";
            this.lblListaBlanca.Size = new System.Drawing.Size(65, 13);
            this.lblListaBlanca.TabIndex = 15;
            this.lblListaBlanca.Text = "Lista Blanca";
            // 
            // lblListaBlancaUltActualizacion
            // 
            this.lblListaBlancaUltActualizacion.AutoSize = true;
            this.lblListaBlancaUltActualizacion.Location = new System.Drawing.Point(616, 68);
            this.lblListaBlancaUltActualizacion.Name = "lblListaBlancaUltActualizacion";
            this.lblListaBlancaUltActualizacion.Size = new System.Drawing.Size(0, 13);
            this.lblListaBlancaUltActualizacion.TabIndex = 19;
            // 
            // lblNroAcceso
            // 
            this.lblNroAcceso.AutoSize = true;
            this.lblNroAcceso.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNroAcceso.Location = new System.Drawing.Point(317, 9);
            this.lblNroAcceso.Name = "lblNroAcceso";
            this.lblNroAcceso.Size = new System.Drawing.Size(300, 24);
            this.lblNroAcceso.TabIndex = 21;
            this.lblNroAcceso.Text = "Acceso Validaciones L.B. Nro: ";
            // 
            // pbCargaLB
            // 
            this.pbCargaLB.Location = new System.Drawing.Point(32, 614);
            this.pbCargaLB.Name = "pbCargaLB";
            this.pbCargaLB.Size = new System.Drawing.Size(709, 23);
            this.pbCargaLB.Step = 1;
            this.pbCargaLB.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbCargaLB.TabIndex = 20;
            // 
            // timerBarraProgreso
            // 
            this.timerBarraProgreso.Interval = 1000;
            this.timerBarraProgreso.Tick += new System.EventHandler(this.timerBarraProgreso_Tick);
            // 
            // btnSubirHuellas
            // 
            this.btnSubirHuellas.Location = new System.Drawing.Point(335, 570);
            this.btnSubirHuellas.Name = "btnSubirHuellas";
            this.btnSubirHuellas.Size = new System.Drawing.Size(144, 33);
            this.btnSubirHuellas.TabIndex = 4;
            this.btnSubirHuellas.Text = "Subir Huellas Clientes";
            this.btnSubirHuellas.UseVisualStyleBackColor = true;
            this.btnSubirHuellas.Visible = false;
            this.btnSubirHuellas.Click += new System.EventHandler(this.btnSubirHuellas_Click);
            // 
            // lblHuellas
            // 
            this.lblHuellas.AutoSize = true;
            this.lblHuellas.Location = new System.Drawing.Point(29, 269);
            this.lblHuellas.Name = "lblHuellas";
            this.lblHuellas.Size = new System.Drawing.Size(92, 13);
            this.lblHuellas.TabIndex = 17;
            this.lblHuellas.Text = "Huellas Dactilares";
            // 
            // dgvListaHuellas
            // 
            this.dgvListaHuellas.AllowUserToAddRows = false;
            this.dgvListaHuellas.AllowUserToDeleteRows = false;
            this.dgvListaHuellas.AllowUserToResizeColumns = false;
            this.dgvListaHuellas.AllowUserToResizeRows = false;
            this.dgvListaHuellas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvListaHuellas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvListaHuellas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListaHuellas.Location = new System.Drawing.Point(32, 285);
            this.dgvListaHuellas.Name = "dgvListaHuellas";
            this.dgvListaHuellas.ReadOnly = true;
            this.dgvListaHuellas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaHuellas.Size = new System.Drawing.Size(709, 119);
            this.dgvListaHuellas.TabIndex = 12;
            // 
            // lblArchHuellas
            // 
            this.lblArchHuellas.AutoSize = true;
            this.lblArchHuellas.Location = new System.Drawing.Point(31, 250);
            this.lblArchHuellas.Name = "lblArchHuellas";
            this.lblArchHuellas.Size = new System.Drawing.Size(84, 13);
            this.lblArchHuellas.TabIndex = 16;
            this.lblArchHuellas.Text = "Archivo Huellas:";
            this.lblArchHuellas.Visible = false;
            // 
            // txtArchHuellas
            // 
            this.txtArchHuellas.Location = new System.Drawing.Point(123, 247);
            this.txtArchHuellas.Name = "txtArchHuellas";
            this.txtArchHuellas.Size = new System.Drawing.Size(499, 20);
            this.txtArchHuellas.TabIndex = 9;
            this.txtArchHuellas.Visible = false;
            // 
            // btnAbrirArchHuellas
            // 
            this.btnAbrirArchHuellas.Location = new System.Drawing.Point(628, 246);
            this.btnAbrirArchHuellas.Name = "btnAbrirArchHuellas";
            this.btnAbrirArchHuellas.Size = new System.Drawing.Size(25, 20);
            this.btnAbrirArchHuellas.TabIndex = 10;
            this.btnAbrirArchHuellas.Text = "...";
            this.btnAbrirArchHuellas.UseVisualStyleBackColor = true;
            this.btnAbrirArchHuellas.Visible = false;
            this.btnAbrirArchHuellas.Click += new System.EventHandler(this.btnAbrirArchHuellas_Click);
            // 
            // btnDescargarArchHuellasFTP
            // 
            this.btnDescargarArchHuellasFTP.Location = new System.Drawing.Point(317, 205);
            this.btnDescargarArchHuellasFTP.Name = "btnDescargarArchHuellasFTP";
            this.btnDescargarArchHuellasFTP.Size = new System.Drawing.Size(144, 36);
            this.btnDescargarArchHuellasFTP.TabIndex = 1;
            this.btnDescargarArchHuellasFTP.Text = "Descargar Huellas";
            this.btnDescargarArchHuellasFTP.UseVisualStyleBackColor = true;
            this.btnDescargarArchHuellasFTP.Visible = false;
            this.btnDescargarArchHuellasFTP.Click += new System.EventHandler(this.btnDescargarArchHuellasFTP_Click);
            // 
            // lblHuellasUltActualizacion
            // 
            this.lblHuellasUltActualizacion.AutoSize = true;
            this.lblHuellasUltActualizacion.Location = new System.Drawing.Point(616, 271);
            this.lblHuellasUltActualizacion.Name = "lblHuellasUltActualizacion";
            this.lblHuellasUltActualizacion.Size = new System.Drawing.Size(0, 13);
            this.lblHuellasUltActualizacion.TabIndex = 22;
            // 
            // btnPrueba
            // 
            this.btnPrueba.Location = new System.Drawing.Point(661, 570);
            this.btnPrueba.Name = "btnPrueba";
            this.btnPrueba.Size = new System.Drawing.Size(76, 33);
            this.btnPrueba.TabIndex = 23;
            this.btnPrueba.Text = "Prueba";
            this.btnPrueba.UseVisualStyleBackColor = true;
            this.btnPrueba.Visible = false;
            this.btnPrueba.Click += new System.EventHandler(this.btnPrueba_Click);
            // 
            // btnProcesar
            // 
            this.btnProcesar.Location = new System.Drawing.Point(261, 643);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new System.Drawing.Size(233, 33);
            this.btnProcesar.TabIndex = 24;
            this.btnProcesar.Text = "Procesar";
            this.btnProcesar.UseVisualStyleBackColor = true;
            this.btnProcesar.Click += new System.EventHandler(this.btnProcesar_Click);
            // 
            // frmImportarLB_Arch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 686);
            this.ControlBox = false;
            this.Controls.Add(this.btnProcesar);
            this.Controls.Add(this.btnPrueba);
            this.Controls.Add(this.lblHuellasUltActualizacion);
            this.Controls.Add(this.btnDescargarArchHuellasFTP);
            this.Controls.Add(this.lblArchHuellas);
            this.Controls.Add(this.txtArchHuellas);
            this.Controls.Add(this.btnAbrirArchHuellas);
            this.Controls.Add(this.lblHuellas);
            this.Controls.Add(this.dgvListaHuellas);
            this.Controls.Add(this.btnSubirHuellas);
            this.Controls.Add(this.pbCargaLB);
            this.Controls.Add(this.lblNroAcceso);
            this.Controls.Add(this.lblListaBlancaUltActualizacion);
            this.Controls.Add(this.lblListaBlanca);
            this.Controls.Add(this.lblPlacasContoladas);
            this.Controls.Add(this.dgvPlacasIntelektron);
            this.Controls.Add(this.btnDescargarArchFTP);
            this.Controls.Add(this.btnBorrarDatosPlaca);
            this.Controls.Add(this.btnSubirClientesLector);
            this.Controls.Add(this.dgvListaBlanca);
            this.Controls.Add(this.btnProcesarArchivo);
            this.Controls.Add(this.lblArchLB);
            this.Controls.Add(this.txtArchLB);
            this.Controls.Add(this.btnAbrirArchLB);
            this.Controls.Add(this.btnCerrar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmImportarLB_Arch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importar Lista Blanca";
            this.Load += new System.EventHandler(this.frmImportarLB_Arch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaBlanca)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlacasIntelektron)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaHuellas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer-created controls. Several are hidden by InitializeComponent but still used by
        /// code; for example, txtArchLB and txtArchHuellas carry the downloaded file paths.
        /// </summary>
        private System.Windows.Forms.Button btnCerrar;
        private System.Windows.Forms.OpenFileDialog ofdListaBlancaArch;
        private System.Windows.Forms.Button btnAbrirArchLB;
        private System.Windows.Forms.TextBox txtArchLB;
        private System.Windows.Forms.Label lblArchLB;
        private System.Windows.Forms.Button btnProcesarArchivo;
        private System.Windows.Forms.DataGridView dgvListaBlanca;
        private System.Windows.Forms.Button btnBorrarDatosPlaca;
        private System.Windows.Forms.Button btnSubirClientesLector;
        private System.Windows.Forms.Button btnDescargarArchFTP;
        private System.Windows.Forms.DataGridView dgvPlacasIntelektron;
        private System.Windows.Forms.Label lblPlacasContoladas;
        private System.Windows.Forms.Label lblListaBlanca;
        private System.Windows.Forms.Label lblListaBlancaUltActualizacion;
        private System.Windows.Forms.Label lblNroAcceso;
        private System.Windows.Forms.ProgressBar pbCargaLB;
        private System.Windows.Forms.Timer timerBarraProgreso;
        private System.Windows.Forms.Button btnSubirHuellas;
        private System.Windows.Forms.Label lblHuellas;
        private System.Windows.Forms.DataGridView dgvListaHuellas;
        private System.Windows.Forms.Label lblArchHuellas;
        private System.Windows.Forms.TextBox txtArchHuellas;
        private System.Windows.Forms.Button btnAbrirArchHuellas;
        private System.Windows.Forms.Button btnDescargarArchHuellasFTP;
        private System.Windows.Forms.OpenFileDialog ofdHuellasArch;
        private System.Windows.Forms.Label lblHuellasUltActualizacion;
        private System.Windows.Forms.Button btnPrueba;
        private System.Windows.Forms.Button btnProcesar;

        #endregion
    }
}
