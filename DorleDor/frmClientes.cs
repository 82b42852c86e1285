/*
 * Shows the client list in a grid, can load those clients onto access-control boards through a
 * native library, and can wipe the users and fingerprint templates stored on the boards. The form
 * runs in two modes. Built with no arguments, it reads app settings, loads controllers from the
 * logic layer, opens one link per board, configures each board, and tears all of that down on
 * close. Built with an existing link handle and node, it skips that setup and leaves the link open
 * when closed. Most helpers loop over the shared board list and make one native call per board,
 * while the upload button sends grid rows in batches of five through the single handle field.
 */
using CapaEntidades_PELLEREN;
using CapaLogica_PELLEREN;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Clientes = CapaLogica_PELLEREN.Clientes;

namespace DorleDor
{
    public partial class frmClientes : Form
    {
        #region |Librerias externas|
        /// <summary>
        /// Callback signatures the native open call can take for user events, auxiliary inputs and
        /// connection changes; this form passes null for all three, so none of them is invoked from
        /// here.
        /// </summary>
        public delegate void user_callback(UIntPtr args, uint h_link, ushort src_node, ref Estructuras.EventoUsuario user_info);
        public delegate void input_callback(UIntPtr args, uint h_link, ushort src_node, ref Estructuras.EventoEntradaAuxiliar user_info);
        public delegate void conn_callback(UIntPtr args, uint h_link, uint cause);

        /// <summary>
        /// Native entry points. Each one returns a uint status code, which callers in this class
        /// keep in locals named ret or error. SetLastError makes the runtime save the native
        /// last-error value after each call.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_keepalive(uint timeout, uint retry, uint dest_node);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_init([MarshalAs(UnmanagedType.LPStr)] string log_fname, uint log_level);

        /// <summary>
        /// Opens a link to one board from a host:port string and returns its handle, with the
        /// library's error value written to error_code; autoInicializacion treats a nonzero handle
        /// as an open link.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_open(ref uint error_code, ushort source_node, sbyte packet_protocol, [MarshalAs(UnmanagedType.LPStr)] string conn_string, uint timeout, UIntPtr callback_args, [Out][MarshalAs(UnmanagedType.FunctionPtr)] user_callback callback_user, [Out][MarshalAs(UnmanagedType.FunctionPtr)] input_callback callback_aux_input, [Out][MarshalAs(UnmanagedType.FunctionPtr)] conn_callback callback_conn);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_rcv_timeout(uint h_link, uint timeout);

        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_snd_timeout(uint h_link, uint timeout);

        /// <summary>
        /// count says how many entries of dsp_msg the call reads; the message helpers always build
        /// two entries and take count from the array length.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_display_msg(uint h_link, ushort dest_node, ushort count, [MarshalAs(UnmanagedType.LPArray)][In] Estructuras.ITK_DSP_MSG_INFO[] dsp_msg, uint timer, ref ushort shows);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_rele_control(uint h_link, ushort dest_node, byte rele_id, byte time_mode);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_time(uint h_link, ushort dest_node, ref Estructuras.Fecha date_time);
        /// <summary>
        /// Writes the reply to a text request into the caller's StringBuilder; the callers here
        /// size it at 256 characters and strip a "name=" prefix from the reply before using it.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_get_info(uint h_link, ushort dest_node, [MarshalAs(UnmanagedType.LPStr)] string request, [MarshalAs(UnmanagedType.LPStr), Out] StringBuilder answer);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_close(uint h_link);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_uninit();
        /// <summary>
        /// The number of records is passed separately from the array length, so callers hand over a
        /// ten-slot array and set records_to_add to the slots they filled.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_add_user(uint h_link, ushort dest_node, ushort record_index, ushort records_to_add, [MarshalAs(UnmanagedType.LPArray), In] Estructuras.Usuario[] user_info, ref uint records_added);
        /// <summary>
        /// Callers pass table 0 here and sensor 0 to the template flush below.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_table(uint h_link, ushort dest_node, byte table_id);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_flush_templates(uint h_link, ushort dest_node, ushort sensor_id);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_block_node(uint h_link, ushort dest_node, ushort cause_id);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_del_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id);
        /// <summary>
        /// Takes a single record by ref; borrarUsuario fills only its access_id and mask.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_del_user(uint h_link, ushort dest_node, ushort record_index, ushort records_to_delete, ref Estructuras.Usuario user_info, ref uint records_deleted);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_reset_node(uint h_link, ushort dest_node, uint device_id, uint sub_id);
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_set_num_cfg(uint h_link, ushort dest_node, ushort num_size, uint num_id, uint num_val);
        /// <summary>
        /// template_size travels separately from the byte array; subeHuellaALector derives it from
        /// the array length.
        /// </summary>
        [DllImport("libitkcom.dll", SetLastError = true)]
        public static extern uint itk_write_template(uint h_link, ushort dest_node, ushort sensor_id, uint access_id, byte template_id, [MarshalAs(UnmanagedType.LPArray), In] byte[] template_data, uint template_size);
        #endregion
        /// <summary>
        /// Filled by cargarAccesos in the parameterless mode; if that load throws, it keeps this
        /// empty list.
        /// </summary>
        private List<CapaEntidades_PELLEREN.CD_Accesos> Lista_Accesos = new List<CapaEntidades_PELLEREN.CD_Accesos>();
        /// <summary>
        /// Controllers loaded at startup; Load turns each one into an entry of the board list.
        /// </summary>
        private List<CapaEntidades_PELLEREN.CD_Controladores> Lista_Controladores = new List<CapaEntidades_PELLEREN.CD_Controladores>();
        /// <summary>
        /// Board list shared by every per-board helper: IP, node, serial and controller id come
        /// from the controllers, and Handle comes from abrirConexion. It stays empty when the form
        /// is given a handle, so the per-board loops then reach no board.
        /// </summary>
        private List<PlacaIntelektron> ListaPlacasIntelektron = new List<PlacaIntelektron>();
        /// <summary>
        /// Opened once per form from the executable's own config file; cargarConfiguraciones reads
        /// every setting from it.
        /// </summary>
        System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        /// <summary>
        /// Settings snapshot used by the library, connection and display helpers; any field after
        /// the point where cargarConfiguraciones fails keeps its default.
        /// </summary>
        private ConfiguracionesApp ObjEntidadConfigApp = new ConfiguracionesApp();
        /// <summary>
        /// Replaced by obtenerNroSerie with the controller found for a board's serial number.
        /// </summary>
        private Controlador ObjEntidadControlador = new Controlador();
        private Respuestas ObjEntidadRespuesta = new Respuestas();

        /// <summary>
        /// Nonzero means links are open. In the parameterless mode it ends up holding the value
        /// returned by the last itk_open call, and the upload button sends every batch through it.
        /// </summary>
        private uint HandleEquipoConectado;
        /// <summary>
        /// Node the upload button addresses; only the second constructor sets it, so it is 0 in the
        /// parameterless mode.
        /// </summary>
        private ushort PlacaIntelektronNroNodo;
        /// <summary>
        /// True only when this form opens the links itself, so closing the form also tears them
        /// down.
        /// </summary>
        private Boolean FlagDesinicializarAlSalir;

        #region "Constructores"
        /// <summary>
        /// Standalone mode: no link exists yet, so Load opens and configures the boards and Cerrar
        /// closes them again.
        /// </summary>
        public frmClientes()
        {
            HandleEquipoConectado = 0;
            FlagDesinicializarAlSalir = true;
            InitializeComponent();
        }

        /// <summary>
        /// Embedded mode: reuses a link the caller already opened. Load skips all board setup
        /// because the handle is nonzero, and Cerrar leaves the link and the library alive for the
        /// caller.
        /// </summary>
        public frmClientes(uint pHandleEquipoConectado, ushort pPlacaIntelektronNroNodo)
        {
            HandleEquipoConectado = pHandleEquipoConectado;
            PlacaIntelektronNroNodo = pPlacaIntelektronNroNodo;
            FlagDesinicializarAlSalir = false;
            InitializeComponent();
        }
        #endregion

        #region |Funciones Propias|
        /// <summary>
        /// Settings must load first: the controller and access queries both receive
        /// ObjEntidadConfigApp, and autoInicializacion reads timeouts, port and log settings from
        /// it.
        /// </summary>
        private void frmClientes_Load(object sender, EventArgs e)
        {
            this.Text = Application.ProductName + " - Importador de Datos - " + Application.ProductVersion;
            cargarConfiguraciones();
            cargarClientes();

            // When the caller passes in a handle, everything below is skipped; the grid above is
            // still filled.
            if (HandleEquipoConectado == 0)
            {
                // This PC's controllers are the boards this form links to.
                cargarAccesos();
                cargarControladores();
                // One entry per controller; Handle stays unset until abrirConexion fills it.
                foreach (var controlador in Lista_Controladores)
                {
                    ListaPlacasIntelektron.Add(new PlacaIntelektron { Ip = controlador.Intelek_IP, NroNodo = controlador.Intelek_NroNodo, NroSerie = controlador.Nro_Serie, Id_Controlador = controlador.Id_Controlador });
                }
                autoInicializacion();
            }
        }

        /// <summary>
        /// Binds the grid directly to what the logic layer returns. The upload button reads the
        /// name from column 1 and the access id from column 3 by position, so reordering the source
        /// columns changes what gets sent.
        /// </summary>
        private void cargarClientes()
        {
            Clientes ObjLogicaClientes = new Clientes();
            dgvClientes.DataSource = ObjLogicaClientes.TraerTodo();
        }

        /// <summary>
        /// Reads each app setting by key into ObjEntidadConfigApp. A missing key makes the indexer
        /// return null and .Value throw, and a bad number makes Convert throw. Either case stops
        /// the whole block at that key, shows the message and leaves every later setting at its
        /// default.
        /// </summary>
        private void cargarConfiguraciones()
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
                // Only the integer 1 turns the display flag on; 0 or 2 turn it off, and a
                // non-numeric value throws.
                if (Convert.ToInt32(config.AppSettings.Settings["FlagMuestraMensajesDisplay"].Value) == 1)
                {
                    ObjEntidadConfigApp.FlagMuestraMsjDisplay = true;
                }
                else { ObjEntidadConfigApp.FlagMuestraMsjDisplay = false; }

                ObjEntidadConfigApp.ModoOperacion = config.AppSettings.Settings["ModoOperacion"].Value;
                ObjEntidadConfigApp.MolineteRelayConfig = Convert.ToInt32(config.AppSettings.Settings["MolineteRelayConfig"].Value);
                // Exact, case-sensitive match: only "S" enables event mode, so "s" leaves it off.
                if (config.AppSettings.Settings["ModoEvento"].Value == "S")
                {
                    ObjEntidadConfigApp.ModoEvento = true;
                }
                else { ObjEntidadConfigApp.ModoEvento = false; }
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
                else { ObjEntidadConfigApp.CargaListaBlancaModoOnline = false; }

                // One port for all boards; abrirConexion appends it to each board's IP.
                ObjEntidadConfigApp.PlacaIntelektronPuerto = Convert.ToInt32(config.AppSettings.Settings["PlacaIntelektronPuerto"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOut = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOut"].Value);
                // The keepalive timeout and retry count are applied once for all nodes in
                // inicializarLibreria, while the send and receive timeouts below are applied per
                // link after it opens.
                ObjEntidadConfigApp.PlacaIntelektronTimeOutKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronCantReintentosKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOutEnvio = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutEnvio"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOutRecepcion = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutRecepcion"].Value);

                // Compared as the string "1", unlike the integer flags above. The API type is read
                // only when the flag is on and otherwise keeps its default.
                if (config.AppSettings.Settings["FlagValidacionAPIExternaValidacionSocio"].Value == "1")
                {
                    ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = true;
                    ObjEntidadConfigApp.TipoAPIExternaValidacionSocio = config.AppSettings.Settings["TipoAPIExternaValidacionSocio"].Value;
                }
                else { ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = false; }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarConfiguraciones(). Excepcion: " + ex.Message);
            }
        }

        /// <summary>
        /// On failure the message is shown and Lista_Accesos keeps the empty list it was created
        /// with.
        /// </summary>
        private void cargarAccesos()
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
        /// Same pattern as cargarAccesos; on failure the controller list stays empty, so Load
        /// builds no board entries and abrirConexion opens no link.
        /// </summary>
        private void cargarControladores()
        {
            try
            {
                CapaLogica_PELLEREN.CD_Controladores ObjLogicaControlador = new CapaLogica_PELLEREN.CD_Controladores();
                Lista_Controladores = ObjLogicaControlador.TraerControladoresIntelektron(ObjEntidadConfigApp);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarControladores(). Excepcion: " + ex.Message);
            }
        }

        /// <summary>
        /// Order matters: the library is set up before any link opens, and the link-level steps run
        /// only if opening left a nonzero handle. Timeouts are set first so that later commands run
        /// under them, then relays are switched off and the clock is set on every board.
        /// </summary>
        private void autoInicializacion()
        {
            inicializarLibreria();
            abrirConexion();
            if (HandleEquipoConectado != 0)
            {
                configurarTimeOutRecepcion();
                configurarTimeOutEnvio();
                if (ObjEntidadConfigApp.FlagMuestraMsjDisplay) { cargarMensajeInicio(); }
                apagarTodosRelays();
                configurarHoraLector();
            }
        }

        /// <summary>
        /// Switches relay 1 on at every board, then shows the one-day message.
        /// </summary>
        private void habilitaModoPanico()
        {
            prenderRelay1();
            cargarMensajePanico();
        }

        /// <summary>
        /// The keepalive settings are sent before itk_init, with 65535 (UInt16.MaxValue) passed as
        /// the node; both status codes stay in locals.
        /// </summary>
        private void inicializarLibreria()
        {
            UInt32 error = 0;
            #region |Keepalive|
            uint timeout = ObjEntidadConfigApp.PlacaIntelektronTimeOutKA;
            uint retry = ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA;
            uint dest_node = UInt16.MaxValue;
            error = itk_set_keepalive(timeout, retry, dest_node);
            #endregion

            uint ret = itk_init(ObjEntidadConfigApp.LogNombreArch, ObjEntidadConfigApp.LogNivel);
        }

        /// <summary>
        /// Opens one link per board in list order. Each handle is stored on its board entry and
        /// also overwrites HandleEquipoConectado, so after the loop the field holds the last
        /// board's handle; with an empty list it stays 0 and autoInicializacion skips the rest.
        /// </summary>
        private void abrirConexion()
        {
            if (HandleEquipoConectado == 0)
            {
                UInt32 error = 0;
                ushort source_node = 0;
                String conn_string;
                uint timeout = ObjEntidadConfigApp.PlacaIntelektronTimeOut;
                UIntPtr args = (UIntPtr.Zero);

                int i = 0;
                foreach (PlacaIntelektron item in ListaPlacasIntelektron)
                {
                    // Host and port joined with a colon, the port taken from
                    // PlacaIntelektronPuerto.
                    conn_string = item.Ip + ":" + ObjEntidadConfigApp.PlacaIntelektronPuerto.ToString();
                    // Source node 0, protocol 2, no callback argument and no callbacks; the ref
                    // error value is overwritten by each call.
                    HandleEquipoConectado = itk_open(ref error, source_node, 2, conn_string, timeout, args, null, null, null);
                    ListaPlacasIntelektron[i].Handle = HandleEquipoConectado;
                    i++;
                }
            }
            else
            {
                MessageBox.Show("El dispositivo ya se encuentra con una conexión abierta");
            }
        }

        /// <summary>
        /// Sets the configured receive timeout on each board's own handle rather than on
        /// HandleEquipoConectado.
        /// </summary>
        private void configurarTimeOutRecepcion()
        {
            UInt32 ret = 0;

            //aca va a recorrer la lista de placas 
            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_set_rcv_timeout(item.Handle, ObjEntidadConfigApp.PlacaIntelektronTimeOutRecepcion);
            }
        }

        /// <summary>
        /// Same as the receive side, using PlacaIntelektronTimeOutEnvio.
        /// </summary>
        private void configurarTimeOutEnvio()
        {
            UInt32 ret = 0;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_set_snd_timeout(item.Handle, ObjEntidadConfigApp.PlacaIntelektronTimeOutEnvio);
            }
        }

        /// <summary>
        /// Writes 0 to parameters 29 and 150 for the first reader and to 30 and 151 for the second,
        /// then sets 124 and 123, and 120 and 119, to 3 and 8. The two enable methods write the
        /// same ids with other values, so all three methods must change together.
        /// </summary>
        private void deshabilitarLectoresCredenciales()
        {
            UInt32 ret;
            ushort n_record = 1;
            uint configuracion;
            uint modo_de_trabajo_de_lector_1;
            uint modo_de_trabajo_de_lector_2;
            uint relay;
            uint tiempo;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                //Setear num configuración
                configuracion = 0;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 29, configuracion);
                modo_de_trabajo_de_lector_1 = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 150, configuracion);
                //Setear numero de configuración del relay
                relay = 3;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 124, relay);
                tiempo = 8;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 123, tiempo);

                configuracion = 0;
                modo_de_trabajo_de_lector_2 = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 30, configuracion);
                modo_de_trabajo_de_lector_2 = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 151, configuracion);
                relay = 3;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 120, relay);
                tiempo = 8;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 119, tiempo);
            }
        }

        /// <summary>
        /// Enables the first reader on every board: parameter 29 gets 1, parameter 150 gets a mode
        /// chosen from MolineteLectorCredTipo, and parameters 124 and 123 get 1 and 10.
        /// </summary>
        private void habilitarLector1Credenciales()
        {
            UInt32 ret;
            ushort n_record = 1;
            uint configuracion;
            uint modo_de_trabajo_de_lector_1;
            uint relay;
            uint tiempo;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                configuracion = 1;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 29, configuracion);
                // "M", "N" and "MN" map to 4, "W" to 3 and "SI37" to 2, and any other value falls
                // back to 1. Example: "W" sends 3 to parameter 150.
                switch (ObjEntidadConfigApp.MolineteLectorCredTipo)
                {
                    case "M":
                        modo_de_trabajo_de_lector_1 = 4;
                        break;
                    case "N":
                        modo_de_trabajo_de_lector_1 = 4;
                        break;
                    case "W":
                        modo_de_trabajo_de_lector_1 = 3;
                        break;
                    case "SI37":
                        modo_de_trabajo_de_lector_1 = 2;
                        break;
                    case "MN":
                        modo_de_trabajo_de_lector_1 = 4;
                        break;
                    default:
                        modo_de_trabajo_de_lector_1 = configuracion;
                        break;
                }
                // After sending the value, the mode variable is reused to hold the call's status
                // code.
                modo_de_trabajo_de_lector_1 = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 150, modo_de_trabajo_de_lector_1);

                //Seteo numero de configuracion del reley
                relay = 1;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 124, relay);
                tiempo = 10;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 123, tiempo);
            }
        }

        /// <summary>
        /// Mirror of habilitarLector1Credenciales for the second reader, using ids 30, 151, 120 and
        /// 119 in place of 29, 150, 124 and 123.
        /// </summary>
        private void habilitarLector2Credenciales()
        {
            UInt32 ret;
            ushort n_record = 1;
            uint configuracion;
            uint modo_de_trabajo_de_lector_2;
            uint relay;
            uint tiempo;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                configuracion = 1;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 30, configuracion);
                // Same mapping as for the first reader, so a new reader type has to be added to
                // both switches.
                switch (ObjEntidadConfigApp.MolineteLectorCredTipo)
                {
                    case "M":
                        modo_de_trabajo_de_lector_2 = 4;
                        break;
                    case "N":
                        modo_de_trabajo_de_lector_2 = 4;
                        break;
                    case "W":
                        modo_de_trabajo_de_lector_2 = 3;
                        break;
                    case "SI37":
                        modo_de_trabajo_de_lector_2 = 2;
                        break;
                    case "MN":
                        modo_de_trabajo_de_lector_2 = 4;
                        break;
                    default:
                        modo_de_trabajo_de_lector_2 = configuracion;
                        break;
                }
                modo_de_trabajo_de_lector_2 = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 151, modo_de_trabajo_de_lector_2);

                //Seteo numero de configuracion del reley
                relay = 1;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 120, relay);
                tiempo = 10;
                ret = itk_set_num_cfg(item.Handle, item.NroNodo, n_record, 119, tiempo);
            }
        }

        private void cargarMensajeInicio()
        {
            UInt32 ret;
            ushort shows;
            ushort count;
            uint timer;

            Estructuras.ITK_DSP_MSG_INFO strDspMsgInfo1 = new Estructuras.ITK_DSP_MSG_INFO();
            Estructuras.ITK_DSP_MSG_INFO strDspMsgInfo2 = new Estructuras.ITK_DSP_MSG_INFO();
            timer = 2000;
            shows = 0;

            strDspMsgInfo1.line = CapaEntidades_PELLEREN.Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_1;
            strDspMsgInfo1.pos = 1;
            strDspMsgInfo1.cmd_line = CapaEntidades_PELLEREN.Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            strDspMsgInfo1.cmd_pos = CapaEntidades_PELLEREN.Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            strDspMsgInfo1.font = 0;
            strDspMsgInfo1.data = "Empresa Demo";

            strDspMsgInfo2.line = CapaEntidades_PELLEREN.Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_2;
            strDspMsgInfo2.pos = 2;
            strDspMsgInfo2.cmd_line = CapaEntidades_PELLEREN.Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            strDspMsgInfo2.cmd_pos = CapaEntidades_PELLEREN.Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            strDspMsgInfo2.font = 0;
            strDspMsgInfo2.data = Application.ProductVersion;

            Estructuras.ITK_DSP_MSG_INFO[] StrDspMsgInfoArray = new Estructuras.ITK_DSP_MSG_INFO[2];
            StrDspMsgInfoArray[0] = strDspMsgInfo1;
            StrDspMsgInfoArray[1] = strDspMsgInfo2;
            count = (UInt16)StrDspMsgInfoArray.Length;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_display_msg(item.Handle, item.NroNodo, count, StrDspMsgInfoArray, timer, ref shows);
            }
        }

        private void cargarMensajePanico()
        {
            UInt32 ret;
            ushort shows;
            ushort count;
            uint timer;

            Estructuras.ITK_DSP_MSG_INFO strDspMsgInfo1 = new Estructuras.ITK_DSP_MSG_INFO();
            Estructuras.ITK_DSP_MSG_INFO strDspMsgInfo2 = new Estructuras.ITK_DSP_MSG_INFO();
            timer = 86400000; //86400000 es equivalente a 24 hs 
            shows = 0;

            strDspMsgInfo1.line = CapaEntidades_PELLEREN.Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_1;
            strDspMsgInfo1.pos = 1;
            strDspMsgInfo1.cmd_line = CapaEntidades_PELLEREN.Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            strDspMsgInfo1.cmd_pos = CapaEntidades_PELLEREN.Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            strDspMsgInfo1.font = 0;
            strDspMsgInfo1.data = "AVANCE POR FAVOR";

            strDspMsgInfo2.line = CapaEntidades_PELLEREN.Enums.LineaMensajeEnum.MENSAJE_EN_LINEA_2;
            strDspMsgInfo2.pos = 2;
            strDspMsgInfo2.cmd_line = CapaEntidades_PELLEREN.Enums.BorrarLineaEnum.BORRAR_LINEA_COMPLETA;
            strDspMsgInfo2.cmd_pos = CapaEntidades_PELLEREN.Enums.PosicionMensajeEnum.ESCRITURA_OPTIMIZADA;
            strDspMsgInfo2.font = 0;
            strDspMsgInfo2.data = "";

            Estructuras.ITK_DSP_MSG_INFO[] StrDspMsgInfoArray = new Estructuras.ITK_DSP_MSG_INFO[2];
            StrDspMsgInfoArray[0] = strDspMsgInfo1;
            StrDspMsgInfoArray[1] = strDspMsgInfo2;
            count = (UInt16)StrDspMsgInfoArray.Length;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_display_msg(item.Handle, item.NroNodo, count, StrDspMsgInfoArray, timer, ref shows);
            }
        }

        /// <summary>
        /// Sends relay id 255 with time mode 254 to every board; prenderTodosRelays uses 254 and
        /// 253 instead.
        /// </summary>
        private void apagarTodosRelays()
        {
            byte rele_id, time_mode;
            UInt32 ret = 0;

            //Apagar todos los Relays
            rele_id = 255;
            time_mode = 254;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_rele_control(item.Handle, item.NroNodo, rele_id, time_mode);
            }
        }

        /// <summary>
        /// Counterpart of apagarTodosRelays, using relay id 254 and time mode 253.
        /// </summary>
        private void prenderTodosRelays()
        {
            byte rele_id, time_mode;
            UInt32 ret = 0;

            //Prender todos los Relays
            rele_id = 254;
            time_mode = 253;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_rele_control(item.Handle, item.NroNodo, rele_id, time_mode);
            }
        }

        /// <summary>
        /// Uses the same time mode 253 as prenderTodosRelays but addresses relay 1 only.
        /// </summary>
        private void prenderRelay1()
        {
            byte rele_id, time_mode;
            UInt32 ret = 0;

            rele_id = 1;
            time_mode = 253;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_rele_control(item.Handle, item.NroNodo, rele_id, time_mode);
            }
        }

        /// <summary>
        /// Uses time mode 0, unlike the 253 and 254 used by the on and off helpers; the relay
        /// number comes from the caller and goes to every board.
        /// </summary>
        private void pulsoTodosRelay(byte pNroRelay)
        {
            byte rele_id, time_mode;
            UInt32 ret = 0;

            //Pulso del relay:
            rele_id = pNroRelay;
            time_mode = 0;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_rele_control(item.Handle, item.NroNodo, rele_id, time_mode);
            }
        }

        /// <summary>
        /// Single-board form of pulsoTodosRelay, for a handle and node that the caller chooses.
        /// </summary>
        private void pulsoRelay(uint pHandle, ushort pNroNodo, byte pNroRelay)
        {
            byte rele_id, time_mode;
            UInt32 ret = 0;

            //Pulso del relay:
            rele_id = pNroRelay;
            time_mode = 0;

            ret = itk_rele_control(pHandle, pNroNodo, rele_id, time_mode);
        }

        /// <summary>
        /// Converts the local time once and sends that same value to every board, so all boards get
        /// one timestamp however long the loop takes.
        /// </summary>
        private void configurarHoraLector()
        {
            uint ret = 0;
            Estructuras.Fecha horaFecha = new Estructuras.Fecha();
            Estructuras funcFecha = new Estructuras();
            horaFecha = funcFecha.DateTimeToFecha(DateTime.Now, false);
            
            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_set_time(item.Handle, item.NroNodo, ref horaFecha);
            }
        }

        /// <summary>
        /// Order matters: relays are switched off while the links are still open, and the links are
        /// closed before the library is uninitialized.
        /// </summary>
        private void autoDesinicializacion()
        {
            apagarTodosRelays();
            cerrarConexion();
            desinicializarLibreria();
        }

        /// <summary>
        /// Closes each board's link and then zeroes the shared handle, which is the value
        /// abrirConexion and resetearDispositivos test. The Handle values on the board entries are
        /// not cleared.
        /// </summary>
        private void cerrarConexion()
        {
            UInt32 ret = 0;
            if (HandleEquipoConectado != 0)
            {
                foreach (PlacaIntelektron item in ListaPlacasIntelektron)
                {
                    ret = itk_close(item.Handle);
                }
                HandleEquipoConectado = 0;
            }
            else
            {
                // Reached when no link was opened, for example when no controller loaded.
                MessageBox.Show("El dispositivo ya se encuentra con la conexión cerrada");
            }
        }

        /// <summary>
        /// bloquear sends cause 2 and desbloquear sends cause 0 through the same native call; the
        /// plural forms repeat the call for every board in the list.
        /// </summary>
        private void bloquearMolinete(uint pHandle, ushort pNroNodo)
        {
            UInt32 ret = 0;
            ushort cause_id = 2;
            ret = itk_block_node(pHandle, pNroNodo, cause_id);
        }

        private void bloquearMolinetes()
        {
            UInt32 ret = 0;
            ushort cause_id = 2;
            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_block_node(item.Handle, item.NroNodo, cause_id);
            }
        }

        private void desbloquearMolinete(uint pHandle, ushort pNroNodo)
        {
            UInt32 ret = 0;
            ushort cause_id = 0;
            ret = itk_block_node(pHandle, pNroNodo, cause_id);
        }

        private void desbloquearMolinetes()
        {
            UInt32 ret = 0;
            ushort cause_id = 0;
            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_block_node(item.Handle, item.NroNodo, cause_id);
            }
        }

        /// <summary>
        /// Runs last in autoDesinicializacion, after every link is closed.
        /// </summary>
        private void desinicializarLibreria()
        {
            UInt32 ret = itk_uninit();
        }

        /// <summary>
        /// Adds one user whose id is one past the board's reported user count: if the board answers
        /// "users=41", the id sent is "42". Only the first of the ten array slots is filled, and
        /// n_records is 1.
        /// </summary>
        private void agregarUsuario(Estructuras.Usuario pUsuario, String pApeNom, UInt32 pHandle, ushort pNroNodo)
        {
            ushort initial_index = 0;
            ushort n_records = 1;
            Estructuras.Usuario[] user_info = new Estructuras.Usuario[10];
            Estructuras.Usuario strUserInfo = new Estructuras.Usuario();
            UInt32 user_added = 0;

            // The count query runs first on the same handle and node; if its reply cannot be
            // parsed, Convert.ToInt32 throws here before anything is added.
            strUserInfo.user_id = Convert.ToString(obtenerCantUsuariosMemoria(pHandle, pNroNodo) + 1);
            strUserInfo.user_name = pApeNom;
            strUserInfo.user_msg = pUsuario.user_msg;
            strUserInfo.status = 1;
            strUserInfo.sec_level = 1;
            strUserInfo.access_id = pUsuario.access_id;
            strUserInfo.access_ctl = Convert.ToUInt16(CapaEntidades_PELLEREN.Enums.ControlAccesoEnum.ITK_ACCTL_CTL);
            strUserInfo.mask_fields = Convert.ToUInt32(CapaEntidades_PELLEREN.Enums.MaskFieldEnum.ITK_UDATA_MASK);
            user_info[0] = strUserInfo;

            UInt32 ret = itk_add_user(pHandle, pNroNodo, initial_index, n_records, user_info, ref user_added);
        }

        /// <summary>
        /// Identifies the user only by access_id, with the data mask set; the index and count are 0
        /// and 1, and the number deleted comes back in user_added.
        /// </summary>
        private void borrarUsuario(Estructuras.Usuario pUsuario, UInt32 pHandle, ushort pNroNodo)
        {
            ushort initial_index, n_records;
            Estructuras.Usuario user_info = new Estructuras.Usuario();
            n_records = 1;
            UInt32 user_added = 0;
            initial_index = 0;
            user_info.access_id = pUsuario.access_id;
            user_info.mask_fields = Convert.ToUInt32(CapaEntidades_PELLEREN.Enums.MaskFieldEnum.ITK_UDATA_MASK);
            UInt32 ret = itk_del_user(pHandle, pNroNodo, initial_index, n_records, ref user_info, ref user_added);
        }

        /// <summary>
        /// Asks the board for "users", strips the "users=" prefix and any commas, and parses what
        /// is left.
        /// </summary>
        private int obtenerCantUsuariosMemoria(UInt32 pHandle, ushort pNroNodo)
        {
            int pRetorno;
            string pResultado;

            string request_buf = "users";
            StringBuilder resp_buff = new StringBuilder(256);

            pRetorno = 0;

            UInt32 ret = itk_get_info(pHandle, pNroNodo, request_buf, resp_buff);
            pResultado = "";
            pResultado = resp_buff.ToString();

            // Example: "users=1,204" becomes "1204" and then 1204. An empty or non-numeric reply
            // makes Convert.ToInt32 throw a FormatException, which propagates to the caller.
            pResultado = pResultado.Replace("users=", "");
            pResultado = pResultado.Replace(",", "");
            pRetorno = Convert.ToInt32(pResultado);
            return pRetorno;
        }

        /// <summary>
        /// Resets every board with device and sub id 0; it does nothing while the shared handle is
        /// 0.
        /// </summary>
        private void resetearDispositivos()
        {
            if (HandleEquipoConectado != 0)
            {
                foreach (PlacaIntelektron item in ListaPlacasIntelektron)
                {
                    UInt32 ret = itk_reset_node(item.Handle, item.NroNodo, 0, 0);
                }
            }
        }

        /// <summary>
        /// Writes the same template bytes, under the given access id and template number, to sensor
        /// 0 of every board. The size comes from the array length, so a null array throws before
        /// any call is made.
        /// </summary>
        private void subeHuellaALector(UInt32 pAccess_id, byte pNroHuella, byte[] pHuella)
        {
            uint ret = 0;
            ushort sensor_id = 0;
            Estructuras.Usuario user_info = new Estructuras.Usuario();
            user_info.access_id = pAccess_id;
            byte template_id = pNroHuella;
            byte[] template_data = pHuella;
            uint template_size = Convert.ToUInt32(template_data.Length);

            LectorHuellas ObjHuellas = new LectorHuellas();

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_write_template(item.Handle, item.NroNodo, sensor_id, user_info.access_id, template_id, template_data, template_size);
            }
        }

        /// <summary>
        /// Deletes template id 10 for the access id on sensor 0 of every board; the template id is
        /// fixed here and not taken from a parameter.
        /// </summary>
        private void borraHuellaLector(UInt32 pAccess_id)
        {
            uint ret = 0;
            ushort sensor_id = 0;
            Estructuras.Usuario user_info = new Estructuras.Usuario();
            user_info.access_id = pAccess_id;
            byte template_id = 10;
            LectorHuellas ObjHuellas = new LectorHuellas();

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                ret = itk_del_template(item.Handle, item.NroNodo, sensor_id, user_info.access_id, template_id);
            }
        }

        /// <summary>
        /// Clears table 0 on every board in the list.
        /// </summary>
        private void borrarTodosUsuarios()
        {
            byte tablaAUsuario = 0;

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                UInt32 ret = itk_flush_table(item.Handle, item.NroNodo, tablaAUsuario);
            }
        }

        /// <summary>
        /// Clears all templates of sensor 0 on every board in the list.
        /// </summary>
        private void borrarTodosTemplates()
        {
            ushort pSensor_id = 0;
            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                UInt32 ret = itk_flush_templates(item.Handle, item.NroNodo, pSensor_id);
            }
        }

        /// <summary>
        /// Queries the boards for "mother_sn" into one buffer, strips the prefix and commas, and
        /// looks up the matching controller on the configured server, storing it in
        /// ObjEntidadControlador.
        /// </summary>
        private void obtenerNroSerie()
        {
            string pResultado;
            string request_buf = "mother_sn";
            StringBuilder resp_buff = new StringBuilder(256);
            CleverSCA ObjCleverSCA = new CleverSCA();

            foreach (PlacaIntelektron item in ListaPlacasIntelektron)
            {
                UInt32 ret = itk_get_info(item.Handle, item.NroNodo, request_buf, resp_buff);
            }


            pResultado = "";
            pResultado = resp_buff.ToString();
            pResultado = pResultado.Replace("mother_sn=", "");
            pResultado = pResultado.Replace(",", "");

            ObjEntidadControlador = ObjCleverSCA.ObtenerNroControlador(pResultado, ObjEntidadConfigApp.ServidorIP);

        }
        #endregion


        #region |Controles|
        /// <summary>
        /// Uploads the grid rows to one board in batches of up to five. The outer loop has no
        /// increment; i advances inside the batch loop, which stops early once i passes the row
        /// count. Example: 12 rows give batches of 5, 5 and 2, so three add calls. Rows.Count
        /// matches the data rows because the designer disables the add-row line.
        /// </summary>
        private void btnSubirClientesLector_Click(object sender, EventArgs e)
        {
            ushort initial_index = 0;
            ushort n_records = 0;
            Estructuras.Usuario[] user_info = new Estructuras.Usuario[10];
            Estructuras.Usuario strUserInfo = new Estructuras.Usuario();
            UInt32 user_added = 0;

            int cantidadFilas = dgvClientes.Rows.Count;

            if (cantidadFilas > 0)
            {
                for (int i = 1; i <= cantidadFilas; )
                {

                    n_records = 0;
                    // j picks the slot in user_info and restarts at 0 for each batch, while i
                    // keeps counting rows across batches.
                    for (int j = 0; j < 5; j++)
                    {
                        if (i > cantidadFilas)
                        {
                            break;
                        }
                        else
                        {

                            n_records++;

                            // user_id is the row's position in the grid, from 1 to the number of
                            // rows, so no batch reuses another batch's ids.
                            strUserInfo.user_id = i.ToString();
                            // Column 1 supplies both the name and the greeting; a null cell value
                            // throws here.
                            strUserInfo.user_name = dgvClientes.Rows[i - 1].Cells[1].Value.ToString();
                            strUserInfo.user_msg = "Bienvenido " + dgvClientes.Rows[i - 1].Cells[1].Value.ToString();
                            strUserInfo.status = 1;
                            strUserInfo.sec_level = 1;
                            // Column 3 holds the access id; Convert.ToUInt32 turns a null cell
                            // into 0 and throws on text that is not a number.
                            strUserInfo.access_id = Convert.ToUInt32(dgvClientes.Rows[i - 1].Cells[3].Value);
                            strUserInfo.access_ctl = Convert.ToUInt16(CapaEntidades_PELLEREN.Enums.ControlAccesoEnum.ITK_ACCTL_CTL);
                            strUserInfo.mask_fields = Convert.ToUInt32(CapaEntidades_PELLEREN.Enums.MaskFieldEnum.ITK_UDATA_MASK);
                            user_info[j] = strUserInfo;

                            i++;
                        }

                    }
                    // initial_index stays 0 for every batch, and n_records says how many leading
                    // slots of the ten-slot array to use. The call goes through the shared handle
                    // and node, not through the board list.
                    UInt32 ret = itk_add_user(HandleEquipoConectado, PlacaIntelektronNroNodo, initial_index, n_records, user_info, ref user_added);

                }
            }
            // Shown even when the grid is empty, whatever status codes the calls returned.
            MessageBox.Show("Importación finalizada");
        }

        /// <summary>
        /// Templates are flushed before the user table on every board in the list; when the form
        /// was given a handle, that list is empty and the message still appears.
        /// </summary>
        private void btnBorrarDatosPlaca_Click(object sender, EventArgs e)
        {
            borrarTodosTemplates();
            borrarTodosUsuarios();

            MessageBox.Show("Proceso Finalizado");
        }

        /// <summary>
        /// The designer hides the control box, so this button is the form's visible way to close;
        /// it tears down links only in standalone mode.
        /// </summary>
        private void btnCerrar_Click(object sender, EventArgs e)
        {
            if (FlagDesinicializarAlSalir) { autoDesinicializacion(); }
            Close();
        }
        #endregion
    }
}
