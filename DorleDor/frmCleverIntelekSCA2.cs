/*
 * Runs a Windows Forms console that opens TCP links to a list of Intelektron controller boards
 * through the native libitkcom library, configures them, and answers each credential read with a
 * verdict from the CleverSCA logic layer. Load reads the app settings, fills the controllers grid,
 * opens one link per board that answers a ping, and then sets timeouts, display text, relays and
 * clock only on boards whose Handle is nonzero. Native callbacks report reads, auxiliary inputs
 * and link changes; the read callback finds the controller by handle, converts the credential,
 * gets or forces a verdict and sends it back with itk_answer_user_event. A timer or a button
 * downloads whitelist changes and rewrites users and fingerprints on the boards, sharing
 * Flag_En_Proceso_Sincronizacion so that reads are dropped meanwhile. Closing turns relays off,
 * closes every link and uninitializes the library, in that order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CapaEntidades_PELLEREN;
using CapaLogica_PELLEREN;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Runtime.Remoting.Messaging;
using System.Drawing.Drawing2D;
using System.Runtime.ConstrainedExecution;
using CD_Accesos = CapaEntidades_PELLEREN.CD_Accesos;
using CD_Controladores = CapaEntidades_PELLEREN.CD_Controladores;

namespace DorleDor
{        
    public partial class frmCleverIntelekSCA2 : Form
    {
        #region "Variables Globales"
        /// <summary>
        /// Static, so every instance of the form shares it. Its conversion methods turn the raw
        /// access_id of a read into the credential text stored as Ult_Credencial_Leida, and
        /// FechaToDateTime turns the board's event time into the Fecha of the access record.
        /// </summary>
        private static LectorCredenciales ObjLogicaLectCred = new LectorCredenciales();
        /// <summary>
        /// Logic object behind every access registration, client name lookup, error POST and
        /// whitelist download in this form. Every POST call also receives ObjEntidadConfigApp, so
        /// cargarConfiguraciones must have filled that object before any of these calls runs.
        /// </summary>
        private static CleverSCA ObjLogicaCleverSCA = new CleverSCA();
        /// <summary>
        /// Compared against "N", "L" and "P" across the form. "P" makes abrirConexion open links
        /// with null callbacks and makes the read callback skip all processing; "L" forces an
        /// enabled verdict; "N" is the only mode that calls the server, loads the whitelist online
        /// and uses the external API check.
        /// </summary>
        private string ModoOperacion;
        /// <summary>
        /// When true, the event labels show FechaEvento, each access record carries FechaEvento,
        /// and online whitelist loading is skipped in the read callback.
        /// </summary>
        private Boolean ModoEvento;
        private DateTime FechaEvento;

        /// <summary>
        /// Opened from the executable's own configuration file; cargarConfiguraciones reads every
        /// AppSettings key through this object rather than through
        /// ConfigurationManager.AppSettings.
        /// </summary>
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        /// <summary>
        /// Filled by cargarConfiguraciones and then read by library init, keepalive, connection
        /// setup, logging, the read callback and every POST call. Until that method has run, its
        /// properties hold only the values the type gives them on construction.
        /// </summary>
        private ConfiguracionesApp ObjEntidadConfigApp = new ConfiguracionesApp();
        private Controlador ObjEntidadControlador  = new Controlador() ;
        /// <summary>
        /// The same list object the caller passed to the constructor. autoInicializacion increments
        /// Cant_Controladores_Conectados on its items before cargarListaAccesos shows them, so the
        /// caller sees those counts too.
        /// </summary>
        private List<CD_Accesos> Lista_Accesos = new List<CD_Accesos>();
        /// <summary>
        /// The same list the caller passed; its order defines the row order of dgvControladores,
        /// and abrirConexion writes each board's Handle back into its items. Every loop that talks
        /// to the hardware skips items whose Handle is 0, so a board that never opened is left
        /// alone everywhere.
        /// </summary>
        private List<CD_Controladores> ListaControladores = new List<CD_Controladores>();
        /// <summary>
        /// Shared text buffers rebuilt before each error report. The multi-line version goes to
        /// message boxes; the copy in MensajeErrorSinSaltoLinea drops the "\n" separators so the
        /// log file and the error POST get one line per message.
        /// </summary>
        private string MensajeError = "";
        private string MensajeErrorSinSaltoLinea = "";
        private Log_Errores ObjLogicaLogErrores = new Log_Errores();
        /// <summary>
        /// Set by EventoConexion to the controller whose link raised the event, so that its node,
        /// id, IP and serial number can be put into the log message.
        /// </summary>
        private CD_Controladores ObjPlacaIntelektron = new CD_Controladores();
        /// <summary>
        /// Reused for every answer sent with itk_answer_user_event. The read callback resets
        /// access_id and mask_fields to USER_ID_MASK at the start of each event and then adds the
        /// name, message and status bits, so each bit is added once per event.
        /// </summary>
        private Estructuras.RespuestaEventoUsuario RespEventUsuario;
        /// <summary>
        /// Built in the read callback for online whitelist loading and read by the threads that add
        /// or delete that user on the board after the answer has been sent.
        /// </summary>
        private Estructuras.Usuario Usuario;
        /// <summary>
        /// True while a whitelist sync runs. Both sync paths test it before starting and set it
        /// back to false at the end or in their catch; the read callback ignores every read while
        /// it is set, so reads during a sync get no answer from this form.
        /// </summary>
        private Boolean Flag_En_Proceso_Sincronizacion = false;

        /// <summary>
        /// Used only when TipoAPIExternaValidacionSocio is "M", to confirm with the external API a
        /// person the access check has already enabled.
        /// </summary>
        CleverSCA_API_Welvilor ObjLogicaCleverSCA_API_Welvilor = new CleverSCA_API_Welvilor();

        // --- Variables para la configuracion de la Validacion por API Externa ---
        private string UrlServidor = "";
        private string BaseDatos = "";
        private string Token_API = "";
        #endregion
       
        /// <summary>
        /// Created in Load only when TimerSincrNovedades is positive. As a Windows Forms timer its
        /// Tick runs on the UI thread, the same thread as the sync button, so the two syncs never
        /// run at the same moment but can interleave while a message box is open.
        /// </summary>
        private System.Windows.Forms.Timer timerNovedades;

        private ConfiguracionesApp ObjConfigApp = new ConfiguracionesApp();

        /// <summary>
        /// Stores the lists by reference, not as copies, so handles, ping flags and connected
        /// counts written later by this form are visible in the caller's lists. The fields are set
        /// before InitializeComponent and are first used in Load, when the form is shown.
        /// </summary>
        public frmCleverIntelekSCA2(List<CD_Accesos> pListaAccesos, List<CD_Controladores> pListaControladores, string pModoOperacion, Boolean pModoEvento, DateTime pFechaEvento)
        {
            Lista_Accesos = pListaAccesos;
            ListaControladores = pListaControladores;
            ModoOperacion = pModoOperacion;
            ModoEvento = pModoEvento;
            FechaEvento = pFechaEvento;
            InitializeComponent();
        }

        #region "Eventos de Windows y los Invocados"
        /// <summary>
        /// The order of steps matters. The callback delegates are created first because
        /// abrirConexion hands them to itk_open; the settings are read before autoInicializacion
        /// because library init and keepalive use them; and the controllers grid is filled before
        /// the links open because abrirConexion writes each handle into the grid row at the
        /// controller's list index.
        /// </summary>
        private void frmCleverIntelekSCA_Load(object sender, EventArgs e)
        {
            // Carga de Nombre de Los Metodos CallBack
            DelegadoEventoControlador = new Callback_EventoControlador(EventoControladorEntradaSalida);
            // The connection and auxiliary input callbacks are created here too; all three stay
            // referenced by the form's fields for as long as the links are open.
            DelegadoConexion = new Callback_Conexion(EventoConexion);
            DelegadoEntradasAux = new Callback_Input(EventoEntradaAuxiliar);

            
            // ---------------------------------------
            cargarConfiguraciones();
            // Rows must exist before autoInicializacion, which indexes dgvControladores by list
            // position when it stores each handle.
            cargarListaControladores();
            // ---------------------------------------
            autoInicializacion();
            // Si el programa se esta ejecutando esta en Modo Panico
            if (ModoOperacion == "P")
            {
                // In panic mode the links were opened without callbacks, so reads are not
                // answered; instead relay 1 is held on and the panic text is shown on every
                // connected board.
                habilitaModoPanico();
            }

            // Arma el procedimiento que va a actualizar las novedades de la lista blanca o el modo Online
            if (ObjEntidadConfigApp.TimerSincrNovedades > 0)
            {
                // The interval is the setting in minutes times 60000 ms, e.g. TimerSincrNovedades
                // = 5 gives 300000 ms. A zero or negative setting leaves timerNovedades null and
                // sync then runs only from the button.
                timerNovedades = new System.Windows.Forms.Timer();
                timerNovedades.Interval = ObjEntidadConfigApp.TimerSincrNovedades * 60000;
                timerNovedades.Tick += new EventHandler(Delegado_timerNovedades);
                timerNovedades.Enabled = true;
            }
        }
        #region "Funciones Generales"
        /// <summary>
        /// Rebuilds the access grid from Lista_Accesos in list order, with cells in the designer's
        /// column order: id, name, controller count and connected count. It is called after
        /// autoInicializacion has counted open links, so the last column shows those counts.
        /// </summary>
        private void cargarListaAccesos()
        {
            // The DataSource is cleared first because Rows.Clear is not allowed on a grid that is
            // bound to a data source; rows are then added by hand.
            dgvAccesos.DataSource = null;
            dgvAccesos.Rows.Clear();

            foreach (var objEntidadAccesos in Lista_Accesos)
            {
                DataGridViewRow row = new DataGridViewRow();

                // CreateCells builds one cell per grid column, so Cells[i] follows the order in
                // which the designer added the columns.
                row.CreateCells(dgvAccesos);
                row.Cells[0].Value = objEntidadAccesos.Id_Acceso;
                row.Cells[1].Value = objEntidadAccesos.Acceso;
                row.Cells[2].Value = objEntidadAccesos.Cant_Controladores;
                row.Cells[3].Value = objEntidadAccesos.Cant_Controladores_Conectados;
                                
                dgvAccesos.Rows.Add(row);
                row.Dispose();
            }

            dgvAccesos.Refresh();
        }

        /// <summary>
        /// Rebuilds the controllers grid row by row in ListaControladores order, so each row index
        /// equals the controller's list index, which abrirConexion and the relay buttons rely on.
        /// Cell positions follow the twenty designer columns, from Id_Acceso at 0 to
        /// Fecha_Conexion_Perdida at 19, and colors mark ping and handle state.
        /// </summary>
        private void cargarListaControladores()
        {
            dgvControladores.DataSource = null;
            dgvControladores.Rows.Clear();

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                DataGridViewRow row = new DataGridViewRow();

                row.CreateCells(dgvControladores);
                row.Cells[0].Value = objEntidadPlacaIntelektron.Id_Acceso;
                row.Cells[1].Value = objEntidadPlacaIntelektron.Acceso;
                row.Cells[2].Value = objEntidadPlacaIntelektron.Id_Controlador;
                row.Cells[3].Value = objEntidadPlacaIntelektron.Controlador;
                row.Cells[4].Value = objEntidadPlacaIntelektron.Intelek_IP;
                row.Cells[5].Value = objEntidadPlacaIntelektron.Nro_Serie;
                row.Cells[6].Value = objEntidadPlacaIntelektron.Intelek_NroNodo;
                // The Handle cell always starts at 0. abrirConexion writes the real handle only
                // for boards that answer the ping, so an unreachable board keeps 0 here and the
                // controller relay buttons refuse it with a message.
                row.Cells[7].Value = 0;
                row.Cells[8].Value = objEntidadPlacaIntelektron.Intelek_Puerto_Host;
                row.Cells[9].Value = objEntidadPlacaIntelektron.Intelek_Timeout_Envio;
                row.Cells[10].Value = objEntidadPlacaIntelektron.Intelek_Timeout_Recepcion;
                row.Cells[11].Value = objEntidadPlacaIntelektron.Intelek_Timeout_EnvioKA;
                row.Cells[12].Value = objEntidadPlacaIntelektron.Intelek_Cant_ReintKA;
                row.Cells[13].Value = objEntidadPlacaIntelektron.Intelek_Cred_Tipo;
                row.Cells[14].Value = objEntidadPlacaIntelektron.Intelek_Flag_Ent_Huella;
                row.Cells[15].Value = objEntidadPlacaIntelektron.Intelek_Flag_Sal_Huella;
                row.Cells[16].Value = objEntidadPlacaIntelektron.Flag_Valida_API_Externa;
                row.Cells[17].Value = objEntidadPlacaIntelektron.API_Externa_Tipo;
                row.Cells[18].Value = objEntidadPlacaIntelektron.Flag_HayPing;
                // The lost-connection cell is left blank for reachable boards and gets the current
                // time for boards whose Flag_HayPing is false, as set by the else branch below.
                row.Cells[19].Value = "";
                // The IP and ping cells turn green or red by Flag_HayPing; SelectionBackColor is
                // set as well so the color stays visible when the row is selected.
                if (objEntidadPlacaIntelektron.Flag_HayPing)
                {
                    row.Cells[4].Style.SelectionBackColor = Color.Green;
                    row.Cells[4].Style.BackColor = Color.Green;
                    row.Cells[18].Style.SelectionBackColor = Color.Green;
                    row.Cells[18].Style.BackColor = Color.Green;
                }
                else
                {
                    row.Cells[19].Value = DateTime.Now;
                    row.Cells[4].Style.SelectionBackColor = Color.Red;
                    row.Cells[4].Style.BackColor = Color.Red;
                    row.Cells[18].Style.SelectionBackColor = Color.Red;
                    row.Cells[18].Style.BackColor = Color.Red;
                    row.Cells[19].Style.SelectionBackColor = Color.Red;
                    row.Cells[19].Style.BackColor = Color.Red;
                }
                // The Handle cell color comes from the Handle already stored in the list item at
                // this point; abrirConexion recolors the cell once it has tried to open the link.
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    row.Cells[7].Style.SelectionBackColor = Color.Green;
                    row.Cells[7].Style.BackColor = Color.Green;
                }
                else
                {
                    row.Cells[7].Style.SelectionBackColor = Color.Red;
                    row.Cells[7].Style.BackColor = Color.Red;
                }
                dgvControladores.Rows.Add(row);
                row.Dispose();
            }

            dgvControladores.Refresh();
        }

        #endregion
        #region "Procedimientos para tomar las configuraciones"
        /// <summary>
        /// Sets the mode labels and then reads the AppSettings keys into ObjEntidadConfigApp. All
        /// reads share one try: a missing key makes the Settings indexer return null so .Value
        /// throws, the error is shown in a message box, and every setting read after that key is
        /// left unset while Load carries on.
        /// </summary>
        private void cargarConfiguraciones()
        {
            try
            {
                // A value other than "N", "L" or "P" leaves the label as the designer made it, a
                // green "NORMAL".
                switch (ModoOperacion) {
                    case "N":
                        lblModoOperacion.ForeColor = Color.ForestGreen;
                        lblModoOperacion.Text = "NORMAL";
                        break;
                    case "L":
                        lblModoOperacion.ForeColor = Color.Gold;
                        lblModoOperacion.Text = "LIBERADO";
                        break;
                    case "P":
                        lblModoOperacion.ForeColor = Color.Red;
                        lblModoOperacion.Text = "PANICO";
                        break;
                } // END SWITCH

                // The event labels are hidden by the designer and shown only in event mode, with
                // the date in day-month-year, hour and minute format.
                if (ModoEvento)
                {
                    lblModoEvento.Visible = true;
                    lblEventoFecha.Text = FechaEvento.ToString("dd-MM-yyyy HH:mm");
                    lblEventoFecha.Visible = true;
                }

                // The window title shows the number of controllers in the list, whether or not
                // their links open later.
                this.Text = "Cantidad de Placas Intelektron Controladas : " + ListaControladores.Count().ToString();

                // Keepalive timeout and retry count are passed to itk_set_keepalive by
                // inicializarLibreria before itk_init runs.
                ObjEntidadConfigApp.PlacaIntelektronTimeOutKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronCantReintentosKA"].Value);                
                // LogNombreArch and LogNivel go to itk_init for the native library's own log;
                // LogAppNombreArch is the file this form writes to with GrabarLog.
                ObjEntidadConfigApp.LogNombreArch = config.AppSettings.Settings["LogNombreArch"].Value;
                ObjEntidadConfigApp.LogAppNombreArch = config.AppSettings.Settings["LogAppNombreArch"].Value;
                ObjEntidadConfigApp.LogNivel = Convert.ToUInt32(config.AppSettings.Settings["LogNivel"].Value);
                
                // Server address, token and database are not used in this form directly; they
                // reach the CleverSCA logic through ObjEntidadConfigApp. TimeOut_ServidorPOST is
                // the Join wait in milliseconds for a POST registration without anti-passback.
                ObjEntidadConfigApp.ServidorIP = config.AppSettings.Settings["ServidorIP"].Value;
                ObjEntidadConfigApp.ServidorPOST = config.AppSettings.Settings["ServidorPOST"].Value;
                ObjEntidadConfigApp.TimeOut_ServidorPOST = Convert.ToInt32(config.AppSettings.Settings["TimeOut_ServidorPOST"].Value);
                ObjEntidadConfigApp.TokenAPI = config.AppSettings.Settings["TokenAPI"].Value;

                ObjEntidadConfigApp.BaseDatos = config.AppSettings.Settings["BaseDatos"].Value;

                // MetodoComunicacion 0 makes the read callback call the direct registration
                // methods on its own thread; any other value makes it use the POST variants on a
                // worker thread. Error POSTs to RegistrarLogErrorPOST are sent only when the value
                // is exactly 1.
                ObjEntidadConfigApp.MetodoComunicacion = Convert.ToInt16(config.AppSettings.Settings["MetodoComunicacion"].Value);

                // These flags are true only for the number 1; any other number gives false, and
                // text that is not a number throws into the catch below.
                if (Convert.ToInt16(config.AppSettings.Settings["FlagMuestraMensajesDisplay"].Value) == 1)
                {
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = true;
                }
                else
                {
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = false;
                }

                if (Convert.ToInt16(config.AppSettings.Settings["CargaListaBlancaModoOnline"].Value) == 1)
                {
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = true;
                }
                else
                {
                    ObjEntidadConfigApp.CargaListaBlancaModoOnline = false;
                }

                ObjEntidadConfigApp.MolineteRelayConfig = Convert.ToInt32(config.AppSettings.Settings["MolineteRelayConfig"].Value);

                // When true, the sync paths also delete and upload fingerprint templates on the
                // boards.
                if (Convert.ToInt32(config.AppSettings.Settings["UtilizaLectorHuella"].Value) == 1)
                {
                    ObjEntidadConfigApp.UtilizaLectorHuella = true;
                }
                else
                {
                    ObjEntidadConfigApp.UtilizaLectorHuella = false;
                }

                // Minutes between whitelist sync ticks; Load creates the timer only when this
                // value is positive.
                ObjEntidadConfigApp.TimerSincrNovedades = Convert.ToInt32(config.AppSettings.Settings["TimerSincrNovedades"].Value);

                // Compared as text, so only exactly "1" enables the external check;
                // TipoAPIExternaValidacionSocio is read only in that case.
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
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: frmCleverIntelekSCA2. Metodo: cargarConfiguraciones(). Excepcion: " + ex.Message);
            }
        }
        #endregion
        #region "Procedimientos para conectar o desconectar las placas intelektron"
        /// <summary>
        /// Inits the library, opens the links, then counts nonzero handles and adds each one to the
        /// connected count of its access. Board setup (timeouts, start message, relays off, clock)
        /// runs only when at least one link opened; otherwise the failure is logged, POSTed when
        /// MetodoComunicacion is 1, and shown in a message box.
        /// </summary>
        private void autoInicializacion()
        {
            int ContadorConectados = 0;
            inicializarLibreria();
            abrirConexion();
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {                
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    ContadorConectados++;
                    // Adds to the connected count the access item already had. Each controller's
                    // Id_Acceso needs a matching item in Lista_Accesos, since Find returns the
                    // first match and its count is incremented directly.
                    Lista_Accesos.Find(x => x.Id_Acceso == objEntidadPlacaIntelektron.Id_Acceso).Cant_Controladores_Conectados++;
                }
            }
            // Shown after the counting loop, so the access grid reflects the new connected counts.
            cargarListaAccesos();
            if (ContadorConectados > 0)
            {
                // Receive and send timeouts are set first so the setup calls that follow use them.
                configurarTimeOutRecepcion();
                configurarTimeOutEnvio();
                if (ObjEntidadConfigApp.FlagMuestraMsjDisplay)
                {
                    // The start message is sent before the relays are switched off and the board
                    // clocks are set; it is skipped when FlagMuestraMsjDisplay is false.
                    cargarMensajeInicio();
                }
                apagarTodosRelays();
                configurarHoraLector();
            }
            else
            {
                // The message parts are joined with "\n" for the dialog; the copy without them
                // goes to the log file and to the error POST.
                MensajeError = "Procedimiento: autoInicializacion. " + "\n" +
                       "PC Host: " + Environment.MachineName + ". " + "\n" +
                       "Detalle: No se pudo abrir la conexión con ningún Nodo. " + "\n" +
                       "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". " + "\n";

                MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", 0, ObjEntidadConfigApp);
                }

                MessageBox.Show(MensajeError);
            }
        }

        /// <summary>
        /// Holds relay 1 on (time mode 0xFD) on every connected board and shows the panic text for
        /// 24 hours; called from Load only when ModoOperacion is "P".
        /// </summary>
        private void habilitaModoPanico()
        {
            prenderRelay1();
            cargarMensajePanico();
        }
        #endregion
        #region "Procedimientos para inicializar o desinicializar la libreria de la placa intelektron"
        /// <summary>
        /// Keepalive is configured before itk_init. Both return codes are stored in result and not
        /// checked, so a failed init shows up only later, as itk_open returning a handle of 0.
        /// </summary>
        private void inicializarLibreria()
        {
            uint result = 0;
            uint source_id = 0xFFFF;         // Identific. en la red de los nodos activos. 0 a 7 = Access Control Unit, 0x3FF = todos los nodos, 0xFFFF = Nodo con direccion RS485
            result = itk_set_keepalive(ObjEntidadConfigApp.PlacaIntelektronTimeOutKA, ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA, source_id);        
            result = itk_init(ObjEntidadConfigApp.LogNombreArch, ObjEntidadConfigApp.LogNivel);            
        }

        /// <summary>
        /// For each controller that answers a ping, opens a TCP link to the IP text, a colon and
        /// Intelek_Puerto_Host, with a 100 ms link timeout. The returned handle is stored in the
        /// list and in the grid, and the grid cell is colored. Boards that fail the ping are
        /// skipped, so their Handle and cell keep what they held before.
        /// </summary>
        private void abrirConexion()
        {
            uint error_code = 0;            
            ushort src_node;
            string conn_string;
            uint link_timeout;                 // Tiempo de espera, en milisegundos, antes de recibir respuestas
            nuint callback_args;
            int controlador_Indice = 0;
 
            src_node = 0;                       // Numero del Nodo Unico, si es U485 = Cualquier numero de nodo
            callback_args = UIntPtr.Zero;
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                // A new reader-logic object per controller, used here only for the ping check;
                // inside this loop it hides the static field of the same name.
                LectorCredenciales ObjLogicaLectCred = new LectorCredenciales();                
                if (ObjLogicaLectCred.PlacaIntelektronPingActivo(objEntidadPlacaIntelektron.Intelek_IP))
                {
                    conn_string = objEntidadPlacaIntelektron.Intelek_IP + ":" + objEntidadPlacaIntelektron.Intelek_Puerto_Host.ToString();       // Utiliza TCP para conectarse a otro equipo
                    link_timeout = 100;                                // 100 Es el minimo para que sea confiable
                    uint TempHandle;
                    // Outside panic mode the three callbacks are registered with the link; in
                    // panic mode the link is opened with null in their place, so this form
                    // registers no read, input or connection handlers for it.
                    if (ModoOperacion != "P")
                    {
                        TempHandle = itk_open(                                 // Apertura un acceso de conexion con la placa Intelektron
                           ref error_code,
                           src_node,
                           (sbyte)Enums.ITK_LINK_TYPE_EN.ITK_LINK_TYPE_TCPIP,                                                  // 1 = UDP, 2 = TCP, 3 = Serial)
                           conn_string,                                   // Tipo de conexion. Ej: 10.1.157.210
                           link_timeout,
                           callback_args,
                           DelegadoEventoControlador,                      // Metodo CallBack
                           DelegadoEntradasAux,                            // Metodo CallBack Auxiliar
                           DelegadoConexion);                               // Metodo CallBack
                    }
                    else
                    {
                        TempHandle = itk_open(                                 // Apertura un acceso de conexion con la placa Intelektron
                           ref error_code,
                           src_node,
                           (sbyte)Enums.ITK_LINK_TYPE_EN.ITK_LINK_TYPE_TCPIP,                                                  // 1 = UDP, 2 = TCP, 3 = Serial)
                           conn_string,                                   // Tipo de conexion. Ej: 10.1.157.210
                           link_timeout,
                           callback_args,
                           null,                                           // Metodo CallBack
                           null,                                           // Metodo CallBack Auxiliar
                           null);                                               // Metodo CallBack

                    }
                    // Looked up by IP, so if two controllers share an IP the handle goes to the
                    // first one in the list. The row index equals the list index because
                    // cargarListaControladores filled the grid in list order.
                    controlador_Indice = ListaControladores.FindIndex(x => x.Intelek_IP == objEntidadPlacaIntelektron.Intelek_IP);
                    ListaControladores[controlador_Indice].Handle = TempHandle;
                    // A handle of 0 means itk_open did not open the link; error_code receives the
                    // library's code for it but is not shown or logged here.
                    if (TempHandle != 0)
                    {
                        dgvControladores["dgvControladores_Handle", controlador_Indice].Value = TempHandle;
                        dgvControladores["dgvControladores_Handle", controlador_Indice].Style.BackColor = Color.Green;
                        dgvControladores["dgvControladores_Handle", controlador_Indice].Style.SelectionBackColor = Color.Green;                                               
                    }
                    else
                    {
                        dgvControladores["dgvControladores_Handle", controlador_Indice].Style.BackColor = Color.Red;
                        dgvControladores["dgvControladores_Handle", controlador_Indice].Style.SelectionBackColor = Color.Red;
                    }
                    controlador_Indice++;
                }
            }
        }

        /// <summary>
        /// Sends each open link its own receive timeout from Intelek_Timeout_Recepcion; return
        /// codes are kept in result and not checked.
        /// </summary>
        private void configurarTimeOutRecepcion()
        {
            uint result = 0;
            
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_set_rcv_timeout(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_Timeout_Recepcion);
                }
            }            
        }

        /// <summary>
        /// Sends each open link its own send timeout from Intelek_Timeout_Envio, cast to uint as
        /// the native call expects; return codes are not checked.
        /// </summary>
        private void configurarTimeOutEnvio()
        {
            uint result = 0;
            
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_set_snd_timeout(objEntidadPlacaIntelektron.Handle,
                        (uint)objEntidadPlacaIntelektron.Intelek_Timeout_Envio);
                }
            }
        }

        /// <summary>
        /// Writes four numeric settings in config sheet 1 for each reader of each connected board:
        /// ids 29, 150, 124 and 123 for reader 1 and ids 30, 151, 120 and 119 for reader 2, with
        /// the values 0, 0, 3 and 8 in that order. The habilitarLector methods write the same ids
        /// with other values.
        /// </summary>
        private void deshabilitarLectoresCredenciales()
        {
            uint result;
            ushort id_file = 1;			                                // 1 = hoja de cfg. de numeros, 65535 la configuracion global
            uint num_val = 0;                                           // No puede aceptar credenciales remotas
            uint num_id = 0;                                            // ID_NUM_REMOTE_CARD_ENABLE sirve para habilitar credenciales remotas en el RD_0

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    // Bloqueo Lector 1
                    num_val = 0;
                    num_id = 29;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_id = 150;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 3;
                    num_id = 124;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 8;
                    num_id = 123;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);

                    // Bloqueo Lector 2
                    num_val = 0;
                    num_id = 30;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_id = 151;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 3;
                    num_id = 120;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 8;
                    num_id = 119;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                }
            }
        }

        /// <summary>
        /// Writes ids 29, 150, 124 and 123 of config sheet 1 with the values 1, a value chosen by
        /// credential type, 1 and 10 on each connected board. Type map: "M", "N" and "MN" give 4,
        /// "W" gives 3, "SI37" gives 2; any other type leaves num_val at 1 from the step before, so
        /// id 150 then gets 1.
        /// </summary>
        private void habilitarLector1Credenciales()
        {
            uint result;
            ushort id_file = 1;			                                // 1 = hoja de cfg. de numeros, 65535 la configuracion global
            uint num_val = 0;                                           // No puede aceptar credenciales remotas
            uint num_id = 0;                                            // ID_NUM_REMOTE_CARD_ENABLE sirve para habilitar credenciales remotas en el RD_0

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    num_val = 1;
                    num_id = 29;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    switch (objEntidadPlacaIntelektron.Intelek_Cred_Tipo)
                    {
                        case "M": 
                            num_val = 4;
                            break;
                        case "N": 
                            num_val = 4;
                            break;
                        case "W":
                            num_val = 3;
                            break;
                        case "SI37":
                            num_val = 2;
                            break;
                        case "MN":                            
                            num_val = 4;
                            break;
                    }                    
                    num_id = 150;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 1;
                    num_id = 124;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 10;
                    num_id = 123;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                }
            }
        }

        /// <summary>
        /// Does for reader 2 what habilitarLector1Credenciales does for reader 1, on ids 30, 151,
        /// 120 and 119, with the same credential-type map and the same fallback to 1 for an unknown
        /// type.
        /// </summary>
        private void habilitarLector2Credenciales()
        {
            uint result;
            ushort id_file = 1;			                                // 1 = hoja de cfg. de numeros, 65535 la configuracion global
            uint num_val = 0;                                           // No puede aceptar credenciales remotas
            uint num_id = 0;                                            // ID_NUM_REMOTE_CARD_ENABLE sirve para habilitar credenciales remotas en el RD_1

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    num_val = 1;
                    num_id = 30;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    switch (objEntidadPlacaIntelektron.Intelek_Cred_Tipo)
                    {
                        case "M":
                            num_val = 4;
                            break;
                        case "N":
                            num_val = 4;
                            break;
                        case "W":
                            num_val = 3;
                            break;
                        case "SI37":
                            num_val = 2;
                            break;
                        case "MN":
                            num_val = 4;
                            break;
                    }                  
                    num_id = 151;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 1;
                    num_id = 120;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                    num_val = 10;
                    num_id = 119;
                    result = itk_set_num_cfg(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        id_file, num_id, num_val);
                }
            }
        }

        private void cargarMensajeInicio()
        {
            uint result = 0;
            ushort count;
            uint display_timer;
            Estructuras.ITK_DSP_MSG_INFO linea_1;            // Hasta 2 lineas de mensaje, en este caso tenemos dos lineas 
            linea_1 = new Estructuras.ITK_DSP_MSG_INFO();
            Estructuras.ITK_DSP_MSG_INFO linea_2;            // Hasta 2 lineas de mensaje, en este caso tenemos dos lineas 
            linea_2 = new Estructuras.ITK_DSP_MSG_INFO(); 
            
            ushort shows = 0;
            display_timer = 2000;

            linea_1.line = Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_1;                               //Define el número de línea para publicar datos
            linea_1.pos = 1;                                                                        //C = LCD, 1 al 240; R = RBCF, 1 a 100; A = UDPI, 1 a hasta 5 alfabetico; W = WIN1200, 1 al maximo; N = Hasta 120 en modelo GR, W - 40 y R - 30          
            linea_1.cmd_line = Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;  //Para apagar la línea de mensaje: 128 para apagar toda la línea, 255 = no apagar nada, cualquier otro valor = apaga n caracteres
            linea_1.cmd_pos = Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;                                         //Explica lo que hay que hacer con el mensaje en cada dispositivo. 255 = Hasta el fin del mensaje
            linea_1.font = 0;                                                                       // ESTE VALOR DEBE SER 0
            linea_1.data = "Norvalen S.A.";                                                         // Mensaje a mostrar

            linea_2.line = Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_2;                               //Define el número de línea para publicar datos
            linea_2.pos = 2;                                                                        //C = LCD, 1 al 240; R = RBCF, 1 a 100; A = UDPI, 1 a hasta 5 alfabetico; W = WIN1200, 1 al maximo; N = Hasta 120 en modelo GR, W - 40 y R - 30          
            linea_2.cmd_line = Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;  //Para apagar la línea de mensaje: 128 para apagar toda la línea, 255 = no apagar nada, cualquier otro valor = apaga n caracteres
            linea_2.cmd_pos = Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;                                         //Explica lo que hay que hacer con el mensaje en cada dispositivo. 255 = Hasta el fin del mensaje
            linea_2.font = 0;                                                                       // ESTE VALOR DEBE SER 0
            linea_2.data = Application.ProductVersion;                                             // Mensaje a mostrar

            // count is the array length, 2 here, and tells itk_display_msg how many entries the
            // array holds.
            Estructuras.ITK_DSP_MSG_INFO[] mensaje = new Estructuras.ITK_DSP_MSG_INFO[] { linea_1, linea_2 };            
            count = (ushort)mensaje.Length;                                                  
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_display_msg(
                        objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo,
                        count,
                        mensaje,
                        display_timer,
                        ref shows);
                }
            }
        }

        private void cargarMensajePanico()
        {
            uint result;
            ushort count;
            uint display_timer;

            Estructuras.ITK_DSP_MSG_INFO linea_1;            // Hasta 2 lineas de mensaje, en este caso tenemos dos lineas 
            linea_1 = new Estructuras.ITK_DSP_MSG_INFO();
            Estructuras.ITK_DSP_MSG_INFO linea_2;            // Hasta 2 lineas de mensaje, en este caso tenemos dos lineas 
            linea_2 = new Estructuras.ITK_DSP_MSG_INFO(); 
            
            ushort shows = 0;
            display_timer = 86400000;                                                                 // Muestra el mensaje cada 24 hs 


            linea_1.line = Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_1;          //Define el número de línea para publicar datos
            linea_1.pos = 1;                                      //C = LCD, 1 al 240; R = RBCF, 1 a 100; A = UDPI, 1 a hasta 5 alfabetico; W = WIN1200, 1 al maximo; N = Hasta 120 en modelo GR, W - 40 y R - 30            
            linea_1.cmd_line = Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;  //Para apagar la línea de mensaje: 128 para apagar toda la línea, 255 = no apagar nada, cualquier otro valor = apaga n caracteres
            linea_1.cmd_pos = Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;              //Explica lo que hay que hacer con el mensaje en cada dispositivo. 255 = Hasta el fin del mensaje
            linea_1.font = 0;                                     // ESTE VALOR DEBE SER 0
            linea_1.data = "AVANCE POR FAVOR";                                 // Mensaje a mostrar

            linea_2.line = Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_2;          //Define el número de línea para publicar datos
            linea_2.pos = 2;                                      //C = LCD, 1 al 240; R = RBCF, 1 a 100; A = UDPI, 1 a hasta 5 alfabetico; W = WIN1200, 1 al maximo; N = Hasta 120 en modelo GR, W - 40 y R - 30          
            linea_2.cmd_line = Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;  //Para apagar la línea de mensaje: 128 para apagar toda la línea, 255 = no apagar nada, cualquier otro valor = apaga n caracteres
            linea_2.cmd_pos = Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;              //Explica lo que hay que hacer con el mensaje en cada dispositivo. 255 = Hasta el fin del mensaje
            linea_2.font = 0;                                  // ESTE VALOR DEBE SER 0
            linea_2.data = "";                                 // Mensaje a mostrar

            Estructuras.ITK_DSP_MSG_INFO[] mensaje = new Estructuras.ITK_DSP_MSG_INFO[] { linea_1, linea_2 };                  
            count = (ushort)mensaje.Length;
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_display_msg(
                        objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo,
                        count,
                        mensaje,
                        display_timer,
                        ref shows);
                }
            }
        }

        /// <summary>
        /// Switches every relay off on each connected board. It runs during setup and first in
        /// autoDesinicializacion, before the links close, because itk_rele_control needs an open
        /// handle.
        /// </summary>
        private void apagarTodosRelays()
        {
            byte relay_id, time_mode;
            uint result = 0;

            relay_id = 0xFF;                // 0xFF = Todos los relays
            time_mode = 0xFE;               // 0xFE = 254 = Relé off. 

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_rele_control(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo, relay_id, time_mode);
                }
            }
        }

        /// <summary>
        /// Sends relay id 0xFE with time mode 0xFD (relay on) to each connected board.
        /// </summary>
        private void prenderTodosRelays()
        {
            byte relay_id, time_mode;
            uint result = 0;

            relay_id = 0xFE;
            time_mode = 0xFD;               // 0xFD = 253 = Relé On. 

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_rele_control(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo, relay_id, time_mode);
                }
            }
        }

        /// <summary>
        /// Holds relay 1 on each connected board; panic mode uses it through habilitaModoPanico.
        /// </summary>
        private void prenderRelay1()
        {
            byte relay_id, time_mode;
            uint result = 0;

            relay_id = 0x1;                 // 1 = RelayA
            time_mode = 0xFD;               // 0xFD = 253 = Relé On. 

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_rele_control(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo, relay_id, time_mode);
                }
            }
        }

        /// <summary>
        /// Sends a momentary pulse (time mode 0) to relay pNroRelay on every connected board.
        /// </summary>
        private void pulsoTodosRelay(byte pNroRelay)
        {
            byte relay_id, time_mode;
            uint result = 0;

            relay_id = pNroRelay;                    
            time_mode = 0;                  // 0 = Pulso Momentaneo en Relay 

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_rele_control(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo, relay_id, time_mode);
                }
            }
        }
        /// <summary>
        /// Pulses one relay on one board. A handle of 0 sends nothing and shows nothing, so callers
        /// that need user feedback check the handle themselves, as btnRelay1_Click does.
        /// </summary>
        private void pulsoRelay(uint pHandle, ushort pNroNodo, byte pNroRelay)
        {
            byte relay_id, time_mode;
            uint result = 0;

            relay_id = pNroRelay;
            time_mode = 0;                  // 0 = Pulso Momentaneo en Relay 

            if (pHandle != 0)
            {
                result = itk_rele_control(pHandle,
                    pNroNodo, relay_id, time_mode);
            }
        }
        /// <summary>
        /// Converts the current local time once and sends that same value to every connected board
        /// in list order, so a board later in the list gets a time slightly older than the moment
        /// it receives it.
        /// </summary>
        private void configurarHoraLector()
        {
            uint result = 0;
            Estructuras Estructuras = new Estructuras();
            Estructuras.Fecha WinDate_Prime;

            WinDate_Prime = new Estructuras.Fecha();
            WinDate_Prime = Estructuras.DateTimeToFecha(DateTime.Now, false);
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_set_time(objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo, ref WinDate_Prime);
                }
            }
        }
        #endregion
        #region "Procedimientos para Cerrar Conexiones y Desinicializar Libreria y la placa"
        /// <summary>
        /// The order matters: relays off needs open links, and the links must be closed before
        /// itk_uninit. It runs from FormClosing, including closes caused by Application.Exit in
        /// EventoConexion and by the reset button.
        /// </summary>
        private void autoDesinicializacion()
        {
            apagarTodosRelays();            
            cerrarConexion();
            desinicializarLibreria();            
        }

        /// <summary>
        /// Closes only nonzero handles; the list items keep their handle values afterwards, so the
        /// list still shows which links had been open.
        /// </summary>
        private void cerrarConexion()
        {
            uint result = 0;
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_close(objEntidadPlacaIntelektron.Handle);
                }
            }
        }

        /// <summary>
        /// Blocks one node with cause 2; desbloquearMolinete sends cause 0 to release it. Handle 0
        /// sends nothing.
        /// </summary>
        private void bloquearMolinete(uint pHandle, ushort pNroNodo)
        {
            uint result = 0;
            ushort block_cause_id = 2;          // 2 = Puerta Asegurada

            if (pHandle != 0)
            {
                result = itk_block_node(pHandle, pNroNodo, block_cause_id);
            }
        }

        /// <summary>
        /// Blocks every connected node with cause 2. Both sync paths call it before rewriting users
        /// and call desbloquearMolinetes after the loop and in their catch.
        /// </summary>
        private void bloquearMolinetes()
        {
            uint result = 0;
            ushort block_cause_id = 2;          // 2 = Puerta Asegurada

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_block_node(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo, block_cause_id);
                }
            }
        }

        private void desbloquearMolinete(uint pHandle, ushort pNroNodo)
        {
            uint result;
            ushort block_cause_id = 0;          // 0 = desbloquear

            if (pHandle != 0)
            {
                result = itk_block_node(pHandle, pNroNodo, block_cause_id);
            }
        }

        /// <summary>
        /// Releases every connected node with cause 0; the sync paths call it even when no changes
        /// were downloaded.
        /// </summary>
        private void desbloquearMolinetes()
        {
            uint result;
            ushort block_cause_id = 0;          // 0 = desbloquear

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_block_node(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo, block_cause_id);
                }
            }
        }
        /// <summary>
        /// Last step of shutdown, after cerrarConexion; the return code is not checked.
        /// </summary>
        private void desinicializarLibreria()
        {
            uint result;
            result = itk_uninit();
        }
        #endregion
        #region "Procedimientos para Agregar o Borrar Usuarios"
        /// <summary>
        /// Writes one user record at index 0 on one node. user_id is the node's current user count
        /// plus one, e.g. 41 stored users give "42". The message is padded with '_' and cut to 16
        /// characters: "OK" gets 14 underscores, and a 20-character text keeps its first 16.
        /// pUsuario.user_msg must not be null, since PadRight is called on it.
        /// </summary>
        private void agregarUsuario(Estructuras.Usuario pUsuario, string pApeNom, uint pHandle, ushort pNroNodo)
        {
            uint result;
            ushort record_index = 0;
            ushort records_to_add = 1;
            Estructuras.Usuario[] users = new Estructuras.Usuario[10];
            Estructuras.Usuario user_info;
            user_info = new Estructuras.Usuario();
            uint records_added = 0;

            // The count is requested before the node check; for node 0 obtenerCantUsuariosMemoria
            // returns 0 without calling the board, so the id would be "1".
            user_info.user_id = (obtenerCantUsuariosMemoria(pHandle, pNroNodo) + 1).ToString();
            user_info.user_name = pApeNom;
            user_info.user_msg = pUsuario.user_msg;
            user_info.user_msg = user_info.user_msg.PadRight(16, '_');
            user_info.user_msg = user_info.user_msg.Substring(0, 16);
            user_info.status = 1;                                                           // 0 = Invalido, 1 = Normal Pass, 2 = Panico
            user_info.sec_level = 1;                                                        // 0 aqualquier nivel, 1 a 7 siendo 1 la mas baja y 7 la mas alta, el nivel del lector algun nivel 0 - 7, 1 a 7 sec nivel en el mismo o superior del lector
            user_info.access_id = pUsuario.access_id;
            // Access control combines the card, PIN, ASCII hand and timezone flags; mask_fields
            // lists which fields of the record the board should take.
            user_info.access_ctl = Convert.ToUInt16(Enums.ControlAccesoEnum.CARD | Enums.ControlAccesoEnum.PIN | Enums.ControlAccesoEnum.HAND_ASCII | Enums.ControlAccesoEnum.TIMEZONE);    // Pin o Tarjeta Seteo para el usuario
            user_info.mask_fields = Convert.ToUInt32(Enums.MaskFieldEnum.USER_ID_MASK | Enums.MaskFieldEnum.USER_MSG_MASK | Enums.MaskFieldEnum.USER_NAME_MASK | Enums.MaskFieldEnum.STATUS_MASK | Enums.MaskFieldEnum.SEC_LEVEL_MASK | Enums.MaskFieldEnum.ACCESS_ID_MASK | Enums.MaskFieldEnum.ACCESS_CONTROL_MASK);      // Mascara de la estructura de Usuario
            // Only the first of the ten slots is filled and records_to_add is 1, so exactly one
            // record is sent.
            users[0] = user_info;                                                           // Solamente se le puede mandar 1 registro a la vez, pero las API reservan memoria para 10

            // Node 0 makes the method send nothing, so the user is not added and no error is
            // raised.
            if (pNroNodo != 0)
            {
                result = itk_add_user(
                    pHandle,
                    pNroNodo,
                    record_index,
                    records_to_add,
                    users,
                    ref records_added);
            }
        }
        /// <summary>
        /// Deletes by access_id only; the other fields of pUsuario are not copied into the record
        /// sent. Node 0 sends nothing.
        /// </summary>
        private void borrarUsuario(Estructuras.Usuario pUsuario, uint pHandle, ushort pNroNodo)
        {
            uint result; 
            ushort record_index;
            Estructuras.Usuario user_info;
            user_info = new Estructuras.Usuario();
            ushort records_to_delete = 1;
            uint records_deleted = 0;

            record_index = 0;
            user_info.access_id = pUsuario.access_id; ;
            user_info.mask_fields = Convert.ToUInt32(Enums.MaskFieldEnum.USER_ID_MASK | Enums.MaskFieldEnum.USER_MSG_MASK | Enums.MaskFieldEnum.USER_NAME_MASK | Enums.MaskFieldEnum.STATUS_MASK | Enums.MaskFieldEnum.SEC_LEVEL_MASK | Enums.MaskFieldEnum.ACCESS_ID_MASK | Enums.MaskFieldEnum.ACCESS_CONTROL_MASK);      // Mascara de la estructura de Usuario

            if (pNroNodo != 0)
            {
                result = itk_del_user(
                    pHandle,
                    pNroNodo,
                    record_index,
                    records_to_delete,
                    ref user_info,
                    ref records_deleted);
            }
        }
        /// <summary>
        /// Asks the node for "users" and parses the reply by removing "users=" and every comma,
        /// e.g. "users=1,250" becomes 1250. A reply that is not a number after this makes
        /// Convert.ToInt32 throw to the caller. The answer buffer holds 256 characters. Node 0
        /// returns 0 without asking.
        /// </summary>
        private int obtenerCantUsuariosMemoria(uint pHandle, ushort pNroNodo)
        {
            int cant_usuarios;
            string retorno;
            string question_text = "users";           // Obtiene la cantidad de registros almacenados en la tabla de usuarios
            StringBuilder answer = new StringBuilder(256);
            uint link_timeout;
            
            cant_usuarios = 0;

            if (pNroNodo != 0)
            {
                // The native return code is stored in link_timeout and not checked; only the text
                // written into answer is used.
                link_timeout = itk_get_info(
                    pHandle,
                    pNroNodo,
                    question_text,
                    answer);

                retorno = "";
                retorno = answer.ToString();
                retorno = retorno.Replace("users=", "");
                retorno = retorno.Replace(",", "");

                cant_usuarios = Convert.ToInt32(retorno);
            }

            return cant_usuarios;
        }
        #endregion

        /// <summary>
        /// Sends device id 0 and sub id 0 to each connected board; called only from the reset
        /// button, which closes the form afterwards.
        /// </summary>
        private void resetearDispositivos()
        {
            uint result;
            uint device_id = 0;
            uint sub_id = 0;

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_reset_node(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo,
                        device_id, sub_id);
                }
            }
        }
        #region "Procedimientos para HUELLAS"        
        /// <summary>
        /// Writes the same template to every connected board, not only one, under pAccess_id and
        /// template slot pNroHuella on sensor 0. template_size is the array length, e.g. a 512-byte
        /// template gives 512; pHuella must not be null.
        /// </summary>
        private void subeHuellaALector(uint pAccess_id, byte pNroHuella, byte[] pHuella)
        {
            uint result = 0;
            ushort sensor_id = 0; 

            Estructuras.Usuario user_info;
            user_info = new Estructuras.Usuario();
            user_info.access_id = pAccess_id;

            byte template_id = pNroHuella;                                          // Id Size20
            byte[] template_data = pHuella;                                         // Proviene de la base de datos en formato byte[] Varbinary(512)
            uint template_size = Convert.ToUInt32(template_data.Length);            // Largo de la huella
            LectorHuellas ObjLogicaLectorHuella = new LectorHuellas();
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_write_template(
                        objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo,
                        sensor_id,
                        user_info.access_id,
                        template_id,
                        template_data,
                        template_size);
                }
            }
        }
        /// <summary>
        /// Deletes template slot 10 of pAccess_id on sensor 0 on every connected board; the sync
        /// paths call it with the previous credential number.
        /// </summary>
        private void borraHuellaLector(uint pAccess_id)
        {
            uint result = 0;
            ushort sensor_id = 0; 

            Estructuras.Usuario user_info;
            user_info = new Estructuras.Usuario();
            user_info.access_id = pAccess_id;              // Obtiene el numero de esa forma ya que el formato dentro del lector 2do FW es diferente y con el entero lo baja dandome la oportunidad de poner la credencial en hexa con 8 caracteres. 

            byte template_id = 10;                                          // Id Size20
            LectorHuellas ObjLogicaLectorHuella = new LectorHuellas();
            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_del_template(
                        objEntidadPlacaIntelektron.Handle,
                        objEntidadPlacaIntelektron.Intelek_NroNodo,
                        sensor_id,
                        user_info.access_id,
                        template_id);
                }
            }
        }
        #endregion

        /// <summary>
        /// Flushes table 0 on each connected board; return codes are not checked.
        /// </summary>
        private void borrarTodosUsuarios()
        {
            uint result; 
            byte table_id = 0;

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_flush_table(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo, table_id);
                }
            }
        }

        /// <summary>
        /// Flushes the templates of sensor 0 on each connected board; return codes are not checked.
        /// </summary>
        private void borrarTodosTemplates()
        {
            uint result; 
            ushort sensor_id = 0; 

            foreach (var objEntidadPlacaIntelektron in ListaControladores)
            {
                if (objEntidadPlacaIntelektron.Handle != 0)
                {
                    result = itk_flush_templates(objEntidadPlacaIntelektron.Handle, objEntidadPlacaIntelektron.Intelek_NroNodo, sensor_id);
                }
            }
        }


        #region "CallBack Métodos"
        // Delegate que referencia al SDK
        private Callback_EventoControlador DelegadoEventoControlador;

        /// <summary>
        /// Signature of the read callback passed to itk_open. The instance in
        /// DelegadoEventoControlador stays referenced by the form, so the garbage collector does
        /// not reclaim it while the native library holds its function pointer.
        /// </summary>
        public delegate void Callback_EventoControlador(nuint args, uint h_link, ushort src_node, ref Estructuras.EventoUsuario user_info);
        // Delegate que referencia al SDK
        private Callback_Conexion DelegadoConexion;
        /// <summary>
        /// Signature of the connection callback; cause is the library's status code, which
        /// EsErrorCritico classifies.
        /// </summary>
        public delegate void Callback_Conexion(nuint args, uint h_link, [MarshalAs(UnmanagedType.U4), In] uint cause);

        // Delegate que referencia al SDK
        private Callback_Input DelegadoEntradasAux;
        /// <summary>
        /// Signature of the auxiliary input callback; the event struct carries input_id and
        /// event_code.
        /// </summary>
        public delegate void Callback_Input(nuint args, uint h_link, ushort src_node, ref Estructuras.EventoEntradaAuxiliar user_info);

        private delegate void cargarListadoPlacas_Evento();

        /// <summary>
        /// Called by the native library for each credential read. It drops reads during a sync,
        /// finds the controller by h_link and stamps the read time; outside panic mode it then
        /// finds the reader, converts the credential, gets a verdict, may check the external API,
        /// queues whitelist changes and answers the board. Every early return leaves the read
        /// unanswered.
        /// </summary>
        public void EventoControladorEntradaSalida(nuint args, uint h_link, ushort src_node,
            [MarshalAs(UnmanagedType.LPStruct)][In] ref Estructuras.EventoUsuario user_info)
        {
            int controlador_Indice = -1;
            int lector_Indice = -1;
            try
            {
                if (Flag_En_Proceso_Sincronizacion == false)
                {
                    // h_link is widened to nuint for TryMatchHandle; the value came from a uint,
                    // so it always fits back into 32 bits there.
                    nuint ptrAsInteger = h_link;
                    controlador_Indice = TryMatchHandle(ptrAsInteger);
                    if (controlador_Indice == -1)
                    {
                        return;
                    }
                    // Cleared before conversion, so an inactive reader or an unknown
                    // Tipo_Conversion leaves an empty credential. The read time stamped next is
                    // what EventoEntradaAuxiliar compares against its 11-second window.
                    ListaControladores[controlador_Indice].Ult_Credencial_Leida = "";
                    ListaControladores[controlador_Indice].Ult_Credencial_Leida_Fecha = DateTime.Now;
                    if (ModoOperacion != "P")
                    {
                        #region "Armar el Registro de ACCESO"

                        // The event's source_id is compared with each reader's Source_Id converted
                        // to uint; FindIndex returns the first match.
                        int source_id = user_info.source_id;
                        // Buscar dentro de Lista_Lectores_Conectados
                        lector_Indice = ListaControladores[controlador_Indice]
                            .Lista_Lectores_Conectados
                            .FindIndex(x => Convert.ToUInt32(x.Source_Id) == source_id);
                        // For an unknown reader the log line lists every Source_Id loaded for that
                        // controller, e.g. "[1, 2]" for two readers, and the read gets no answer.
                        if (lector_Indice == -1)
                        {
                            // Si llegamos acá, no lo encontró
                            string mensajeDebug = $"No se encontró lector con Source_Id = {source_id} en el controlador Id = {ListaControladores[controlador_Indice].Id_Controlador}, IP = {ListaControladores[controlador_Indice].Intelek_IP}";
                            
                            // Se agregan todos los Source_Id cargados, para debug
                            int totalLectores = ListaControladores[controlador_Indice].Lista_Lectores_Conectados.Count;
                            mensajeDebug += $" | Lectores cargados: {totalLectores}";
                            mensajeDebug += " | Source_Id disponibles: [";
                            for (int i = 0; i < totalLectores; i++)
                            {
                                mensajeDebug += ListaControladores[controlador_Indice].Lista_Lectores_Conectados[i].Source_Id;
                                if (i < totalLectores - 1) mensajeDebug += ", ";
                            }
                            mensajeDebug += "]";

                            ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, mensajeDebug);
                            return;
                        }

                        // Encontrado: lector_Indice es válido
                        if (ListaControladores[controlador_Indice].Lista_Lectores_Conectados[lector_Indice].Activo == true)
                        {
                            // Si el tipo de Placa Intelek es diferente, la placa convierte a 6 digitos Decimal con datos = 0 en los primeros 4 digitos
                            switch (ListaControladores[controlador_Indice].Lista_Lectores_Conectados[lector_Indice].Tipo_Conversion)
                            {
                                // Any Tipo_Conversion other than these four cases leaves the
                                // credential empty; "D" keeps the raw access_id in decimal.
                                case "H08":
                                    ListaControladores[controlador_Indice].Ult_Credencial_Leida = ObjLogicaLectCred.ConvertirFormatoH08(user_info.access_id);
                                    break;
                                case "H14":
                                    ListaControladores[controlador_Indice].Ult_Credencial_Leida = ObjLogicaLectCred.ConvertirFormatoH14(user_info.access_id);
                                    break;
                                case "D10":
                                    ListaControladores[controlador_Indice].Ult_Credencial_Leida = ObjLogicaLectCred.ConvertirFormatoD10(user_info.access_id);
                                    break;
                                case "D":
                                    ListaControladores[controlador_Indice].Ult_Credencial_Leida = user_info.access_id.ToString();
                                    break;
                            }
                        }

                        

                        // This info POST with type "I" is sent for every processed read, whatever
                        // MetodoComunicacion is.
                        ObjLogicaCleverSCA.RegistrarLogErrorPOST("Credencial Leida: " + ListaControladores[controlador_Indice].Ult_Credencial_Leida, "I", ListaControladores[controlador_Indice].Id_Acceso, ObjEntidadConfigApp);

                        // The answer starts from the event's time and access_id with only
                        // USER_ID_MASK set; the name, message and status bits are added further
                        // down.
                        RespEventUsuario.date_time = user_info.date_time;
                        RespEventUsuario.user_info.access_id = user_info.access_id;
                        RespEventUsuario.user_info.mask_fields = Convert.ToUInt32(Enums.MaskFieldEnum.USER_ID_MASK);
                        // Acomodar el registro para enviar al Servidor

                        ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.Tag = ListaControladores[controlador_Indice].Ult_Credencial_Leida;
                        ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.Id_Controlador = ListaControladores[controlador_Indice].Id_Controlador;
                        // Ult_Registro_Acceso_Leido belongs to the controller and is kept after
                        // this event; EventoEntradaAuxiliar reuses it for the deferred
                        // anti-passback registration.
                        ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.Fecha = ObjLogicaLectCred.FechaToDateTime(user_info.date_time);
                        
                        switch (user_info.direction)
                        {
                            case 0xC8: ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.TipoAcceso = 'E'; break;            // Entrada
                            case 0xC9: ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.TipoAcceso = 'S'; break;            // Salida
                            default: ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.TipoAcceso = 'E'; break;        // Sin Sentido
                        }

                        // Outside event mode FechaEvento is not written, so the record keeps
                        // whatever value it already held from earlier reads.
                        if (ModoEvento == true)
                        {
                            ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido.FechaEvento = FechaEvento;
                        }                        

                        if (ModoOperacion == "N")
                        {
                            // MetodoComunicacion 0 calls the server logic synchronously on this
                            // callback's thread; any other value runs the POST variants on a
                            // worker thread with a bounded Join.
                            if (ObjEntidadConfigApp.MetodoComunicacion == 0)
                            {
                                // Llamar al WS con o sin validación Anti-passback y asignar los valores al objeto de respuesta
                                if (ListaControladores[controlador_Indice].Flag_AntiPassBack)
                                {
                                    ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida = ObjLogicaCleverSCA.RegistrarAcceso_SinGrabado(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido);
                                }
                                else
                                {
                                    ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida = ObjLogicaCleverSCA.RegistrarAcceso(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido);
                                }
                            }
                            else
                            {                                

                            // Llamar al WS con o sin validación Anti-passback y asignar los valores al objeto de respuesta
                            if (ListaControladores[controlador_Indice].Flag_AntiPassBack)
                                {
                                    // Lanza un Hilo y se queda esperando esos milisegundos como máximo para recibir la resupuesta con esta sentencia ".Join(miliSegundos)"
                                    ThreadStart delegado = new ThreadStart(() => ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida = ObjLogicaCleverSCA.RegistrarAcceso_SinGrabadoPOST(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido, ObjEntidadConfigApp));
                                    // With anti-passback, an enabled verdict from
                                    // RegistrarAcceso_SinGrabadoPOST is kept without a second
                                    // call; the registration then happens in EventoEntradaAuxiliar
                                    // when the turnstile input changes. A verdict of 0 runs
                                    // RegistrarAccesoPOST, whose response replaces it. Each wait
                                    // is 1000 ms, and a timeout returns without answering the
                                    // board.
                                    Thread trd = new Thread(delegado);
                                    trd.Start();
                                    // Si el Hilo de la clase CleverSCA no respondio en 1 segundo, murio, esta trancado y le doy la oportunidad de resolver por si mismo
                                    if (!trd.Join(1000))
                                    {
                                        trd.Abort();
                                        return;
                                    }
                                    if (ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado == 0)
                                    {
                                        ThreadStart delegado1 = new ThreadStart(() => ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida = ObjLogicaCleverSCA.RegistrarAccesoPOST(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido, ObjEntidadConfigApp));
                                        Thread trd1 = new Thread(delegado1);
                                        trd1.Start();
                                        if (!trd1.Join(1000))
                                        {
                                            trd1.Abort();
                                            return;
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    // Lanza un Hilo y se queda esperando esos milisegundos como máximo para recibir la resupuesta con esta sentencia ".Join(miliSegundos)"
                                    ThreadStart delegado = new ThreadStart(() => ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida = ObjLogicaCleverSCA.RegistrarAccesoPOST(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido, ObjEntidadConfigApp));
                                    Thread trd = new Thread(delegado);
                                    trd.Start();
                                    // Without anti-passback the wait is TimeOut_ServidorPOST ms
                                    // from the settings; on timeout the context is logged, POSTed
                                    // when MetodoComunicacion is 1, and the read is not answered.
                                    if (!trd.Join(ObjEntidadConfigApp.TimeOut_ServidorPOST))
                                    {
                                        // The response fields in this message are those left by
                                        // the previous read, since the worker thread has not
                                        // assigned a new response yet.
                                        MensajeError = "Procedimiento: EventoControladorEntradaSalida. " + "\n" +
                                           "PC Host: " + Environment.MachineName + ". " + "\n" +
                                           "Detalle: El subproceso de RegistrarAccesoPOST tardó demasiado en responder. " + "\n" +
                                           "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". " + "\n" +
                                           "h_link: " + h_link.ToString() + ". " + "\n" +
                                           "src_node: " + src_node.ToString() + ". " + "\n" +
                                           "Id_Controlador: " + ListaControladores[controlador_Indice].Id_Controlador.ToString() + ". " + "\n" +
                                           "IP: " + ListaControladores[controlador_Indice].Intelek_IP + ". " + "\n" +
                                           "Nro. Serie: " + ListaControladores[controlador_Indice].Nro_Serie + ". " + "\n" +
                                           "ModoOperacion: " + ModoOperacion + ". " + "\n" +
                                           "user_info.access_id: " + user_info.access_id.ToString() + ". " + "\n" +
                                           "ListaControladores[controlador_Indice].Ult_Credencial_Leida: " + ListaControladores[controlador_Indice].Ult_Credencial_Leida + ". " + "\n" +
                                           "Id_Cliente: " + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente.ToString() + ". " + "\n" +
                                           "Mensaje: " + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje + ". " + "\n";

                                        MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

                                        ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                                        if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                                        {
                                            ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", ListaControladores[controlador_Indice].Id_Acceso, ObjEntidadConfigApp);
                                        }
                                        trd.Abort();
                                        return;
                                    }
                                }
                            }
                        }

                        // Liberado mode makes no server call; it writes an enabled verdict with
                        // "AVANCE (L)" and client 0 into the controller's reused response object.
                        if (ModoOperacion == "L")
                        {
                            // Respuesta del objeto de respuesta cuando la aplicacion esta en modo Liberado
                            ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado = 1;
                            ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje = "AVANCE (L)";
                            ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente = 0;
                        }

                        // The client name is looked up by Id_Cliente with the same
                        // MetodoComunicacion split as the registration, but without a thread or a
                        // timeout.
                        ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Ape_Nom = "";
                        if (ObjEntidadConfigApp.MetodoComunicacion == 0)
                        {
                            ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Ape_Nom = ObjLogicaCleverSCA.ObtenerApeNomCliente(ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente);
                        }
                        else
                        {
                            ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Ape_Nom = ObjLogicaCleverSCA.ObtenerApeNomClientePOST(ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente, ObjEntidadConfigApp);
                        }
                        

                        // Name and message are padded with '_' to at least 16 characters, e.g.
                        // "AVANCE" gets 10 underscores; longer texts are sent as they are. Adding
                        // the mask values acts as OR here because mask_fields was reset to
                        // USER_ID_MASK at the start of this event and each bit is added once.
                        if (ObjEntidadConfigApp.FlagMuestraMsjDisplay)
                        {
                            RespEventUsuario.user_info.user_msg = ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje;
                            RespEventUsuario.user_info.user_msg = RespEventUsuario.user_info.user_msg.PadRight(16, '_');

                            RespEventUsuario.user_info.user_name = ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Ape_Nom;
                            RespEventUsuario.user_info.user_name = RespEventUsuario.user_info.user_name.PadRight(16, '_');
                            
                            RespEventUsuario.user_info.mask_fields = RespEventUsuario.user_info.mask_fields + Convert.ToUInt32(Enums.MaskFieldEnum.USER_NAME_MASK) + (Convert.ToUInt32(Enums.MaskFieldEnum.USER_MSG_MASK));
                        }

                        #region "Carga de la Lista Blanca en forma Online"
                        // Online whitelist loading happens only in Normal mode, outside event
                        // mode, with CargaListaBlancaModoOnline on. It builds the shared Usuario
                        // record that the add or delete thread below sends to the board.
                        if (ObjEntidadConfigApp.CargaListaBlancaModoOnline == true && ModoEvento == false && ModoOperacion == "N")
                        {
                            Usuario.mask_fields = 0;
                            Usuario.password = 0;
                            Usuario.sec_level = 0;                     // Nivel de Acceso = 0 a 7 pero el nivel de acceso del lector es 1;
                            Usuario.bio_count = 0;
                            Usuario.panic_code = 0;
                            Usuario.status = 0;                        // 0 = Invalido, 1 = Normal Pass, 2 = Panico
                            Usuario.schedule_id = 0;                   // Horario que se intersecta con los control_access
                            Usuario.access_ctl = Convert.ToUInt16(Enums.ControlAccesoEnum.CARD |
                                Enums.ControlAccesoEnum.PIN |
                                Enums.ControlAccesoEnum.HAND_ASCII |
                                Enums.ControlAccesoEnum.SCHEDULE);       // Pin o Tarjeta Seteo para el usuario
                            Usuario.access_id = user_info.access_id;
                            Usuario.mask_fields = Convert.ToUInt32(Enums.MaskFieldEnum.USER_ID_MASK |
                                Enums.MaskFieldEnum.USER_MSG_MASK |
                                Enums.MaskFieldEnum.USER_NAME_MASK |
                                Enums.MaskFieldEnum.STATUS_MASK |
                                Enums.MaskFieldEnum.SEC_LEVEL_MASK |
                                Enums.MaskFieldEnum.ACCESS_ID_MASK |
                                Enums.MaskFieldEnum.ACCESS_CONTROL_MASK |
                                Enums.MaskFieldEnum.SCHEDULE_ID_MASK);      // Mascara de la estructura de Usuario

                            // Messages shorter than 16 characters are padded, longer ones cut:
                            // "OK" gets 14 underscores and a 20-character message keeps its first
                            // 16.
                            if (ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje.Length < 16)
                            {
                                Usuario.user_msg = ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje;
                                Usuario.user_msg = Usuario.user_msg.PadRight(16, '_');
                            }
                            else
                            {
                                Usuario.user_msg = ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje.Substring(0, 16);
                            }
                        }
                        #endregion

                        #region "Validacion anexa de la API Externa"
                        // The external check runs only after an enabled verdict in Normal mode
                        // with the feature on; it can turn a pass into a refusal but never a
                        // refusal into a pass.
                        if (ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado == 1 && ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio == true && ModoOperacion == "N")
                        {
                            Boolean BooRespuesta_WS = true;

                            string TipoAPI = "";

                            // Only type "M" has a case; any other type leaves BooRespuesta_WS
                            // true, so the verdict stands and TipoAPI stays empty.
                            switch (ObjEntidadConfigApp.TipoAPIExternaValidacionSocio)
                            {
                                case "M":
                                    TipoAPI = "WELVILOR";
                                    BooRespuesta_WS = ObjLogicaCleverSCA_API_Welvilor.API_Welvilor_Validar_SocioPOST(ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente, ObjEntidadConfigApp);
                                    break;
                            }

                            if (BooRespuesta_WS == false)
                            {
                                ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado = 0;
                                ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje = "Rechazado por " + TipoAPI;                                
                            }
                        }
                        #endregion

                        // The status sent to the board is a pass, or for a refusal one of two
                        // invalid codes chosen by the exact message text.
                        if (ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado == 1)
                        {
                            RespEventUsuario.user_info.status = Convert.ToByte(Enums.TipoEventoEnum.USUARIO_PASS);
                            
                            if (ObjEntidadConfigApp.CargaListaBlancaModoOnline == true && ModoEvento == false && ModoOperacion == "N")
                            {
                                // Lanza un Hilo que agrega el usuario en el controlador
                                ThreadStart delegado = new ThreadStart(() => agregarUsuario(Usuario, ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Ape_Nom, h_link, src_node));
                                // The add runs on a separate thread that is not joined, so the
                                // board is answered without waiting; agregarUsuario first asks the
                                // board's user count over the same h_link and src_node.
                                Thread trd = new Thread(delegado);
                                trd.Start();
                            }
                        }
                        else
                        {
                            // Exact text comparison: any other refusal message, including
                            // "Rechazado por" from the external check, gets the security-level
                            // code.
                            if (ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje == "La Persona es inválida")
                            {
                                RespEventUsuario.user_info.status = Convert.ToByte(Enums.TipoEventoEnum.USUARIO_INVALIDO_BASE_DE_DATOS);
                            }
                            else
                            {
                                RespEventUsuario.user_info.status = Convert.ToByte(Enums.TipoEventoEnum.USUARIO_INVALIDO_NIVEL_DE_SEG);
                            }

                            if (ObjEntidadConfigApp.CargaListaBlancaModoOnline == true && ModoEvento == false && ModoOperacion == "N")
                            {
                                // Lanza un Hilo que borra el usuario del controlador
                                ThreadStart delegado = new ThreadStart(() => borrarUsuario(Usuario, h_link, src_node));
                                // The delete also runs on an unjoined thread and removes the
                                // shared Usuario by access_id on this node.
                                Thread trd = new Thread(delegado);
                                trd.Start();
                            }
                        }
                        // STATUS_MASK is added last, once per event, so the board reads the status
                        // chosen above.
                        RespEventUsuario.user_info.mask_fields = RespEventUsuario.user_info.mask_fields + Convert.ToUInt32(Enums.MaskFieldEnum.STATUS_MASK);
                        RespEventUsuario.print_enable = 0;
                        #endregion
                        // Mostrar respuesta en molinete
                        uint result = itk_answer_user_event(h_link, src_node, ref RespEventUsuario);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors inside the callback are logged, POSTed when MetodoComunicacion is 1, and
                // shown in a message box; the board gets no answer for that read.
                MensajeError = "Procedimiento: EventoControladorEntradaSalida. " + "\n" +
                    "PC Host: " + Environment.MachineName + ". " + "\n" +
                    "Detalle: " + ex.Message + ". " + "\n" +
                    "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". " + "\n" +
                    "h_link: " + h_link.ToString() + ". " + "\n" +
                    "src_node: " + src_node.ToString() + ". " + "\n" +
                    "Id_Controlador: " + ListaControladores[controlador_Indice].Id_Controlador.ToString() + ". " + "\n" +
                    "IP: " + ListaControladores[controlador_Indice].Intelek_IP + ". " + "\n" +
                    "Nro. Serie: " + ListaControladores[controlador_Indice].Nro_Serie + ". " + "\n" +
                    "ModoOperacion: " + ModoOperacion + ". " + "\n" +
                    "user_info.access_id: " + user_info.access_id.ToString() + ". " + "\n" +
                    "ListaControladores[controlador_Indice].Ult_Credencial_Leida: " + ListaControladores[controlador_Indice].Ult_Credencial_Leida + ". " + "\n" +
                    "Id_Cliente: " + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Id_Cliente.ToString() + ". " + "\n" +
                    "Mensaje: " + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje + ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Mensaje + ". " + "\n";
                    
                MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", ListaControladores[controlador_Indice].Id_Acceso, ObjEntidadConfigApp);
                }
                MessageBox.Show(MensajeError, "ERROR. Clase: fmrCleverIntelekSCA2");
            }
        }
        /// <summary>
        /// Busca el indice del controlador cuyo Handle coincide con h_link y deja el detalle de la busqueda en el log.
        /// </summary>
        /// <param name="h_link"></param>
        /// <returns>Indice del controlador o -1 si no se encontró</returns>
        private int TryMatchHandle(nuint h_link)
        {
            // Called for every read, so each read writes one log line listing every controller up
            // to the match. Example: stored handles 0, 5 and 7 and h_link 7 give index 2, with
            // three controllers in the line and "MATCH" on the last.
            string logMsg = $"[TryMatchHandle] Intentando encontrar controlador con h_link: {h_link} (UInt64: {((UIntPtr)h_link).ToUInt64()})\n";
            logMsg += $"[TryMatchHandle] Lista de Controladores ({ListaControladores.Count}):\n";

            for (int i = 0; i < ListaControladores.Count; i++)
            {
                var ctrl = ListaControladores[i];
                uint handleEval = ctrl.Handle;

                logMsg += $"Index: {i} | Id_Controlador: {ctrl.Id_Controlador} | IP: {ctrl.Intelek_IP} | Serie: {ctrl.Nro_Serie} | Handle guardado: {handleEval}";
                // h_link is compared as 32 bits with the stored uint handle; the first equal
                // handle wins.
                if (handleEval == ((UIntPtr)h_link).ToUInt32())
                {
                    logMsg += $" <== MATCH\n";
                    // Newlines are replaced with " | " so the whole scan is written as a single
                    // log line.
                    ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, logMsg.Replace("\n", " | "));
                    return i;
                }
                else
                {
                    logMsg += "\n";
                }
            }

            logMsg += $"[TryMatchHandle] No se encontró ningún controlador que coincida con el h_link recibido.\n";
            logMsg += $"[TryMatchHandle] Comparando Handle: h_link = {h_link}, UInt64 = {((UIntPtr)h_link).ToUInt64()}\n";
            ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, logMsg.Replace("\n", " | "));
            // -1 makes the read callback return without answering the board.
            return -1;
        }
            
        /// <summary>
        /// Called when a link's status changes. For every cause the controller is marked
        /// unreachable and stamped with the time as "dd/MM/yy HH:mm:ss" in the list; the grid shows
        /// it only when cargarListaControladores runs again. Critical causes are logged, POSTed
        /// with "ER" when MetodoComunicacion is 1, and end the application; cause 3 is logged as a
        /// warning with "IN".
        /// </summary>
        public void EventoConexion(nuint args, uint h_link,
           [MarshalAs(UnmanagedType.U4)][In] uint cause)
        {
            Respuestas ObjRespuesta = new Respuestas();
            // Find returns the first controller whose handle matches h_link; its fields fill the
            // log message below.
            ObjPlacaIntelektron = ListaControladores.Find(x => x.Handle == h_link);
            
            ListaControladores.Find(x => x.Handle == h_link).Flag_HayPing = false;
            ListaControladores.Find(x => x.Handle == h_link).Fecha_Conexion_Perdida = DateTime.Now.ToString("dd/MM/yy HH:mm:ss");

            MensajeError = "Procedimiento: EventoConexion. " + "\n" +
                "PC Host: " + Environment.MachineName + ". " + "\n" +
                "Detalle: (" + cause.ToString() + ") " + ObjRespuesta.ResultadoConexion(cause) + "\n" +
                "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + "\n" +
                "h_link: " + h_link.ToString() + ". " + "\n" +
                "src_node: " + ObjPlacaIntelektron.Intelek_NroNodo.ToString() + ". " + "\n" +
                "Id_Controlador: " + ObjPlacaIntelektron.Id_Controlador.ToString() + ". " + "\n" +
                "IP: " + ObjPlacaIntelektron.Intelek_IP + ". " + "\n" +
                "Nro. Serie: " + ObjPlacaIntelektron.Nro_Serie + ". " + "\n" +
                "ModoOperacion: " + ModoOperacion + ". " + "\n";

            MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

            if (EsErrorCritico(cause))
            {
                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", ObjPlacaIntelektron.Id_Acceso, ObjEntidadConfigApp);
                }

                // Application.Exit raises FormClosing, so autoDesinicializacion still turns relays
                // off and closes the links before the process ends.
                Application.Exit();
            }
            else
            {
                // Non-critical causes are logged with an "ADVERTENCIA: " prefix and the
                // application keeps running.
                string MensajeLog = "ADVERTENCIA: " + MensajeErrorSinSaltoLinea;
                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeLog);

                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeLog, "IN", ObjPlacaIntelektron.Id_Acceso, ObjEntidadConfigApp);
                }
            }
        }
        /// <summary>
        /// Decides between exit and warning in EventoConexion; only cause 3 returns false, so any
        /// new or unknown cause ends the application.
        /// </summary>
        private bool EsErrorCritico(uint cause)
        {
            return cause switch
            {
                3 => false,  // 3 = [Status] Device was found
                _ => true   // Todo lo demás lo consideramos crítico por defecto
            };
        }
        /// <summary>
        /// Completes anti-passback registration. When an input changes (event_code 1) on a
        /// controller with Flag_AntiPassBack whose last verdict was enabled, and its last read was
        /// at most 11 seconds ago, RegistrarAccesoPOST registers the stored record. Example: a read
        /// at 10:00:00 and an input change at 10:00:08 give 8 s and register; at 10:00:12, 12 s,
        /// nothing is sent.
        /// </summary>
        public void EventoEntradaAuxiliar(
            nuint args,
            uint h_link,
            ushort src_node,
            ref Estructuras.EventoEntradaAuxiliar user_info)
        {
            int controlador_Indice = -1;
            try
            {
                // Unlike the read callback, this finds the controller by handle directly and
                // without logging; an unknown handle returns at once.
                controlador_Indice = ListaControladores.FindIndex(x => x.Handle == h_link);
                if (controlador_Indice == -1)
                {
                    return;
                }
                // input_id is read but does not take part in the decision below; only event_code,
                // the time window and the stored verdict do.
                byte input_id = user_info.input_id;                // Especifica cual de las entradas auxiliares es la que dispara el evento.
                // 0x00: Entrada Auxiliar 1 – CS) 
                // 0x01: Entrada Auxiliar 2 – Bypass 
                // 0x02: Entrada Auxiliar 3 – Anulación de Alarma 
                // 0x03: Entrada Auxiliar 4 – Anulación de Alarma 
                // 0x04: Entrada Auxiliar 5 – Anulación de Alarma 
                // 0x05: Entrada Auxiliar 6 - Supervisión de Alarma
                // 0x06: Entrada Auxiliar 7 - Supervisión de Alarma

                byte event_code = user_info.event_code;            // Código 1 = Input Status Changes
                
                TimeSpan ts = DateTime.Now.Subtract(ListaControladores[controlador_Indice].Ult_Credencial_Leida_Fecha);
                if (event_code == 1 && ts.TotalSeconds <= 11 && ListaControladores[controlador_Indice].Flag_AntiPassBack == true && ListaControladores[controlador_Indice].Ult_Respuesta_Acceso_Recibida.Flag_Habilitado == 1)
                {
                    // Lanza un Hilo y se queda esperando esos milisegundos como máximo para recibir la resupuesta con esta sentencia ".Join(miliSegundos)"
                    ThreadStart delegado = new ThreadStart(() => ObjLogicaCleverSCA.RegistrarAccesoPOST(ListaControladores[controlador_Indice].Ult_Registro_Acceso_Leido, ObjEntidadConfigApp));
                    // The response of this POST is discarded; the thread is waited on for 1000 ms.
                    Thread trd = new Thread(delegado);
                    trd.Start();
                    // Si el Hilo de la clase CleverSCA no respondio en 1 segundo, murio, esta trancado y le doy la oportunidad de resolver por si mismo
                    if (!trd.Join(1000))
                    {
                        trd.Abort();
                        return;
                    }
                }                
            }
            catch (Exception ex)
            {
                // Errors here are logged, POSTed when MetodoComunicacion is 1, and shown in a
                // message box.
                MensajeError = "Procedimiento: EventoEntradaAuxiliar. " + "\n" +
                "PC Host: " + Environment.MachineName + ". " + "\n" +
                "Detalle: " + ex.Message + ". " + "\n" +
                "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". " + "\n" +
                "h_link: " + h_link.ToString() + ". " + "\n" +
                "src_node: " + src_node.ToString() + ". " + "\n" +
                "Id_Controlador: " + ListaControladores[controlador_Indice].Id_Controlador.ToString() + ". " + "\n" +
                "IP: " + ListaControladores[controlador_Indice].Intelek_IP + ". " + "\n" +
                "Nro. Serie: " + ListaControladores[controlador_Indice].Nro_Serie + ". " + "\n" +
                "user_info.input_id: " + user_info.input_id.ToString() + ". " + "\n";

                MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

                ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", ListaControladores[controlador_Indice].Id_Acceso, ObjEntidadConfigApp);
                }

                MessageBox.Show(MensajeError, "ERROR. Clase: fmrCleverIntelekSCA2");
            }
        }

        #endregion

        /// <summary>
        /// The message box blocks until acknowledged, then every connected board is reset, then
        /// Close runs FormClosing, which still sends relays-off and closes the links on the reset
        /// boards.
        /// </summary>
        private void btnResetearDispositivo_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Se resetearan las placas y luego se cerrará la aplicación, aguarde al menos 30 segundos antes de volver a abrirla");
            resetearDispositivos();
            this.Close();
        }

        /// <summary>
        /// The form has no control box, so this button is the visible way to close it; Close runs
        /// FormClosing and with it the shutdown sequence.
        /// </summary>
        private void btnCerrar_Click(object sender, EventArgs e)
        {
            this.Close();
        }        

        /// <summary>
        /// Runs the shutdown for every close and never cancels it.
        /// </summary>
        private void frmCleverIntelekSCA_FormClosing(object sender, FormClosingEventArgs e)
        {
            autoDesinicializacion();
        }

        /// <summary>
        /// Sync started by button. The flag keeps the timer out and makes the read callback drop
        /// reads until it is cleared. Controller ids go as a comma list with a trailing comma, e.g.
        /// "3,7,12,". On any exception the turnstiles are unblocked and the flag is cleared, as in
        /// the timer's sync.
        /// </summary>
        private void btnSincNovedadesLB_Click(object sender, EventArgs e)
        {
            string Controladores = "";
            List<Listas_Blancas_Novedades> Listas_Blancas_Novedades = new List<Listas_Blancas_Novedades>();
            try
            {
                // A second press during a sync does nothing, since the flag is still set.
                if (Flag_En_Proceso_Sincronizacion == false)
                {
                    Flag_En_Proceso_Sincronizacion = true;
                    foreach (var objEntidadPlacaIntelektron in ListaControladores)
                    {
                        Controladores = Controladores + objEntidadPlacaIntelektron.Id_Controlador.ToString() + ",";
                    }
                    Listas_Blancas_Novedades = ObjLogicaCleverSCA.DescargarNovedadesPOST(ObjEntidadConfigApp, Controladores);

                    if (Listas_Blancas_Novedades.Count > 0)
                    {
                        // Turnstiles are blocked only when there are changes, but
                        // desbloquearMolinetes runs after the loop even when there were none.
                        bloquearMolinetes();

                        foreach (var objEntidadNovedad in Listas_Blancas_Novedades)
                        {
                            CD_Controladores objControlador = new CD_Controladores();
                            // The controller is found by the change's Id_Controlador; the old user
                            // is deleted and the new one added only on that board, while
                            // fingerprint deletes and uploads go to every connected board.
                            objControlador = ListaControladores.Find(x => x.Id_Controlador == objEntidadNovedad.Id_Controlador);
                            Estructuras.Usuario Usuario;
                            Usuario = new Estructuras.Usuario();
                            // Credential texts must be numeric; Convert.ToUInt32 throws otherwise,
                            // and the catch unblocks the turnstiles and clears the flag, leaving
                            // the remaining changes unprocessed.
                            Usuario.access_id = Convert.ToUInt32(objEntidadNovedad.Credencial_Nro_Anterior);
                            Usuario.user_name = objEntidadNovedad.Razon_Social;

                            borrarUsuario(Usuario, objControlador.Handle, objControlador.Intelek_NroNodo);

                            if (ObjEntidadConfigApp.UtilizaLectorHuella == true)
                            {
                                borraHuellaLector(Usuario.access_id);
                            }

                            #region "Acanar el acceso contra la API"

                            // Acomodar el registro para enviar al Servidor
                            AccesoCleverSCA ObjEntidadAccesCleverSCA = new AccesoCleverSCA();
                            RespuestaCleverSCA ObjEntidadRespuestaCleverSCA = new RespuestaCleverSCA();

                            ObjEntidadAccesCleverSCA.Id_Controlador = objEntidadNovedad.Id_Controlador;
                            ObjEntidadAccesCleverSCA.TipoAcceso = 'E';
                            ObjEntidadAccesCleverSCA.Fecha = DateTime.Now;
                            // The check sends the new credential as Tag, entry direction, the
                            // current time and a fixed FechaEvento of 1900-01-01.
                            ObjEntidadAccesCleverSCA.FechaEvento = Convert.ToDateTime("1900-01-01");
                            ObjEntidadAccesCleverSCA.Tag = objEntidadNovedad.Credencial_Nro;

                            ObjEntidadRespuestaCleverSCA = ObjLogicaCleverSCA.RegistrarAcceso_SinGrabadoPOST(ObjEntidadAccesCleverSCA, ObjEntidadConfigApp);

                            #endregion

                            // Only an enabled credential is added back; a refused one stays
                            // deleted from the board.
                            if (ObjEntidadRespuestaCleverSCA.Flag_Habilitado == 1)
                            {
                                // Padding only here; agregarUsuario cuts the message to 16
                                // characters.
                                Usuario.user_msg = ObjEntidadRespuestaCleverSCA.Mensaje;
                                Usuario.user_msg = Usuario.user_msg.PadRight(16, '_');
                                Usuario.access_id = Convert.ToUInt32(objEntidadNovedad.Credencial_Nro);

                                // user_name carries Razon_Social from the change.
                                agregarUsuario(Usuario, Usuario.user_name, objControlador.Handle, objControlador.Intelek_NroNodo);

                                if (ObjEntidadConfigApp.UtilizaLectorHuella == true)
                                {
                                    if (objEntidadNovedad.Flag_Tiene_Huella > 0)
                                    {
                                        List<Clientes_HD> Clientes_HD = new List<Clientes_HD>();
                                        Clientes_HD = ObjLogicaCleverSCA.Descargar_Clientes_HuellasPOST(ObjEntidadConfigApp, objEntidadNovedad.Id_Cliente, objEntidadNovedad.Credencial_Nro);
                                        foreach (var objEntidadClientes_HD in Clientes_HD)
                                        {
                                            subeHuellaALector(Convert.ToUInt32(objEntidadClientes_HD.Credencial_Nro), objEntidadClientes_HD.Nro, objEntidadClientes_HD.Huella);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    desbloquearMolinetes();
                    // The flag is cleared only after this box is closed, so while it is open the
                    // timer ticks skip and reads are still dropped.
                    MessageBox.Show("Finalizó la sincronización de las novedades");
                    Flag_En_Proceso_Sincronizacion = false;
                }
            }
            catch (Exception ex)
            {
                desbloquearMolinetes();
                Flag_En_Proceso_Sincronizacion = false;
                MessageBox.Show("ERROR. Ventana: frmCleverIntelekSCA2. Método: btnSincNovedadesLB_Click. Detalle: " + ex.Message);
            }            
        }

        /// <summary>
        /// Same steps as the button sync, without the final message box. It runs on the UI thread;
        /// the flag stops a tick from starting while a button sync is still running or its message
        /// box is open.
        /// </summary>
        public void Delegado_timerNovedades(object sender, EventArgs e)
        {
            string Controladores = "";
            List<Listas_Blancas_Novedades> Listas_Blancas_Novedades = new List<Listas_Blancas_Novedades>();

            try
            {
                if (Flag_En_Proceso_Sincronizacion == false)
                {
                    Flag_En_Proceso_Sincronizacion = true;
                    foreach (var objEntidadPlacaIntelektron in ListaControladores)
                    {
                        Controladores = Controladores + objEntidadPlacaIntelektron.Id_Controlador.ToString() + ",";
                    }
                    // The download runs on the UI thread, so the window does not repaint until it
                    // returns.
                    Listas_Blancas_Novedades = ObjLogicaCleverSCA.DescargarNovedadesPOST(ObjEntidadConfigApp, Controladores);

                    if (Listas_Blancas_Novedades.Count > 0)
                    {
                        bloquearMolinetes();
                        foreach (var objEntidadNovedad in Listas_Blancas_Novedades)
                        {
                            CD_Controladores objControlador = new CD_Controladores();
                            objControlador = ListaControladores.Find(x => x.Id_Controlador == objEntidadNovedad.Id_Controlador);
                            Estructuras.Usuario Usuario;
                            Usuario = new Estructuras.Usuario();
                            // The previous credential is deleted and the current one added, as the button does.
                            Usuario.access_id = Convert.ToUInt32(objEntidadNovedad.Credencial_Nro_Anterior);
                            Usuario.user_name = objEntidadNovedad.Razon_Social;

                            borrarUsuario(Usuario, objControlador.Handle, objControlador.Intelek_NroNodo);

                            if (ObjEntidadConfigApp.UtilizaLectorHuella == true)
                            {
                                borraHuellaLector(Usuario.access_id);
                            }

                            #region "Acanar el acceso contra la API"

                            // Acomodar el registro para enviar al Servidor
                            AccesoCleverSCA ObjEntidadAccesCleverSCA = new AccesoCleverSCA();
                            RespuestaCleverSCA ObjEntidadRespuestaCleverSCA = new RespuestaCleverSCA();

                            ObjEntidadAccesCleverSCA.Id_Controlador = objEntidadNovedad.Id_Controlador;
                            ObjEntidadAccesCleverSCA.TipoAcceso = 'E';
                            ObjEntidadAccesCleverSCA.Fecha = DateTime.Now;
                            ObjEntidadAccesCleverSCA.FechaEvento = Convert.ToDateTime("1900-01-01");
                            ObjEntidadAccesCleverSCA.Tag = objEntidadNovedad.Credencial_Nro;

                            ObjEntidadRespuestaCleverSCA = ObjLogicaCleverSCA.RegistrarAcceso_SinGrabadoPOST(ObjEntidadAccesCleverSCA, ObjEntidadConfigApp);

                            #endregion

                            if (ObjEntidadRespuestaCleverSCA.Flag_Habilitado == 1)
                            {
                                Usuario.user_msg = ObjEntidadRespuestaCleverSCA.Mensaje;
                                Usuario.user_msg = Usuario.user_msg.PadRight(16, '_');

                                Usuario.access_id = Convert.ToUInt32(objEntidadNovedad.Credencial_Nro);
                                agregarUsuario(Usuario, Usuario.user_name, objControlador.Handle, objControlador.Intelek_NroNodo);

                                if (ObjEntidadConfigApp.UtilizaLectorHuella == true)
                                {
                                    if (objEntidadNovedad.Flag_Tiene_Huella > 0)
                                    {
                                        List<Clientes_HD> Clientes_HD = new List<Clientes_HD>();
                                        Clientes_HD = ObjLogicaCleverSCA.Descargar_Clientes_HuellasPOST(ObjEntidadConfigApp, objEntidadNovedad.Id_Cliente, objEntidadNovedad.Credencial_Nro);
                                        foreach (var objEntidadClientes_HD in Clientes_HD)
                                        {
                                            subeHuellaALector(Convert.ToUInt32(objEntidadClientes_HD.Credencial_Nro), objEntidadClientes_HD.Nro, objEntidadClientes_HD.Huella);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    desbloquearMolinetes();
                    Flag_En_Proceso_Sincronizacion = false;
                }
            }
            catch (Exception ex)
            {
                desbloquearMolinetes();
                Flag_En_Proceso_Sincronizacion = false;
                MessageBox.Show("ERROR. Ventana: frmCleverIntelekSCA2. Método: Delegado_timerNovedades. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// The loop only makes the body run once when the grid has rows: it reads the selected row,
        /// not the iterated one, and breaks after the first pass; with no selection it passes every
        /// row without doing anything. Values come from grid cells, so a board whose Handle cell
        /// shows 0 gets the warning instead of a pulse.
        /// </summary>
        private void btnRelay1_Click(object sender, EventArgs e)
        {
            foreach(DataGridViewRow objEntidadPlacaIntelektron in dgvControladores.Rows)
            {
                if (dgvControladores.SelectedRows.Count == 1)
                {
                    ushort NroNodo = Convert.ToUInt16(dgvControladores.SelectedRows[0].Cells["dgvControladores_NroNodo"].EditedFormattedValue);
                    uint Handle = Convert.ToUInt32(dgvControladores.SelectedRows[0].Cells["dgvControladores_Handle"].EditedFormattedValue);
                    if (Handle != 0)
                    {
                        pulsoRelay(Handle, NroNodo, 1);
                    }
                    else
                    {
                        MessageBox.Show("El controlador seleccionado no tiene conexión para realizar esta petición");
                    }
                    break;
                    
                }                
            }
        }
        /// <summary>
        /// Same as btnRelay1_Click, pulsing relay 2 of the selected controller.
        /// </summary>
        private void btnRelay2_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow objEntidadPlacaIntelektron in dgvControladores.Rows)
            {
                if (dgvControladores.SelectedRows.Count == 1)
                {
                    ushort NroNodo = Convert.ToUInt16(dgvControladores.SelectedRows[0].Cells["dgvControladores_NroNodo"].EditedFormattedValue);
                    uint Handle = Convert.ToUInt32(dgvControladores.SelectedRows[0].Cells["dgvControladores_Handle"].EditedFormattedValue);
                    if (Handle != 0)
                    {
                        pulsoRelay(Handle, NroNodo, 2);
                    }
                    else
                    {
                        MessageBox.Show("El controlador seleccionado no tiene conexión para realizar esta petición");
                    }
                    break;

                }
            }
        }

        /// <summary>
        /// The selected access row only decides whether anything happens; relay 1 is then pulsed on
        /// every controller in ListaControladores with a nonzero handle, whatever access it belongs
        /// to.
        /// </summary>
        private void btnAcceso_Relay1_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow objEntidadPlacaIntelektron in dgvAccesos.Rows)
            {
                if (dgvAccesos.SelectedRows.Count == 1)
                {
                    
                    foreach (var objEntidadControladores in ListaControladores)
                    {
                        ushort NroNodo = objEntidadControladores.Intelek_NroNodo;
                        uint Handle = objEntidadControladores.Handle;
                        if (Handle != 0)
                        {
                            pulsoRelay(Handle, NroNodo, 1);
                        }
                    }                    
                    break;
                }
            }
        }

        /// <summary>
        /// Same as btnAcceso_Relay1_Click for relay 2: every connected controller is pulsed once a
        /// single access row is selected.
        /// </summary>
        private void btnAcceso_Relay2_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow objEntidadPlacaIntelektron in dgvAccesos.Rows)
            {
                if (dgvAccesos.SelectedRows.Count == 1)
                {

                    foreach (var objEntidadControladores in ListaControladores)
                    {
                        ushort NroNodo = objEntidadControladores.Intelek_NroNodo;
                        uint Handle = objEntidadControladores.Handle;
                        if (Handle != 0)
                        {
                            pulsoRelay(Handle, NroNodo, 2);
                        }
                    }
                    break;
                }
            }
        }
        #endregion

        #region "Declara las librerias para poder utilizar con VISUAL BASIC las funciones del API"

        // 
        // Library Keepalive (SUPERVISION) (libitkcom.dll)
        //  

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_set_keepalive(UInt32 timeout, UInt32 retry, UInt32 dest_node);

        // 
        // Library Definitions (VARIOS) (libitkcom.dll)
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_init(string log_fname, UInt32 log_level);

        // 
        // Connection and Configuration Functions (CONEXION DE LA PLACA INTELEKTRON) (libitkcom.dll)
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_open(
            ref UInt32 error_code,
            UInt16 source_node,
            SByte packet_protocol,
            String conn_string,
            UInt32 timeout,
            nuint callback_args,
            [MarshalAs(UnmanagedType.FunctionPtr)]
            [Out] Callback_EventoControlador callback_user,
            [MarshalAs(UnmanagedType.FunctionPtr)]
            [Out] Callback_Input callback_aux_input,
            [MarshalAs(UnmanagedType.FunctionPtr)]
            [Out] Callback_Conexion callback_conn);

        /// <summary>
        /// Receive timeout for one link; configurarTimeOutRecepcion calls it with each controller's
        /// own value.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_set_rcv_timeout(UInt32 h_link, UInt32 timeout);

        /// <summary>
        /// Send timeout for one link; configurarTimeOutEnvio calls it with each controller's own
        /// value.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_set_snd_timeout(UInt32 h_link, UInt32 timeout);

        // 
        // Display Functions (VISUALIZA MENSAJES EN LA PANTALLA UDPL)
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_display_msg(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 count,
            [MarshalAs(UnmanagedType.LPArray), In] Estructuras.ITK_DSP_MSG_INFO[] dsp_msg,
            UInt32 timer,
            ref UInt16 shows);

        // 
        // Device Control Functions (CONTROL EL DISPOSITIVO (NODO))
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_rele_control(UInt32 h_link, UInt16 dest_node, byte rele_id, byte time_mode);

        /// <summary>
        /// The date structure is passed by ref; configurarHoraLector reuses one converted value for
        /// every board.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_set_time(UInt32 h_link, UInt16 dest_node, ref Estructuras.Fecha date_time);

        /// <summary>
        /// The reply is marshalled as an ANSI string into the caller's StringBuilder, whose
        /// capacity (256 in obtenerCantUsuariosMemoria) bounds the text returned.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_get_info(
            UInt32 h_link,
            UInt16 dest_node,
            String request,
            [Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder answer);

        // 
        // Event Functions 
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_answer_user_event(UInt32 h_link, UInt16 dest_node, ref Estructuras.RespuestaEventoUsuario answ_ev_user);

        // 
        // Close and Finaliza Services
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_close(UInt32 h_link);

        /// <summary>
        /// Called once during shutdown, after every open link has been closed.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_uninit();

        // 
        // Administration Functions (ADMNISTRA LOS USUARIOS AGREGA O BORRA USUARIOS)
        // 

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_add_user(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 record_index,
            UInt16 records_to_add,
            [MarshalAs(UnmanagedType.LPArray), In] Estructuras.Usuario[] user_info,
            ref UInt32 records_added);

        /// <summary>
        /// Unlike itk_add_user, which takes an array, this takes a single record by ref; the
        /// callers set only access_id and mask_fields.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_del_user(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 record_index,
            UInt16 records_to_delete,
            ref Estructuras.Usuario user_info,
            ref UInt32 records_deleted);

        /// <summary>
        /// Reads one numeric setting into num_val; the counterpart of itk_set_num_cfg.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_get_num_cfg(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 num_size,
            UInt32 num_id,
            ref UInt32 num_val);

        /// <summary>
        /// In the callers here num_size carries the config sheet id 1, named id_file in the reader
        /// methods.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_set_num_cfg(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 num_size,
            UInt32 num_id,
            UInt32 num_val);

        /// <summary>
        /// Used by resetearDispositivos with device and sub id 0.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_reset_node(UInt32 h_link, UInt16 dest_node, UInt32 device_id, UInt32 sub_id);

        /// <summary>
        /// template_data is marshalled as a byte array and template_size must give its length, as
        /// subeHuellaALector does.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_write_template(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 sensor_id,
            UInt32 access_id,
            Byte template_id,
            [MarshalAs(UnmanagedType.LPArray), In] byte[] template_data,
            UInt32 template_size);

        /// <summary>
        /// Deletes one template slot for an access id on one sensor; borraHuellaLector always
        /// passes slot 10 and sensor 0.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_del_template(
            UInt32 h_link,
            UInt16 dest_node,
            UInt16 sensor_id,
            UInt32 access_id,
            byte template_id);

        /// <summary>
        /// cause_id 2 blocks and 0 releases, as used by the bloquear and desbloquear methods.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_block_node(UInt32 h_link, UInt16 dest_node, UInt16 cause_id);

        /// <summary>
        /// Clears a whole table on one node; borrarTodosUsuarios passes table 0.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_flush_table(UInt32 h_link, UInt16 dest_node, byte table_id);

        /// <summary>
        /// Clears every template of one sensor on one node; borrarTodosTemplates passes sensor 0.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern UInt32 itk_flush_templates(UInt32 h_link, UInt16 dest_node, UInt16 sensor_id);
        #endregion
    }
}
