/*
 * Downloads the member list for every configured access from the server and writes it into the
 * networked controller boards through the native itkcom library. On load the form reads the app
 * settings, checks the internet link and the server host, loads accesses and controllers, pings
 * them, opens a TCP connection to each one that answers, and fills the access and controller
 * grids. In automatic mode a one-second timer walks NroPasoProcesoAutomatico through download (0),
 * a pass-through step (1) and upload (2), then ends at -2. The upload blocks every connected node
 * and flushes its users and templates on the UI thread, then a worker thread sends members in
 * batches of up to five per access and unblocks the nodes after the last access. Every step reads
 * the controller handles stored in Lista_Controladores, and a Handle of 0 means the controller is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using CapaLogica_PELLEREN;
using CapaEntidades_PELLEREN;
using static CapaEntidades_PELLEREN.Estructuras;
using static CapaEntidades_PELLEREN.Enums;
using System.Configuration;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using CD_Accesos = CapaEntidades_PELLEREN.CD_Accesos;
using CD_Controladores = CapaEntidades_PELLEREN.CD_Controladores;
using ListasBlancas = CapaEntidades_PELLEREN.ListasBlancas;

namespace DorleDor
{
    public partial class frmImportarLB : Form
    {
        // Library Function Declarations
        #region Librería itkcom.dll
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_keepalive(UInt32 timeout, UInt32 retry, UInt32 dest_node);

        /// <summary>
        /// Called by inicializarLibreria right after itk_set_keepalive, with the log file name and
        /// log level read from the settings.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_init(string log_fname, UInt32 log_level);

        /// <summary>
        /// abrirConexion passes null for all three callbacks and keeps only the returned handle,
        /// which every later call on that controller takes as h_link; error_code is written back by
        /// reference.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_open(ref uint error_code, UInt16 source_node, SByte packet_protocol, string conn_string, uint timeout, UIntPtr callback_args, [Out][MarshalAs(UnmanagedType.FunctionPtr)] user_callback callback_user, [Out][MarshalAs(UnmanagedType.FunctionPtr)]input_callback callback_aux_input, [Out][MarshalAs(UnmanagedType.FunctionPtr)] conn_callback callback_conn);
        /// <summary>
        /// Callback shapes for itk_open's last three parameters; the user and auxiliary input
        /// records are passed by reference.
        /// </summary>
        public delegate void user_callback(UIntPtr args, uint h_link, ushort src_node, ref EventoUsuario user_info);
        public delegate void input_callback(UIntPtr args, uint h_link, ushort src_node, ref EventoEntradaAuxiliar user_info);
        public delegate void conn_callback(UIntPtr args, uint h_link, uint cause);


        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_rcv_timeout(uint h_link, uint timeout);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_snd_timeout(uint h_link, uint timeout);

        /// <summary>
        /// cargarMensajeInicio passes a two-line array with count set to its length; the number of
        /// lines written comes back through shows.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_display_msg(uint h_link, ushort dest_node, ushort count, [In][MarshalAs(UnmanagedType.LPArray)] ITK_DSP_MSG_INFO[] dsp_msg, UInt32 timer, ref UInt16 shows);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_rele_control(uint h_link, UInt16 dest_node, byte rele_id, byte time_mode);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_time(uint h_link, UInt16 dest_node, ref CapaEntidades_PELLEREN.Estructuras.Fecha date_time);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_get_info(uint h_link, UInt16 dest_node, string request, [Out][MarshalAs(UnmanagedType.LPStr)]StringBuilder answer);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_close(uint h_link);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_uninit(); //Desinicializa la libreria itkcom.

        /// <summary>
        /// subirClientesLector always passes 0 as record_index and the batch size as
        /// records_to_add, with the count added returned through records_added.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_add_user(uint h_link, UInt16 dest_node, UInt16 record_index, UInt16 records_to_add, [In][MarshalAs(UnmanagedType.LPArray)] CapaEntidades_PELLEREN.Estructuras.Usuario[] user_info, ref uint records_added);

        /// <summary>
        /// borrarTodosUsuarios calls this with table 0 on each connected controller before the
        /// upload.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_table(uint h_link, UInt16 dest_node, byte table_id);

        /// <summary>
        /// borrarTodosTemplates calls this with sensor 0 on each connected controller before the
        /// upload.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_templates(uint h_link, ushort dest_node, ushort sensor_id);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_read_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id, [Out][MarshalAs(UnmanagedType.LPArray)]Byte[] template_data, uint template_size);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_write_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id, [In][MarshalAs(UnmanagedType.LPArray)]Byte[] template_data, uint template_size);

        /// <summary>
        /// bloquearMolinetes passes cause_id 2 and desbloquearMolinetes passes 0; both send it to
        /// every controller with an open handle.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_block_node(uint h_link, ushort dest_node, ushort cause_id);
        #endregion
        
        #region Variables
        /// <summary>
        /// Opens the executable's own config file once, when the form is built;
        /// cargarConfiguraciones reads every setting from this object.
        /// </summary>
        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        /// <summary>
        /// Holds every loaded setting and is passed to each data-layer and logging call.
        /// </summary>
        ConfiguracionesApp ObjEntidadConfigApp = new ConfiguracionesApp();
        /// <summary>
        /// Static, so the one timer is shared by every instance of this form; Load wires its Tick
        /// handler and only enables it in automatic mode.
        /// </summary>
        private static System.Windows.Forms.Timer TimerProcesoAuto = new System.Windows.Forms.Timer();
        /// <summary>
        /// Reused for every informational message, both for the server log and the message boxes.
        /// </summary>
        private string MensajeInfo = "";
        private CleverSCA ObjLogicaCleverSCA = new CleverSCA();
        /// <summary>
        /// Filled by cargarAccesos; autoInicializacion increments the connected counts on these
        /// objects and the upload thread walks it access by access.
        /// </summary>
        private List<CD_Accesos> Lista_Accesos = new List<CD_Accesos>();
        /// <summary>
        /// Filled by cargarControladores; abrirConexion writes each open handle back into it, and
        /// every node operation skips entries whose Handle is 0.
        /// </summary>
        private List<CD_Controladores> Lista_Controladores = new List<CD_Controladores>();
        private Internet ObjLogicaInternet = new Internet();
        /// <summary>
        /// Step for the automatic timer: 0 download, 1 pass-through, 2 wipe and upload, 3 idle, -1
        /// busy, -2 finish; it starts at 0 so the first tick downloads.
        /// </summary>
        private int NroPasoProcesoAutomatico = 0;
        private bool FlagProcesoAutomatico;
        /// <summary>
        /// When false, step -2 exits the application instead of showing a completion message.
        /// </summary>
        private bool FlagMostrarMensajesProceso = false;
        /// <summary>
        /// CantClientes (downloaded rows) and CantPlacas (all loaded controllers) feed the upload
        /// time estimate and the log text.
        /// </summary>
        private int CantClientes;
        private int CantHuellas;
        private int CantPlacas;
        private bool FlagDesinicializarAlSalir;
        /// <summary>
        /// Bound to dgvListaBlanca after the download and split per access by the upload thread.
        /// </summary>
        private List<ListasBlancas> ListaBlancaDescargada = new List<ListasBlancas>();

        /// <summary>
        /// MensajeError keeps the line breaks for the message box; MensajeErrorSinSaltoLinea is the
        /// same text without them, for the log file and the server.
        /// </summary>
        private string MensajeError="";
        private string MensajeErrorSinSaltoLinea="";
        private Log_Errores ObjLogicaLogErrores = new Log_Errores();
        #endregion

        #region Constructor
        /// <summary>
        /// Automatic mode turns off process messages and sets FlagDesinicializarAlSalir; manual
        /// mode leaves both at their field defaults.
        /// </summary>
        public frmImportarLB(bool pFlagProcesoAutomatico)
        {
            FlagProcesoAutomatico = pFlagProcesoAutomatico;

            if (FlagProcesoAutomatico)
            {
                FlagMostrarMensajesProceso = false;
                FlagDesinicializarAlSalir = true;
            }
            
            InitializeComponent();
        }
        #endregion

        #region Procedimientos y Funciones

        /// <summary>
        /// Order matters: settings first, then the internet and host checks, then accesses,
        /// controllers and connections, and only then the grids and the timer.
        /// </summary>
        private void frmImportarLB_Load(object sender, EventArgs e)
        {
            // In automatic mode every other process with this name is killed so the scheduled run
            // can go on; in manual mode the form closes and Load returns before any connection is
            // opened.
            if (aplicacionYaAbierta())
            {
                if (FlagProcesoAutomatico)
                {
                    cierraAplicacionesIguales();
                }
                else
                {
                    MessageBox.Show("ERROR: No se pueden abrir 2 instancias de ElviRio al mismo tiempo, cierre cualquier otra instancia abierta.", "ERROR");
                    this.Close();
                    return;
                }
            }

            // Must run before the checks below because ServidorPOST, the log names and the
            // controller timeouts all come from the settings.
            cargarConfiguraciones();

            CantClientes = 0;
            CantHuellas = 0;
            CantPlacas = 0;
            bool FlagCargaOk = false;

            // FlagCargaOk is set only when both checks pass; on either failure a message is shown,
            // the grids stay empty and the timer is never enabled.
            if (!ObjLogicaInternet.hayInternet())
            {
                MessageBox.Show("NO HAY CONEXIÓN A INTERNET.\nVerifiquelo con su proveedor de Internet.");
            }
            else
            {
                //Verifica si esta levantado el host.
                string url = ObjEntidadConfigApp.ServidorPOST;
                // Only the host part of ServidorPOST is passed to the host check, not its path or
                // port.
                Uri myUri = new Uri(url);
                if (!ObjLogicaInternet.hostPostActivo(myUri.Host))
                {
                    MessageBox.Show("EL SERVIDOR: " + url + " ESTÁ CAÍDO.\nSi el servidor es contratado a traves de Norvalia S.A. envie un ticket a http://norvalia.example/soporte  \n, en caso contrario comuniquese con su proveedor de Servidores Virtuales.");
                }
                else
                {
                    FlagCargaOk = true;
                }
            }

            // Accesses are loaded before the connections because autoInicializacion adds to each
            // access's connected count, and the grids are filled afterwards so they show the
            // handles and those counts.
            if (FlagCargaOk)
            {
                //CargaAccesos
                cargarAccesos();

                //CargaControladores
                cargarControladores();

                //Inicializa automaticamente la comunicación con todos los controladores configurados para el programa.
                autoInicializacion();

                cargarListaAccesos();
                cargarListaControladores();

                //CONFIGURACION DEL TIMER.
                TimerProcesoAuto.Tick += new EventHandler(DelegadoTimer_ProcesoAuto_Tick);
                TimerProcesoAuto.Interval = 1000; //FrTimer = 1000 --> Cada segundo hace un tick
                TimerProcesoAuto.Enabled = false; //Timer Deshabilitado en comienzo
                // With NroPasoProcesoAutomatico still at 0, the first tick about a second later
                // starts the download.
                if (FlagProcesoAutomatico)
                {
                    TimerProcesoAuto.Enabled = true; //Habilita el timer si esta en modo automatico.
                }
            }
        }

        /// <summary>
        /// GetProcessesByName also returns the current process, so a count above one means another
        /// instance with the same process name is running.
        /// </summary>
        private static bool aplicacionYaAbierta()
        {
            string ProcessName = Process.GetCurrentProcess().ProcessName;
            Process[] processes = Process.GetProcessesByName(ProcessName);
            if (processes.Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every process with this name except the current one, matched by Id, is killed.
        /// </summary>
        private void cierraAplicacionesIguales()
        {
            string strProcessName = Process.GetCurrentProcess().ProcessName;
            Process[] processes = Process.GetProcessesByName(strProcessName);

            foreach (Process process1 in processes)
            {
                if (process1.Id != Process.GetCurrentProcess().Id)
                {
                    process1.Kill();
                }
            }
        }

        /// <summary>
        /// METODO PARA CARGAR LAS CONFIGURACIONES DEL APP.CONFIG EN MEMORIA.
        /// </summary>
        private void cargarConfiguraciones()
        {
            // Settings are read in order; a missing key or a value that does not convert throws,
            // the catch shows the message, and every setting after that point keeps its default.
            try
            {
                //App.config
                ObjEntidadConfigApp.ServidorPOST = config.AppSettings.Settings["ServidorPOST"].Value;
                ObjEntidadConfigApp.MetodoComunicacion = Convert.ToInt16(config.AppSettings.Settings["MetodoComunicacion"].Value);
                ObjEntidadConfigApp.TokenAPI = config.AppSettings.Settings["TokenAPI"].Value;
                ObjEntidadConfigApp.BaseDatos = config.AppSettings.Settings["BaseDatos"].Value;
                ObjEntidadConfigApp.ServidorIP = config.AppSettings.Settings["ServidorIP"].Value;
                ObjEntidadConfigApp.LogNombreArch = config.AppSettings.Settings["LogNombreArch"].Value;
                ObjEntidadConfigApp.LogAppNombreArch = config.AppSettings.Settings["LogAppNombreArch"].Value;
                ObjEntidadConfigApp.LogNivel = Convert.ToUInt32(config.AppSettings.Settings["LogNivel"].Value);
                // The numeric flags read in this method are true only for 1; any other number
                // gives false.
                if (Convert.ToInt32(config.AppSettings.Settings["FlagMuestraMensajesDisplay"].Value) == 1)
                {
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = true;
                }
                else
                {
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = false;
                }
                ObjEntidadConfigApp.ModoOperacion = config.AppSettings.Settings["ModoOperacion"].Value;
                ObjEntidadConfigApp.MolineteRelayConfig = Convert.ToInt32(config.AppSettings.Settings["MolineteRelayConfig"].Value);

                // Only the exact value "S" turns on ModoEvento; the choice also picks which start
                // message is logged.
                if (config.AppSettings.Settings["ModoEvento"].Value == "S")
                {
                    ObjEntidadConfigApp.ModoEvento = true;
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + System.Environment.MachineName + " en Modo Evento.";
                }
                else
                {
                    ObjEntidadConfigApp.ModoEvento = false;
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + System.Environment.MachineName + " en Modo Sede.";
                }

                //Fecha de inicio del evento.
                ObjEntidadConfigApp.FechaEvento = Convert.ToDateTime(config.AppSettings.Settings["FechaEvento"].Value);

                ObjEntidadConfigApp.ServidorLB = config.AppSettings.Settings["ServidorLB"].Value;

                ObjEntidadConfigApp.RutaLocalListaBlanca = config.AppSettings.Settings["RutaLocalListaBlanca"].Value;
                ObjEntidadConfigApp.NroAccesoListaBlanca = Convert.ToInt32(config.AppSettings.Settings["NroAccesoListaBlanca"].Value);
                ObjEntidadConfigApp.FechaUltActualLocalLB = Convert.ToDateTime(config.AppSettings.Settings["FechaUltActualLocalLB"].Value);
                ObjEntidadConfigApp.TimerSincrNovedades = Convert.ToInt32(config.AppSettings.Settings["TimerSincrNovedades"].Value);

                if (Convert.ToInt32(config.AppSettings.Settings["CargaListaBlancaModoOnline"].Value) == 1)
                {
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = true;
                }
                else
                {
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = false;
                }

                if (Convert.ToInt32(config.AppSettings.Settings["UtilizaLectorHuella"].Value) == 1)
                {
                    ObjEntidadConfigApp.UtilizaLectorHuella = true;
                }
                else
                {
                    ObjEntidadConfigApp.UtilizaLectorHuella = false;
                }

                // The start message is posted to the server only when MetodoComunicacion is 1; it
                // is sent before the controller timeouts are read.
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    //Informa en modo evento
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", ObjEntidadConfigApp.NroAccesoListaBlanca, ObjEntidadConfigApp);
                }

                ObjEntidadConfigApp.PlacaIntelektronTimeOut = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOut"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOutKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronCantReintentosKA"].Value);


                //Parámetros a utilizar en la validacion del socio en API REST Externa.
                if (config.AppSettings.Settings["FlagValidacionAPIExternaValidacionSocio"].Value == "1")
                {
                    ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = true;
                    ObjEntidadConfigApp.TipoAPIExternaValidacionSocio = config.AppSettings.Settings["TipoAPIExternaValidacionSocio"].Value;
                }
                else
                {
                    ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarConfiguraciones(). Excepcion: " + e.Message);
            }
        }

        /// <summary>
        /// METODO DONDE SE DEFINEN LOS ACCESOS QUE SE UTILIZARAN EN LA APLICACION.
        /// </summary>
        private void cargarAccesos()
        {
            try
            {
                // The whole list is replaced by the data-layer result; if the call throws, the
                // message is shown and the list keeps its earlier contents, empty on first load.
                CapaLogica_PELLEREN.CD_Accesos ObjLogicaAccesos = new CapaLogica_PELLEREN.CD_Accesos();
                Lista_Accesos = ObjLogicaAccesos.TraerAccesosIntelektron(ObjEntidadConfigApp);
            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarAccesos(). Excepcion: " + e.Message);
            }
        }

        /// <summary>
        /// METODO PARA CARGAR LA RELACION ENTRE CONTROLADORES Y ACCESOS CONFIGURADOS EN EL SISTEMA.
        /// </summary>
        private void cargarControladores()
        {
            try
            {
                // Each controller's IP is pinged one after another and the result stored for the
                // grid colours.
                CapaLogica_PELLEREN.CD_Controladores ObjLogicaControladores = new CapaLogica_PELLEREN.CD_Controladores();
                LectorCredenciales ObjLogicaLectorCrediciales = new LectorCredenciales();
                Lista_Controladores = ObjLogicaControladores.TraerControladoresIntelektron(ObjEntidadConfigApp);
                for (int i = 0; i < Lista_Controladores.Count(); i++)
                {
                    Lista_Controladores[i].Flag_HayPing = ObjLogicaLectorCrediciales.PlacaIntelektronPingActivo(Lista_Controladores[i].Intelek_IP);
                }
                // Counts every loaded controller, reachable or not: four controllers with one
                // silent still give CantPlacas 4.
                CantPlacas = Lista_Controladores.Count();
            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarControladores(). Excepcion: " + e.Message);
            }
        }

        private void cargarListaAccesos()
        {
            // The data source is cleared first because rows cannot be added by hand while a grid
            // is bound.
            dgvAccesos.DataSource = null;
            //AGREGA LAS FILAS AL GRIDVIEW
            dgvAccesos.Rows.Clear();
            foreach (CD_Accesos objEntidadAcceso in Lista_Accesos)
            {
                DataGridViewRow filaGrilla = new DataGridViewRow();
                filaGrilla.CreateCells(dgvAccesos);
                // Cell indices 0 to 3 follow the order the designer adds the four access columns.
                filaGrilla.Cells[0].Value = objEntidadAcceso.Id_Acceso;
                filaGrilla.Cells[1].Value = objEntidadAcceso.Acceso;
                filaGrilla.Cells[2].Value = objEntidadAcceso.Cant_Controladores;
                filaGrilla.Cells[3].Value = objEntidadAcceso.Cant_Controladores_Conectados;
                dgvAccesos.Rows.Add(filaGrilla);
                filaGrilla.Dispose();
            }
            dgvAccesos.Refresh();
        }

        private void cargarListaControladores()
        {
            dgvControladores.DataSource = null;
            //AGREGA LAS FILAS AL GRIDVIEW
            dgvControladores.Rows.Clear();
            foreach (CD_Controladores objEntidadControlador in Lista_Controladores)
            {
                DataGridViewRow filaGrilla = new DataGridViewRow();
                filaGrilla.CreateCells(dgvControladores);
                // Indices 0 to 19 follow the designer's column order; moving a column there means
                // changing these indices too.
                filaGrilla.Cells[0].Value = objEntidadControlador.Id_Acceso;
                filaGrilla.Cells[1].Value = objEntidadControlador.Acceso;
                filaGrilla.Cells[2].Value = objEntidadControlador.Id_Controlador;
                filaGrilla.Cells[3].Value = objEntidadControlador.Controlador;
                filaGrilla.Cells[4].Value = objEntidadControlador.Intelek_IP;
                filaGrilla.Cells[5].Value = objEntidadControlador.Nro_Serie;
                filaGrilla.Cells[6].Value = objEntidadControlador.Intelek_NroNodo;
                filaGrilla.Cells[7].Value = objEntidadControlador.Handle;
                filaGrilla.Cells[8].Value = objEntidadControlador.Intelek_Puerto_Host;
                filaGrilla.Cells[9].Value = objEntidadControlador.Intelek_Timeout_Envio;
                filaGrilla.Cells[10].Value = objEntidadControlador.Intelek_Timeout_Recepcion;
                filaGrilla.Cells[11].Value = objEntidadControlador.Intelek_Timeout_EnvioKA;
                filaGrilla.Cells[12].Value = objEntidadControlador.Intelek_Cant_ReintKA;
                filaGrilla.Cells[13].Value = objEntidadControlador.Intelek_Cred_Tipo;
                filaGrilla.Cells[14].Value = objEntidadControlador.Intelek_Flag_Ent_Huella;
                filaGrilla.Cells[15].Value = objEntidadControlador.Intelek_Flag_Sal_Huella;
                filaGrilla.Cells[16].Value = objEntidadControlador.Flag_Valida_API_Externa;
                filaGrilla.Cells[17].Value = objEntidadControlador.API_Externa_Tipo;
                filaGrilla.Cells[18].Value = objEntidadControlador.Flag_HayPing;
                filaGrilla.Cells[19].Value = "";

                // The ping result colours the IP and ping cells; an unreachable controller also
                // gets the current time in the last column, which otherwise holds an empty string.
                if (objEntidadControlador.Flag_HayPing)
                {
                    filaGrilla.Cells[4].Style.SelectionBackColor = System.Drawing.Color.Green;
                    filaGrilla.Cells[4].Style.BackColor = System.Drawing.Color.Green;

                    filaGrilla.Cells[18].Style.SelectionBackColor = System.Drawing.Color.Green;
                    filaGrilla.Cells[18].Style.BackColor = System.Drawing.Color.Green;
                }
                else
                {
                    filaGrilla.Cells[19].Value = DateTime.Now;
                    filaGrilla.Cells[4].Style.SelectionBackColor = System.Drawing.Color.Red;
                    filaGrilla.Cells[4].Style.BackColor = System.Drawing.Color.Red;

                    filaGrilla.Cells[18].Style.SelectionBackColor = System.Drawing.Color.Red;
                    filaGrilla.Cells[18].Style.BackColor = System.Drawing.Color.Red;

                    filaGrilla.Cells[19].Style.SelectionBackColor = System.Drawing.Color.Red;
                    filaGrilla.Cells[19].Style.BackColor = System.Drawing.Color.Red;
                }
                // A non-zero Handle, set by abrirConexion, marks the handle cell green; 0 marks it
                // red.
                if (objEntidadControlador.Handle != 0)
                {
                    filaGrilla.Cells[7].Style.SelectionBackColor = System.Drawing.Color.Green;
                    filaGrilla.Cells[7].Style.BackColor = System.Drawing.Color.Green;
                }
                else
                {
                    filaGrilla.Cells[7].Style.SelectionBackColor = System.Drawing.Color.Red;
                    filaGrilla.Cells[7].Style.BackColor = System.Drawing.Color.Red;
                }
                dgvControladores.Rows.Add(filaGrilla);
                filaGrilla.Dispose();
            }
            dgvControladores.Refresh();
        }

        /// <summary>
        /// Step -1 keeps the timer idle while the download runs; it moves to 1 only after the grid
        /// is bound and the log is sent.
        /// </summary>
        private void procesoDescargarListaBlanca()
        {
            if (FlagProcesoAutomatico)
            {
                NroPasoProcesoAutomatico = -1;
            }

            //Me obtiene de la base de datos los registros de Lista Blanca para todos los accesos configurados en la APP.
            CapaLogica_PELLEREN.ListasBlancas ObjLogicaListasBlancas = new CapaLogica_PELLEREN.ListasBlancas();

            string listaAccesos = "";
            foreach (CD_Accesos AuxObjEntidadAcceso in Lista_Accesos)
            {
                listaAccesos += AuxObjEntidadAcceso.Id_Acceso + ",";
            }
            // Drops the trailing comma: accesses 3 and 7 build "3,7," and send "3,7".
            listaAccesos = listaAccesos.Substring(0, listaAccesos.Length - 1);

            // The grid is bound straight to the downloaded list, and since users cannot add rows,
            // RowCount equals the list length.
            ListaBlancaDescargada = ObjLogicaListasBlancas.TraerListasBlancasPOST(ObjEntidadConfigApp, listaAccesos);
            dgvListaBlanca.DataSource = ListaBlancaDescargada;
            CantClientes = dgvListaBlanca.RowCount;
            // The count is appended to the label's current text.
            lblListaBlanca.Text = lblListaBlanca.Text + " (Cantidad: " + CantClientes + "):";

            MensajeInfo = "ZalroTro desde PC Host: " + System.Environment.MachineName + " descargó la Lista Blanca con: " + CantClientes + " registros para cargar en: " + CantPlacas + " placas.";
            if (ObjEntidadConfigApp.MetodoComunicacion == 1)
            {
                //Informa en modo evento
                ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", 0, ObjEntidadConfigApp);
            }

            //Pasa a la siguiente acción si esta todo el proceso automatico.
            if (FlagProcesoAutomatico)
            {
                NroPasoProcesoAutomatico = 1;
            }
        }

        /// <summary>
        /// Only moves the automatic sequence from -1 to step 2; no data is fetched here.
        /// </summary>
        private void procesoDescargarHuellas()
        {
            if (FlagProcesoAutomatico)
            {
                NroPasoProcesoAutomatico = -1;
            }

            //Pasa a la siguiente acción si esta todo el proceso automatico.
            if (FlagProcesoAutomatico)
            {
                NroPasoProcesoAutomatico = 2;
            }
        }

        /// <summary>
        /// The step stays at -1 after this returns; the upload thread later sets 3 or -2, so ticks
        /// in between do nothing instead of starting a second upload.
        /// </summary>
        private void procesoBorrarDatosAnterioresYSubirClientes()
        {
            if (FlagProcesoAutomatico)
            {
                NroPasoProcesoAutomatico = -1; //Lo pongo en -1 para detener el problema
            }

            //Borrar todos los datos en las placas, en los distintos accesos, e insertar los datos descargados en la lista blanca en las placas.
            borrarDatosAnterioresYSubir();

        }

        /// <summary>
        /// METODO PARA BORRAR USUARIOS Y TEMPLATES ANTERIORES Y SUBIR LO NUEVO
        /// </summary>
        private void borrarDatosAnterioresYSubir()
        {
            // An empty grid means the download has not run, so nothing is blocked or flushed.
            if (dgvListaBlanca.Rows.Count == 0)
            {
                MessageBox.Show("Primero debe descargar la Lista Blanca");
            }
            else
            {
                int CantRegistros;

                // Estimated seconds are CantClientes * 0.014 * CantPlacas, rounded to an int: 1000
                // members on 3 controllers gives 42 seconds.
                TimeSpan timeSpan = new TimeSpan(0, 0, Convert.ToInt32((CantClientes * 0.014 * CantPlacas)));

                // Whole minutes and zero-padded seconds: 150 seconds prints "2:30", 42 prints
                // "0:42".
                string tiempoEstimado = string.Format("{0}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
                if (!FlagProcesoAutomatico)
                {
                    MessageBox.Show("NO CIERRE EL PROGRAMA HASTA QUE SE INDIQUE QUE FINALIZÓ EL PROCESO.\n Tiempo estimado: " + tiempoEstimado);
                }

                // The 42-second example gives 37 bar steps; any estimate under five seconds is
                // clamped to 0, so the bar timer stops on its first tick.
                int aux = (Convert.ToInt32(timeSpan.TotalMilliseconds / 1000)) - 5;//Para que el mje de progreso de tiempo finalice 5 segundos antes, si no el lector se queda un poco trabado.
                if (aux < 0)
                {
                    pbCargaLB.Maximum = 0;
                }
                else
                {
                    pbCargaLB.Maximum = aux;
                }
                

                // The bar timer ticks once a second on the UI thread and advances on the estimate
                // alone, not on the upload's real progress.
                timerBarraProgreso.Enabled = true;

                //Bloquea los nodos para poder actualizar las tablas de templates y usuarios.
                bloquearMolinetes();

                //Borra todos los templates
                borrarTodosTemplates();

                //Borra todos los usuarios
                borrarTodosUsuarios();

                // Blocking and both flushes run on the UI thread and finish before the worker
                // starts, so the upload writes into emptied tables on blocked nodes.
                CantRegistros = ListaBlancaDescargada.Count;

                if (CantRegistros > 0)
                {
                    // The upload runs on its own thread so the window and the bar timer keep
                    // working; nothing waits for it to end.
                    ThreadStart job = new ThreadStart(() => subirClientesLector());
                    Thread thread = new Thread(job);
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// METODO PARA MANDAR LOS CLIENTES A LA PLACA Y A LAS LECTORAS
        /// </summary>
        private void subirClientesLector()
        {
            // A ten-slot buffer reused for every batch; each batch fills slots 0 to contador-1.
            CapaEntidades_PELLEREN.Estructuras.Usuario[] user_info = new CapaEntidades_PELLEREN.Estructuras.Usuario[10];
            CapaEntidades_PELLEREN.Estructuras.Usuario user_data = new CapaEntidades_PELLEREN.Estructuras.Usuario();
            ushort contador = 0;
            // This is a 1-based position into the current access's rows, so each member is read with i - 1.
            int i = 1;// fila Inicial de lo que quedó de Lista Blanca que no se agregó por pocos clientes.
            // Passed by reference to every itk_add_user call.
            uint cantAgregadas = 0;
            uint cantAgregadasControlador; //Valor de retorno de cada controlador.
            int cantRegistrosAcceso; //Cantidad de registros que corresponde al acceso cadaAcceso

            // Members go only to controllers of their own access, one access at a time in list
            // order.
            foreach (CD_Accesos cadaAcceso in Lista_Accesos)
            {
                //Me obtiene los registros del acceso cadaAcceso.
                List<ListasBlancas> ListaBlancaCargar1Acceso = ListaBlancaDescargada.Where(x => x.Id_Acceso == cadaAcceso.Id_Acceso).ToList();
                cantRegistrosAcceso = ListaBlancaCargar1Acceso.Count();
                // The members are read from this access's own rows, whatever order the grid
                // holds them in, from the first one.
                i = 1;

                while (i <= cantRegistrosAcceso)
                {
                    //Va a enviar por grupos de clientes.
                    contador = 0;
                    // Batches of up to five: 12 rows give batches of 5, 5 and 2, contador takes
                    // those values, and i ends at 13.
                    for (int j = 0; j < 5; j++)
                    {
                        if (i > cantRegistrosAcceso)
                        {
                            break;
                        }

                        contador++;

                        // user_id is the member's position in this access's rows, from "1", as
                        // text.
                        user_data.user_id = i.ToString();
                        // Name and message come from row i - 1 of this access's rows.
                        user_data.user_name = ListaBlancaCargar1Acceso[i - 1].Razon_Social;

                        user_data.user_msg = ListaBlancaCargar1Acceso[i - 1].Mensaje;
                        // Pads and cuts the message to exactly 16 characters: "Hola" becomes
                        // "Hola" plus 12 underscores, and longer text keeps its first 16.
                        user_data.user_msg = user_data.user_msg.PadRight(16, '_');
                        user_data.user_msg = user_data.user_msg.Substring(0, 16);

                        // Status and security level are 1 for every member.
                        user_data.status = 1;
                        user_data.sec_level = 1;
                        // The access id sent to the controller is the row's credential number.
                        user_data.access_id = ListaBlancaCargar1Acceso[i - 1].Credencial_Nro;//Es el NroAcceso

                        // Access control and field mask take the same enum values for every
                        // member.
                        user_data.access_ctl = Convert.ToUInt16(ControlAccesoEnum.ITK_CTL_USER_REMOVE);
                        user_data.mask_fields = Convert.ToUInt32(MaskFieldEnum.ITK_UDATA_MASK);

                        user_info[j] = user_data;

                        i++;
                    }

                    // Each batch goes to every controller of this access with a non-zero Handle,
                    // always at record index 0 with contador records.
                    foreach (CD_Controladores AuxObjEntidadControler in Lista_Controladores)
                    {
                        if (AuxObjEntidadControler.Handle != 0)
                        {
                            if (AuxObjEntidadControler.Id_Acceso == cadaAcceso.Id_Acceso)
                            {
                                cantAgregadasControlador = itk_add_user(AuxObjEntidadControler.Handle, AuxObjEntidadControler.Intelek_NroNodo, 0, contador, user_info, ref cantAgregadas);
                            }
                        }
                    
                    }
                }

                // The count reported is this access's row count, not the number the controllers
                // returned.
                MensajeInfo = "Importación de Lista Blanca del Acceso " + cadaAcceso.Id_Acceso + " finalizada. Se importaron: " + cantRegistrosAcceso;
                ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", cadaAcceso.Id_Acceso, ObjEntidadConfigApp);

                // Runs once, after the last access's batches, and sends the unblock to every
                // controller that has an open handle.
                bool ultimoAcceso = cadaAcceso == Lista_Accesos.Last();
                if (ultimoAcceso)
                {
                    desbloquearMolinetes();
                }

                // "Ready to close" text is added only after the last access and only when no
                // fingerprint reader is used.
                if (!ObjEntidadConfigApp.UtilizaLectorHuella && ultimoAcceso)
                {
                    MensajeInfo += " Ya puede cerrar el programa.";
                }
                
                // Manual mode shows one message box per access.
                if (! FlagProcesoAutomatico)
                {
                    MessageBox.Show(MensajeInfo, "Importación de Lista Blanca");
                }
                else
                {
                    if (ObjEntidadConfigApp.UtilizaLectorHuella)
                    {
                        // With a fingerprint reader the sequence parks at step 3, which does
                        // nothing on each tick. Without one it goes to -2 after the last
                        // access, which ends the run.
                        NroPasoProcesoAutomatico = 3;
                    }
                    else if (ultimoAcceso)
                    {
                        NroPasoProcesoAutomatico = -2;
                    }
                }
            }
        }

        /// <summary>
        /// METODO PARA INICIALIZAR EL DLL ITKCOM EN MODO SEDE.
        /// </summary>
        private void autoInicializacion()
        {
            // Runs during Load, before the grids are filled, and needs both lists already loaded.
            int ContControladoresConectados = 0;

            //Inicializa la libreria itkcom.
            inicializarLibreria();

            //Abre la conexión con los controladores.
            abrirConexion();

            foreach (CD_Controladores objEntidadPlacaIntelektron in Lista_Controladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    ContControladoresConectados++;
                    // Each connected controller adds one to its access's connected count, matched
                    // by Id_Acceso; the count is not reset first.
                    Lista_Accesos.Find(x => x.Id_Acceso == objEntidadPlacaIntelektron.Id_Acceso).Cant_Controladores_Conectados++;
                }   
            }

            //Muestra mensaje en las lectoras en modo sede.
            if (ContControladoresConectados > 0)
            {
                // The start message goes to the displays only when at least one controller is
                // connected and the display setting is on.
                if (ObjEntidadConfigApp.FlagMuestraMsjDisplay)
                {
                    cargarMensajeInicio();
                }
            }
            else
            {
                
                // With no controller opened the error is written to the app log without line
                // breaks, posted when MetodoComunicacion is 1, shown, and the application exits.
                MensajeError = "Procedimiento: autoInicializacion(LB). \nPC Host: " + Environment.MachineName + ". " +
                                " \nDetalle: No se pudo abrir la conexión con ningún Nodo. \n" +
                                "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". \n";

                MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");
                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);
                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    //Informa en modo evento
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", 0, ObjEntidadConfigApp);
                }
                
                MessageBox.Show(MensajeError);
                Application.Exit();
            }
            
        }

        /// <summary>
        /// METODO PARA INICIALIZAR LA LIBRERIA ITKCOM
        /// </summary>
        private void inicializarLibreria()
        {
            uint ValRet = 0;
            // Keep-alive timeout in milliseconds and retry count, both from the settings.
            UInt32 tmo_ka = ObjEntidadConfigApp.PlacaIntelektronTimeOutKA; // en mSeg
            UInt32 cnt_ka = ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA; // Cantidad de reintentos del keep alive.
            UInt32 dest_node_64k = 0XFFFF;

            // Keep-alive is set before itk_init, with 0xFFFF passed as the destination node.
            ValRet = itk_set_keepalive(tmo_ka, cnt_ka, dest_node_64k);
            //Inicializa la aplicacion en base al log_fname y el log_level
            uint Retorno = itk_init(ObjEntidadConfigApp.LogNombreArch, ObjEntidadConfigApp.LogNivel);
        }

        /// <summary>
        /// METODO PARA ABRIR LA CONEXIÓN POR TCP/IP CON LOS CONTROLADORES Y ALMACENA EL CONTROLADOR
        /// </summary>
        private void abrirConexion()
        {
            uint Handle;
            uint errorCode = 0;
            UInt16 source_node;
            String conn_string;
            uint timeOutConexion;
            UIntPtr callbk_args;

            int i;
            source_node = 0;
            callbk_args = UIntPtr.Zero;
            //HAGO UN CICLO PARA CONECTARME A LOS CONTROLADORES.
            i = 0;

            foreach (CD_Controladores ObjEntiPlacInt in Lista_Controladores)
            {
                LectorCredenciales ObjLogicaLectorCrediciales = new LectorCredenciales();

                // Pings again here, separately from Flag_HayPing; a controller that does not
                // answer keeps its existing Handle.
                if (ObjLogicaLectorCrediciales.PlacaIntelektronPingActivo(ObjEntiPlacInt.Intelek_IP))
                {
                    //ME CONECTO CON EL CONTROLADOR
                    conn_string = ObjEntiPlacInt.Intelek_IP + ":" + ObjEntiPlacInt.Intelek_Puerto_Host.ToString();
                    // Every connection attempt uses a timeout of 100.
                    timeOutConexion = 100;
                    Handle = itk_open(ref errorCode, source_node, (sbyte)ITK_LINK_TYPE_EN.ITK_LINK_TYPE_TCPIP, conn_string, timeOutConexion, callbk_args, null, null, null);

                    //ALMACENO EL HANDLE PARA LUEGO INTERACTUAR CON EL CONTROLADOR.
                    Lista_Controladores[i].Handle = Handle;
                }

                i = i + 1;
            }
        }

        /// <summary>  
        /// PROCEDIMIENTO PARA CARGAR EL MENSAJE DE INICIO EN LA PLACA.  
        /// </summary> 
        private void cargarMensajeInicio()
        {
            uint ValRet;
            UInt16 Escritas = 0;
            uint timer;
            ITK_DSP_MSG_INFO Linea1 = new ITK_DSP_MSG_INFO();
            ITK_DSP_MSG_INFO Linea2 = new ITK_DSP_MSG_INFO();
            // Display time in milliseconds sent with the message.
            timer = 2000; // en mSeg
            UInt16 TamLista = 0;

            //CONFIGURO LA LINEA UNA DEL DISPLAY.
            Linea1.line = LineaMensajeEnum.MENSAJE_EN_LINEA_1;  //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea1.pos = 1;  //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea1.cmd_line = BorrarLineaEnum.BORRAR_LINEA_COMPLETA; //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea1.cmd_pos = PosicionMensajeEnum.ESCRITURA_OPTIMIZADA; //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea1.font = 0; //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea1.data = "Norvalia S.A."; //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.

            //CONFIGURO LA LINEA 2 DEL DISPLAY.
            Linea2.line = LineaMensajeEnum.MENSAJE_EN_LINEA_2;
            Linea2.pos = 2;
            Linea2.cmd_line = BorrarLineaEnum.BORRAR_LINEA_COMPLETA; //Estructura: Define la informacion de un mensaje de salida al dispositivo externo.
            Linea2.cmd_pos = PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            Linea2.font = 0;
            Linea2.data = "IMPORTANDO SOCIOS 2.0";

            //CONFIGURO EL MENSAJE A SACAR SOBRE DISPLAY.
            ITK_DSP_MSG_INFO[] msg = new ITK_DSP_MSG_INFO[] { Linea1, Linea2 };  //Estructura: Contiene la informacion de un mensaje para mostrar sobre un display externo.

            //LA CANTIDAD DE MENSAJES QUE SE UTILIZARAN.
            TamLista = (UInt16)msg.Length;

            //HAGO UN CICLO PARA MANDAR LOS MENSAJES A LOS CONTROLADORES.
            foreach (CD_Controladores AuxObjEntiPlacInt in Lista_Controladores)
            {
                // Only controllers with an open handle get the message; Escritas is reused for
                // each call.
                if (AuxObjEntiPlacInt.Handle != 0)
                {
                    //ENVIA A LOS NODOS EL MENSAJE.
                    ValRet = itk_display_msg(AuxObjEntiPlacInt.Handle, AuxObjEntiPlacInt.Intelek_NroNodo, TamLista, msg, timer, ref Escritas);
                }

            }

        }

        /// <summary>
        /// METODO PARA BLOQUEAR LOS MOLINETES
        /// </summary>
        private void bloquearMolinetes()
        {
            uint ValRet;
            // Cause 2 is sent here; desbloquearMolinetes sends 0 through the same call.
            UInt16 Node = 2;

            foreach (CD_Controladores ObjEntiPlacInt in Lista_Controladores)
            {
                if (ObjEntiPlacInt.Handle != 0)
                {
                    ValRet = itk_block_node(ObjEntiPlacInt.Handle, ObjEntiPlacInt.Intelek_NroNodo, Node);
                }
            }
        }

        /// <summary>
        /// METODO PARA BORRAR TODOS LOS TEMPLATES
        /// </summary>
        private void borrarTodosTemplates()
        {
            // Sensor 0 is passed for every controller.
            ushort sensorId = 0;
            uint ValRet = 0;
            //BORRA TODOS LOS TEMPLATES
            foreach (CD_Controladores objEntiPlacInt in Lista_Controladores)
            {
                if (objEntiPlacInt.Handle != 0)
                {
                    ValRet = itk_flush_templates(objEntiPlacInt.Handle, objEntiPlacInt.Intelek_NroNodo, sensorId);
                }

            }
        }

        private void borrarTodosUsuarios()
        {
            // Table 0 is flushed on every connected controller.
            byte TableId = 0;
            uint ValRet = 0;

            foreach (CD_Controladores objEntiPlacInt in Lista_Controladores)
            {
                if (objEntiPlacInt.Handle != 0)
                {
                    ValRet = itk_flush_table(objEntiPlacInt.Handle, objEntiPlacInt.Intelek_NroNodo, TableId);
                }

            }
        }

        private void desbloquearMolinetes()
        {
            uint ValRet = 0;
            // Called by the upload thread after the last access, with cause 0 on every controller
            // with an open handle.
            UInt16 Node = 0;

            foreach (CD_Controladores objEntiPlacInt in Lista_Controladores)
            {
                if (objEntiPlacInt.Handle != 0)
                {
                    ValRet = itk_block_node(objEntiPlacInt.Handle, objEntiPlacInt.Intelek_NroNodo, Node);
                }
            }
        }

        #endregion

        #region Delegados
      
        /// <summary>
        /// Adds one step per second until Maximum, then stops itself; with Maximum 0 it stops on
        /// the first tick.
        /// </summary>
        private void timerBarraProgreso_Tick(object sender, EventArgs e)
        {
            if (pbCargaLB.Value < pbCargaLB.Maximum)
            {
                pbCargaLB.PerformStep();
            }
            else
            {
                timerBarraProgreso.Enabled = false;
            }

        }

        /// <summary>
        /// Drives the automatic run; each step sets the next step number when it finishes.
        /// </summary>
        private void DelegadoTimer_ProcesoAuto_Tick(object sender, EventArgs e)
        {
            // Steps -1 and 3 do nothing, so the timer idles while work is running or waiting; any
            // value not listed stops the timer.
            switch (NroPasoProcesoAutomatico)
            {
                case -2: //Finaliza el proceso.
                    // Ends the sequence and stops the timer; in automatic mode messages are off,
                    // so the application exits.
                    FlagProcesoAutomatico = false;
                    TimerProcesoAuto.Enabled = false; // es el programador de tareas.
                    if (FlagMostrarMensajesProceso)
                    {
                        MessageBox.Show("Completo todo el proceso");
                    }
                    else
                    {
                        Application.Exit();
                    }
                    break;
                case -1: //MODO AUTOMATICO= No pasa a cualquier otra función
                    break;
                case 0: //Descarga lista blanca.
                    procesoDescargarListaBlanca();
                    break;
                case 1: //Descarga de huellas.
                    procesoDescargarHuellas();
                    break;
                case 2: //Borrar datos anteriores y subir clientes.
                    procesoBorrarDatosAnterioresYSubirClientes();
                    break;
                case 3: //Espera a que finalice la carga de la descarga de huellas de sockios.
                    break;
                default:
                    FlagProcesoAutomatico = false;
                    TimerProcesoAuto.Enabled = false; // es el programador de tareas.
                    break;
            }
        }
        #endregion
    }
}
