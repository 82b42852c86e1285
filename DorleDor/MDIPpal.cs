using System;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using CapaEntidades_PELLEREN;
using CapaLogica_PELLEREN;
using System.Drawing;

namespace DorleDor
{
    /// <summary>
    /// Main MDI window. It rejects a second instance, protects the config file, loads settings,
    /// accesses and controllers, checks connectivity and then opens one monitoring child for all
    /// boards.
    /// </summary>
    public class MDIPpal : Form
    {
        #region Variables De Clase
        /// <summary>
        /// Opened when the form is built, before Load may encrypt the file. cargarConfiguraciones
        /// reads through this instance.
        /// </summary>
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        ConfiguracionesApp ObjEntidadConfigApp = new ConfiguracionesApp();
        List<CapaEntidades_PELLEREN.CD_Accesos> Lista_Accesos = new List<CapaEntidades_PELLEREN.CD_Accesos>();
        List<CapaEntidades_PELLEREN.CD_Controladores> Lista_Controladores = new List<CapaEntidades_PELLEREN.CD_Controladores>();
        Internet ObjLogicaInternet = new Internet();

        string MensajeError = "";
        string MensajeInfo = "";
        string MensajeErrorSinSaltoLinea = "";

        Log_Errores ObjLogicaLogErrores = new Log_Errores();
        CleverSCA ObjLogicaCleverSCA = new CleverSCA();

        private Label statusLabel;
        private Timer reconnectionTimer;
        /// <summary>
        /// Up to 10 attempts with a 5-second countdown each. Nine failures wait 9 × 5 ticks of 1000
        /// ms, about 45 s, before the tenth failure gives up.
        /// </summary>
        private int intentos = 0;
        private int maxIntentos = 10;
        private int countdown = 0;
        private bool configuracionCargada = false;

        private System.Windows.Forms.Button btnLiberadoTodos;
        private System.Windows.Forms.Button btnNormalTodos;
        private System.Windows.Forms.Button btnPanicoTodos;
        private MenuStrip menuSuperior;
        private Label lblModoEvento;
        private System.Windows.Forms.Label lblFechaEvento;
        private Button btnCambiarFechaEvento;
        private NotifyIcon notifyIconTray;
        private ContextMenuStrip contextMenuStripTray;
        private Button btnRptCD_ES;
        private ToolStripMenuItem restaurarToolStripMenuItem;
        private ToolStripMenuItem cerrarToolStripMenuItem;
        private Button btnReconectar;
        private Button btnLogDetallado;
        private Button btnAdmin;

        #endregion

        System.ComponentModel.IContainer components = null;

        public MDIPpal()
        {
            InitializeComponent();
            statusLabel = new Label
            {
                AutoSize = true,
                Location = new System.Drawing.Point(10, 10)
            };
            this.Controls.Add(statusLabel);

            reconnectionTimer = new Timer();
            // Each 1000 ms tick lowers the countdown by one second.
            reconnectionTimer.Interval = 1000;
            reconnectionTimer.Tick += new EventHandler(ReconnectionTimer_Tick);
        }

        // ================= Helpers ==========================

        private static void EnsureConfigProtected()
        {
            // Static helper, so it opens its own instance of the file.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            ProtectIfNeeded(config, "appSettings", "DataProtectionConfigurationProvider");
            ProtectIfNeeded(config, "connectionStrings", "DataProtectionConfigurationProvider");
        }

        /// <summary>
        /// Encrypts only a section that is neither protected nor locked, so once protected, later
        /// starts do nothing. A missing section is skipped.
        /// </summary>
        private static void ProtectIfNeeded(Configuration config, string sectionName, string provider)
        {
            var section = config.GetSection(sectionName);
            if (section == null) return;

            var info = section.SectionInformation;

            if (!info.IsProtected && !info.IsLocked)
            {
                // The DPAPI-based provider ties the encrypted section to the machine that
                // protected it.
                info.ProtectSection(provider);
                // ForceSave with Full mode makes Save write the section even though no setting
                // changed. RefreshSection drops the cached copy so the next read uses the new
                // file.
                info.ForceSave = true;
                config.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection(sectionName);
            }
        }

        void DiagnosticoConfigVisual()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // Values read through the configuration API appear already decrypted.
            bool appProtegida = config.AppSettings.SectionInformation.IsProtected;
            bool connProtegida = config.ConnectionStrings.SectionInformation.IsProtected;

            MessageBox.Show(
                $"appSettings protegida: {appProtegida}\n" +
                $"connectionStrings protegida: {connProtegida}",
                "Diagnóstico de configuración");


            var sb = new System.Text.StringBuilder();

            sb.AppendLine("Valores leídos del archivo:");
            sb.AppendLine("ServidorPOST: " + config.AppSettings.Settings["ServidorPOST"]?.Value);
            sb.AppendLine("BaseDatos: " + config.AppSettings.Settings["BaseDatos"]?.Value);
            sb.AppendLine("MetodoComunicacion: " + config.AppSettings.Settings["MetodoComunicacion"]?.Value);
            sb.AppendLine("LogNivel: " + config.AppSettings.Settings["LogNivel"]?.Value);
            sb.AppendLine("RutaLocalListaBlanca: " + config.AppSettings.Settings["RutaLocalListaBlanca"]?.Value);

            MessageBox.Show(sb.ToString(), "Valores desencriptados");
        }


        // ================= FIN Helpers ==========================


        private void MDIPpal_Load(object sender, EventArgs e)
        {

            // Runs before anything touches the config file or the boards.
            if (aplicacionYaAbierta())
            {
                MessageBox.Show("ERROR: No se pueden abrir 2 instancias de CleverIntelekRein al mismo tiempo, cierre cualquier otra instancia abierta.", "ERROR");
                this.Close();
                return;
            }

            bool conexInternetOBaseDatosOK = false;

            this.Text = Application.ProductName + " - " + Application.ProductVersion;

            // Settings must load before accesses and controllers, which receive
            // ObjEntidadConfigApp. mostrarBotonesHabilitados needs ModoOperacion.
            EnsureConfigProtected();
            cargarConfiguraciones();
            cargarAccesos();
            cargarControladores();
            mostrarBotonesHabilitados();

            if (ObjEntidadConfigApp.MetodoComunicacion == 0) //Local
            {
                MotorBaseDatos ObjLogicaMotorBD = new MotorBaseDatos();
                if (!ObjLogicaMotorBD.motorBaseDatosActivo())
                {
                    MessageBox.Show("EL SERVIDOR DE BASE DE DATOS ESTA CAÍDO.\nVerifiquelo con su técnico de red.");
                }
                else
                {
                    conexInternetOBaseDatosOK = true;
                }
            }
            else //Online
            {
                if (!ObjLogicaInternet.hayInternet())
                {
                    MessageBox.Show("NO HAY CONEXIÓN A INTERNET.\nVerifiquelo con su proveedor de Internet.");
                }
                else
                {
                    var urlServer = ObjEntidadConfigApp.ServidorPOST;
                    // new Uri throws if ServidorPOST is null or not an absolute URI, and nothing
                    // here catches it.
                    var uri = new Uri(urlServer);
                    if (!ObjLogicaInternet.hostPostActivo(uri.Host))
                    {
                        MessageBox.Show("EL SERVIDOR VIRTUAL: " + urlServer + " ESTÁ CAÍDO.\nSi el servidor es contratado a traves de TalviVex S.A. envie un ticket a http://ayuda.example  \n, en caso contrario comuniquese con su proveedor de Servidores Virtuales.");

                    }
                    else
                    {
                        conexInternetOBaseDatosOK = true;
                    }
                }
            }

            // Boards are opened only when the database or server check passed. Otherwise the
            // window just minimizes with no child.
            if (conexInternetOBaseDatosOK)
            {
                //Modo Evento
                if (ObjEntidadConfigApp.ModoEvento)
                {
                    // Compares only the date part. A different time of day on the same date gives
                    // no warning.
                    if (ObjEntidadConfigApp.FechaEvento.Date != DateTime.Now.Date)
                    {
                        MessageBox.Show("RECUERDE: Revisar que la fecha del evento a controlar sea correcta.", "ATENCIÓN");
                    }
                }

                cargaLectores();

            }

            // Runs whatever the outcome of the checks.
            this.WindowState = FormWindowState.Minimized;


        }

        /// <summary>
        /// Any process with the same name counts, this one included, so more than one means another
        /// copy is running.
        /// </summary>
        private static bool aplicacionYaAbierta()
        {
            var procesoActual = System.Diagnostics.Process.GetCurrentProcess();
            var nombreActual = procesoActual.ProcessName;
            var listaProceso = System.Diagnostics.Process.GetProcessesByName(nombreActual);

            if (listaProceso.Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Every key read here must exist: a missing one makes .Value throw, and a bad number
        /// throws on conversion. Either error shows a message and ends the process with exit code
        /// 1.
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
                ObjEntidadConfigApp.FlagMuestraMsjDisplay = (Convert.ToInt32(config.AppSettings.Settings["FlagMuestraMensajesDisplay"].Value) == 1) ? true : false;
                ObjEntidadConfigApp.ModoOperacion = config.AppSettings.Settings["ModoOperacion"].Value;
                ObjEntidadConfigApp.MolineteRelayConfig = Convert.ToInt32(config.AppSettings.Settings["MolineteRelayConfig"].Value);

                // Convert.ToDateTime parses with the current culture, so the stored text must
                // match the machine's date format.
                ObjEntidadConfigApp.FechaEvento = Convert.ToDateTime(config.AppSettings.Settings["FechaEvento"].Value);
                this.lblFechaEvento.Text = "Fecha del Evento: " + ObjEntidadConfigApp.FechaEvento.ToString("dd/MM/yyyy HH:mm");
                // Only exactly "S" selects event mode. Anything else is Sede.
                if (config.AppSettings.Settings["ModoEvento"].Value == "S")
                {
                    ObjEntidadConfigApp.ModoEvento = true;
                    btnCambiarFechaEvento.Visible = true;
                    this.lblModoEvento.Text = "MODO" + "ESTADIO";
                    this.lblFechaEvento.Visible = true;
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + Environment.MachineName + " en Modo Evento. " + this.lblFechaEvento.Text;
                }
                else
                {
                    ObjEntidadConfigApp.ModoEvento = false;
                    btnCambiarFechaEvento.Visible = false;
                    this.lblModoEvento.Text = "MODO" + "SEDE";
                    MensajeInfo = "Inicializó el programa: " + this.Text + " desde PC Host: " + Environment.MachineName + " en Modo Sede.";
                }
                ObjEntidadConfigApp.ServidorLB = config.AppSettings.Settings["ServidorLB"].Value;
                ObjEntidadConfigApp.RutaLocalListaBlanca = config.AppSettings.Settings["RutaLocalListaBlanca"].Value;
                ObjEntidadConfigApp.NroAccesoListaBlanca = Convert.ToInt32(config.AppSettings.Settings["NroAccesoListaBlanca"].Value);
                ObjEntidadConfigApp.FechaUltActualLocalLB = Convert.ToDateTime(config.AppSettings.Settings["FechaUltActualLocalLB"].Value);
                ObjEntidadConfigApp.TimerSincrNovedades = Convert.ToInt32(config.AppSettings.Settings["TimerSincrNovedades"].Value);
                ObjEntidadConfigApp.CargaListaBlancaModoOnline = Convert.ToInt32(config.AppSettings.Settings["CargaListaBlancaModoOnline"].Value) == 1 ? true : false;


                // The startup notice is posted only when online. It uses NroAccesoListaBlanca, so
                // that key must be loaded above this line.
                if (ObjEntidadConfigApp.MetodoComunicacion == 1) //Online
                {
                    ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeInfo, "IN", ObjEntidadConfigApp.NroAccesoListaBlanca, ObjEntidadConfigApp);
                }

                ObjEntidadConfigApp.PlacaIntelektronTimeOut = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOut"].Value);
                ObjEntidadConfigApp.PlacaIntelektronTimeOutKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronTimeOutKA"].Value);
                ObjEntidadConfigApp.PlacaIntelektronCantReintentosKA = Convert.ToUInt32(config.AppSettings.Settings["PlacaIntelektronCantReintentosKA"].Value);
                ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio = ((Convert.ToInt32(config.AppSettings.Settings["FlagValidacionAPIExternaValidacionSocio"].Value) == 1) ? true: false);
                // The TipoAPIExternaValidacionSocio key is required only when this flag is on.
                if (ObjEntidadConfigApp.FlagValidacionAPIExternaValidacionSocio)
                {
                    ObjEntidadConfigApp.TipoAPIExternaValidacionSocio = config.AppSettings.Settings["TipoAPIExternaValidacionSocio"].Value;
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarConfiguraciones(). Excepcion: " + e.Message);
                Environment.Exit(1);
            }
        }


        /// <summary>
        /// Resets the attempt counter so a new round gets the full 10 tries.
        /// </summary>
        private void IntentarCargarConfiguraciones()
        {
            intentos = 0; // Reiniciar contador de intentos
            configuracionCargada = false;
            TryLoadConfigurations();
        }

        /// <summary>
        /// Control.Invoke needs statusLabel's window handle to exist. On failure it schedules the
        /// next try through reconnectionTimer instead of looping.
        /// </summary>
        private void TryLoadConfigurations()
        {
            try
            {
                // Intentar cargar las configuraciones
                cargarConfiguraciones();

                // Si llegamos aquí, las configuraciones se cargaron correctamente
                configuracionCargada = true;
                statusLabel.Invoke((MethodInvoker)delegate
                {
                    statusLabel.Text = "Configuraciones cargadas correctamente.";
                });
            }
            catch (Exception)
            {
                intentos++;
                if (intentos < maxIntentos)
                {
                    countdown = 5;
                    statusLabel.Invoke((MethodInvoker)delegate
                    {
                        statusLabel.Text = $"Intento {intentos} - Reconectando en {countdown} segundos...";
                    });
                    reconnectionTimer.Start();
                }
                else
                {
                    // Mostrar mensaje cuando se agotan los intentos
                    statusLabel.Invoke((MethodInvoker)delegate
                    {
                        statusLabel.Text = "ERROR: No se pudo cargar las configuraciones después de varios intentos.";
                    });
                    MessageBox.Show("ERROR: No se pudo cargar las configuraciones después de varios intentos.");

                }
            }
        }

        /// <summary>
        /// The countdown runs in one-second steps. The timer stops before retrying, and a failed
        /// retry sets countdown to 5 and starts it again.
        /// </summary>
        private void ReconnectionTimer_Tick(object sender, EventArgs e)
        {
            countdown--;
            // Actualizar la cuenta regresiva
            if (countdown > 0)
            {
                statusLabel.Invoke((MethodInvoker)delegate
                {
                    statusLabel.Text = $"Intento {intentos} - Reconectando en {countdown} segundos...";
                });
            }
            else
            {
                reconnectionTimer.Stop();
                statusLabel.Invoke((MethodInvoker)delegate
                {
                    statusLabel.Text = "Intentando reconectar...";
                });

                // Volver a intentar cargar las configuraciones
                TryLoadConfigurations();
            }
        }

        /// <summary>
        /// Zero accesses ends the process with exit code 1. Any other error only shows a message
        /// and keeps the previous list.
        /// </summary>
        private void cargarAccesos()
        {
            try
            {
                CapaLogica_PELLEREN.CD_Accesos ObjLogicaAcceso = new CapaLogica_PELLEREN.CD_Accesos();
                Lista_Accesos = ObjLogicaAcceso.TraerAccesosIntelektron(ObjEntidadConfigApp);

                if (Lista_Accesos.Count() == 0)
                {
                    MessageBox.Show("ERROR. Esta PC: " + Environment.MachineName + " no controla ningún molinete.\nControle la configuración en TalviVex A.C.");
                    Environment.Exit(1);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarAccesos(). Excepcion: " + e.Message);

            }

        }

        private void cargarControladores()
        {
            try
            {
                CapaLogica_PELLEREN.CD_Controladores ObjLogicaControlador = new CapaLogica_PELLEREN.CD_Controladores();
                LectorCredenciales ObjLectorCredenciales = new LectorCredenciales();
                Lista_Controladores = ObjLogicaControlador.TraerControladoresIntelektron(ObjEntidadConfigApp);

                // Stores each board's ping result in Lista_Controladores, which is the list the
                // child form receives.
                for (int i = 0; i < Lista_Controladores.Count(); i++)
                {
                    Lista_Controladores[i].Flag_HayPing = ObjLectorCredenciales.PlacaIntelektronPingActivo(Lista_Controladores[i].Intelek_IP);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("ERROR. Clase: MDIPpal. Metodo: cargarControladores(). Excepcion: " + e.Message);
            }
        }

        /// <summary>
        /// Boards without ping are logged (and posted as "ER" when online) but still added.
        /// Lista_Lectores only decides whether a child opens. The child receives Lista_Accesos and
        /// Lista_Controladores.
        /// </summary>
        private void cargaLectores()
        {
            List<PlacaIntelektron> Lista_Lectores = new List<PlacaIntelektron>();
            LectorCredenciales ObjLectorCredenciales = new LectorCredenciales();

            foreach (var controladorActual in Lista_Controladores)
            {
                PlacaIntelektron ObjPlacaIntelektron = new PlacaIntelektron();
                ObjPlacaIntelektron.Ip = controladorActual.Intelek_IP;
                // Convert.ToUInt16 throws for node numbers outside 0–65535.
                ObjPlacaIntelektron.NroNodo = Convert.ToUInt16(controladorActual.Intelek_NroNodo);
                ObjPlacaIntelektron.NroSerie = controladorActual.Nro_Serie;
                ObjPlacaIntelektron.Id_Controlador = controladorActual.Id_Controlador;

                ObjPlacaIntelektron.Flag_HayPing = ObjLectorCredenciales.PlacaIntelektronPingActivo(ObjPlacaIntelektron.Ip);

                if (!ObjPlacaIntelektron.Flag_HayPing)
                {
                    MensajeError = "Clase: MDIPpal. \nProcedimiento: " + "cargaLectores" + ". \nPC Host: " + Environment.MachineName + ". \n" + "Hora: " + DateTime.Now.ToString("dd/MM HH:mm") + ". \n" + "Detalle: No hay Ping con la Placa Intelektron. \nIP: " + ObjPlacaIntelektron.Ip + ". \n" + "Nro. Serie: " + ObjPlacaIntelektron.NroSerie + ". \n";
                    // Newlines are stripped so each entry stays on one log line.
                    MensajeErrorSinSaltoLinea = MensajeError.Replace("\n", "");

                    ObjLogicaLogErrores.GrabarLog(ObjEntidadConfigApp.LogAppNombreArch, MensajeErrorSinSaltoLinea);

                    if (ObjEntidadConfigApp.MetodoComunicacion == 1)
                    {
                        ObjLogicaCleverSCA.RegistrarLogErrorPOST(MensajeErrorSinSaltoLinea, "ER", 0, ObjEntidadConfigApp);
                    }

                }

                Lista_Lectores.Add(ObjPlacaIntelektron);
            }

            if (Lista_Lectores.Count > 0)
            {
                frmCleverIntelekSCA2 MDIObs = new frmCleverIntelekSCA2(Lista_Accesos, Lista_Controladores, ObjEntidadConfigApp.ModoOperacion, ObjEntidadConfigApp.ModoEvento, ObjEntidadConfigApp.FechaEvento);
                MDIObs.MdiParent = this;
                MDIObs.Show();
                this.LayoutMdi(MdiLayout.TileHorizontal);
            }
        }

        private void verificarNuevaVersion()
        {
            bool NuevaActu = false;
        }
        /// <summary>
        /// Each mode button does nothing when that mode is already active.
        /// </summary>
        private void btnNormalTodos_Click(object sender, EventArgs e)
        {
            if (ObjEntidadConfigApp.ModoOperacion != "N")
            {

                cambiarEstado("N");
            }

        }

        private void btnLiberadoTodos_Click(object sender, EventArgs e)
        {
            if (ObjEntidadConfigApp.ModoOperacion != "L")
            {

                cambiarEstado("L");
            }


        }

        private void btnPanicoTodos_Click(object sender, EventArgs e)
        {
            if (ObjEntidadConfigApp.ModoOperacion != "P")
            {

                cambiarEstado("P");
            }
        }

        private void btnCambiarFechaEvento_Click(object sender, EventArgs e)
        {
            frmConfigApp _frmConfigApp = new frmConfigApp();
            _frmConfigApp.ShowDialog();
            MessageBox.Show("Recuerde que si realizó un cambio deberá cerrar la aplicación completamente y volver a abrirla para que se tomen las modificaciones");

        }

        private void mostrarBotonesHabilitados()
        {
            switch (ObjEntidadConfigApp.ModoOperacion)
            {
                case "N":
                    this.btnNormalTodos.Enabled = false;
                    this.btnLiberadoTodos.Enabled = true;
                    this.btnPanicoTodos.Enabled = true;
                    break;
                case "L":
                    this.btnNormalTodos.Enabled = true;
                    this.btnLiberadoTodos.Enabled = false;
                    this.btnPanicoTodos.Enabled = true;
                    break;
                case "P":
                    this.btnNormalTodos.Enabled = true;
                    this.btnLiberadoTodos.Enabled = true;
                    this.btnPanicoTodos.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// The new mode is saved first, then every child is closed so cargaLectores leaves exactly
        /// one monitoring window. Panic mode needs the boards reset before it takes effect.
        /// </summary>
        private void cambiarEstado(string pModoOperacion)
        {
            if (pModoOperacion != "P")
            {
                MessageBox.Show("Espere 30 segundos a que la aplicación se reinicie.");
            }
            else
            {
                MessageBox.Show("Para que se active el MODO PÁNICO deberá resetear todas las placas desde el botón 'Resetear Placas'");
            }
            //Relee el archivo: el inicio y el modo Admin lo reescriben después de abrirlo
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["ModoOperacion"].Value = pModoOperacion;
            // Modified writes only the changed setting.
            config.Save(ConfigurationSaveMode.Modified);
            foreach (Form childForm in this.MdiChildren)
            {
                childForm.Close();
            }
            // Reads through the reopened config, so it sees the new ModoOperacion.
            cargarConfiguraciones();
            mostrarBotonesHabilitados();
            cargaLectores();
        }

        #region Tray Form
        private void notifyIconTray_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }


        private void btnRptCD_ES_Click(object sender, EventArgs e)
        {
            frmRptCD_ES _frmRptCD_ES = new frmRptCD_ES(ObjEntidadConfigApp.ServidorPOST, ObjEntidadConfigApp.BaseDatos, ObjEntidadConfigApp.TokenAPI);
            _frmRptCD_ES.Show();
        }


        private void cerrarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void MDIPpal_Resize(object sender, EventArgs e)
        {
        }

        private void restaurarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }
        #endregion

        private void btnReconectar_Click(object sender, EventArgs e)
        {
            // ActiveForm is null when the application lacks focus, and then nothing happens. With
            // a child open, the first press only closes it and a second press reloads the boards.
            Form ACTIVA = Form.ActiveForm;
            if (ACTIVA != null)
            {
                Form VentanaHija = ACTIVA.ActiveMdiChild;
                if (VentanaHija != null)
                {
                    VentanaHija.Close();
                    VentanaHija.Dispose();
                }
                else
                {
                    cargaLectores();
                }
            }

        }

        private void btnLogDetallado_Click(object sender, EventArgs e)
        {
            frmLogDetallado _frmLogDetallado = new frmLogDetallado(ObjEntidadConfigApp.ServidorPOST, ObjEntidadConfigApp.BaseDatos, ObjEntidadConfigApp.TokenAPI);
            _frmLogDetallado.Show();
        }

        private void btnAdmin_Click(object sender, EventArgs e)
        {
            // 1) Pedir clave
            var pass = PromptPassword("Modo Admin", "Ingrese la clave:");
            // Cancel and an empty entry both abort.
            if (string.IsNullOrEmpty(pass)) return;

            // 2) Verificar clave
            if (!AdminAuth.Verify(pass))
            {
                MessageBox.Show("Clave inválida.", "Admin",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 3) Abrir config EXE actual
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // 4) Preguntar acción
            var op = MessageBox.Show(
                "Sí = Editar (desproteger → abrir en Notepad → proteger)\n" +
                "No = Exportar copia en plano\n" +
                "Cancelar = salir",
                "Modo Admin",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question);

            if (op == DialogResult.Yes)
            {
                try
                {
                    // Desproteger secciones encriptadas
                    ConfigSecurity.Unprotect(config, "connectionStrings");
                    ConfigSecurity.Unprotect(config, "appSettings");

                    // Abrir Notepad con el archivo
                    var p = System.Diagnostics.Process.Start("notepad.exe", "\"" + config.FilePath + "\"");
                    p.WaitForExit();

                    // Releer configuración actualizada
                    var newConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                    // Volver a proteger
                    ConfigSecurity.Protect(newConfig, "connectionStrings");
                    ConfigSecurity.Protect(newConfig, "appSettings");

                    // Refrescar secciones en memoria
                    ConfigurationManager.RefreshSection("connectionStrings");
                    ConfigurationManager.RefreshSection("appSettings");

                    MessageBox.Show("Configuración protegida nuevamente.", "Admin",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // A failure here can leave the sections decrypted on disk. The message tells
                    // the user.
                    var res = MessageBox.Show(
                        "Se detectaron cambios en la configuración mientras estaba abierta.\n" +
                        "Detalle: " + ex.Message + "\n" +
                        "Para aplicar los cambios de forma segura es necesario cerrar y reiniciar la aplicación.\n\n" +
                        "¿Querés cerrar y reiniciar ahora?",
                        "Reinicio necesario",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (res == DialogResult.Yes)
                    {
                        Application.Restart();
                        // Application.Restart starts a new copy, and Exit ends this one at once.
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show(
                            "La configuración quedó sin reproteger. Se recomienda reiniciar manualmente.",
                            "Advertencia",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
            }
            else if (op == DialogResult.No)
            {
                // Solo exportar copia sin proteger
                try
                {
                    ConfigSecurity.ExportPlainCopy();
                    MessageBox.Show("Copia en plano exportada correctamente.", "Admin",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception x)
                {
                    MessageBox.Show("Error exportando la configuración: " + x.Message, "Admin",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Returns null on Cancel and the typed text on OK, including an empty string.
        /// </summary>
        private string PromptPassword(string title = "Modo Admin", string message = "Ingrese la clave:")
        {
            var form = new Form()
            {
                Width = 360,
                Height = 160,
                Text = title,
                StartPosition = FormStartPosition.CenterParent
            };

            var lbl = new Label() { Left = 15, Top = 15, Text = message, AutoSize = true };
            var txt = new TextBox() { Left = 15, Top = 40, Width = 310, UseSystemPasswordChar = true };
            var btnOk = new Button() { Text = "OK", Left = 165, Width = 75, Top = 75, DialogResult = DialogResult.OK };
            var btnCancel = new Button() { Text = "Cancelar", Left = 250, Width = 75, Top = 75, DialogResult = DialogResult.Cancel };

            form.Controls.Add(lbl);
            form.Controls.Add(txt);
            form.Controls.Add(btnOk);
            form.Controls.Add(btnCancel);

            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;

            // Reads the text before Dispose releases the controls.
            var res = form.ShowDialog() == DialogResult.OK ? txt.Text : null;
            form.Dispose();
            return res;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIPpal));
            this.menuSuperior = new System.Windows.Forms.MenuStrip();
            this.lblModoEvento = new System.Windows.Forms.Label();
            this.lblFechaEvento = new System.Windows.Forms.Label();
            this.btnCambiarFechaEvento = new System.Windows.Forms.Button();
            this.notifyIconTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restaurarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cerrarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPanicoTodos = new System.Windows.Forms.Button();
            this.btnNormalTodos = new System.Windows.Forms.Button();
            this.btnLiberadoTodos = new System.Windows.Forms.Button();
            this.btnRptCD_ES = new System.Windows.Forms.Button();
            this.btnReconectar = new System.Windows.Forms.Button();
            this.btnLogDetallado = new System.Windows.Forms.Button();
            this.btnAdmin = new System.Windows.Forms.Button();
            this.contextMenuStripTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuSuperior
            // 
            this.menuSuperior.AutoSize = false;
            this.menuSuperior.Location = new System.Drawing.Point(0, 0);
            this.menuSuperior.Name = "menuSuperior";
            this.menuSuperior.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuSuperior.Size = new System.Drawing.Size(937, 48);
            this.menuSuperior.TabIndex = 9;
            this.menuSuperior.Text = "menuStrip1";
            // 
            // lblModoEvento
            // 
            this.lblModoEvento.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblModoEvento.AutoSize = true;
            this.lblModoEvento.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModoEvento.Location = new System.Drawing.Point(623, 10);
            this.lblModoEvento.Name = "lblModoEvento";
            this.lblModoEvento.Size = new System.Drawing.Size(73, 24);
            this.lblModoEvento.TabIndex = 11;
            this.lblModoEvento.Text = "MODO";
            // 
            // lblFechaEvento
            // 
            this.lblFechaEvento.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFechaEvento.AutoSize = true;
            this.lblFechaEvento.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFechaEvento.ForeColor = System.Drawing.Color.Red;
            this.lblFechaEvento.Location = new System.Drawing.Point(708, 3);
            this.lblFechaEvento.Name = "lblFechaEvento";
            this.lblFechaEvento.Size = new System.Drawing.Size(159, 20);
            this.lblFechaEvento.TabIndex = 12;
            this.lblFechaEvento.Text = "Fecha del Evento: ";
            this.lblFechaEvento.Visible = false;
            // 
            // btnCambiarFechaEvento
            // 
            this.btnCambiarFechaEvento.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCambiarFechaEvento.Location = new System.Drawing.Point(822, 22);
            this.btnCambiarFechaEvento.Name = "btnCambiarFechaEvento";
            this.btnCambiarFechaEvento.Size = new System.Drawing.Size(107, 22);
            this.btnCambiarFechaEvento.TabIndex = 14;
            this.btnCambiarFechaEvento.Text = "Cambiar Fecha";
            this.btnCambiarFechaEvento.UseVisualStyleBackColor = true;
            this.btnCambiarFechaEvento.Click += new System.EventHandler(this.btnCambiarFechaEvento_Click);
            // 
            // notifyIconTray
            // 
            this.notifyIconTray.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIconTray.BalloonTipText = "DorleDor Minimizado";
            this.notifyIconTray.BalloonTipTitle = "DorleDor";
            this.notifyIconTray.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIconTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconTray.Icon")));
            this.notifyIconTray.Text = "DorleDor";
            this.notifyIconTray.Visible = true;
            this.notifyIconTray.DoubleClick += new System.EventHandler(this.notifyIconTray_DoubleClick);
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restaurarToolStripMenuItem,
            this.cerrarToolStripMenuItem});
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            this.contextMenuStripTray.Size = new System.Drawing.Size(124, 48);
            // 
            // restaurarToolStripMenuItem
            // 
            this.restaurarToolStripMenuItem.Name = "restaurarToolStripMenuItem";
            this.restaurarToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.restaurarToolStripMenuItem.Text = "&Restaurar";
            this.restaurarToolStripMenuItem.Click += new System.EventHandler(this.restaurarToolStripMenuItem_Click);
            // 
            // cerrarToolStripMenuItem
            // 
            this.cerrarToolStripMenuItem.Name = "cerrarToolStripMenuItem";
            this.cerrarToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.cerrarToolStripMenuItem.Text = "&Cerrar";
            this.cerrarToolStripMenuItem.Click += new System.EventHandler(this.cerrarToolStripMenuItem_Click);
            // 
            // btnPanicoTodos
            // 
            this.btnPanicoTodos.Image = ((System.Drawing.Image)(resources.GetObject("btnPanicoTodos.Image")));
            this.btnPanicoTodos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPanicoTodos.Location = new System.Drawing.Point(191, 4);
            this.btnPanicoTodos.Name = "btnPanicoTodos";
            this.btnPanicoTodos.Size = new System.Drawing.Size(86, 40);
            this.btnPanicoTodos.TabIndex = 4;
            this.btnPanicoTodos.Text = "PÁNICO";
            this.btnPanicoTodos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPanicoTodos.UseVisualStyleBackColor = true;
            this.btnPanicoTodos.Click += new System.EventHandler(this.btnPanicoTodos_Click);
            // 
            // btnNormalTodos
            // 
            this.btnNormalTodos.Image = ((System.Drawing.Image)(resources.GetObject("btnNormalTodos.Image")));
            this.btnNormalTodos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNormalTodos.Location = new System.Drawing.Point(7, 4);
            this.btnNormalTodos.Name = "btnNormalTodos";
            this.btnNormalTodos.Size = new System.Drawing.Size(86, 40);
            this.btnNormalTodos.TabIndex = 3;
            this.btnNormalTodos.Text = "NORMAL";
            this.btnNormalTodos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNormalTodos.UseVisualStyleBackColor = true;
            this.btnNormalTodos.Click += new System.EventHandler(this.btnNormalTodos_Click);
            // 
            // btnLiberadoTodos
            // 
            this.btnLiberadoTodos.Image = ((System.Drawing.Image)(resources.GetObject("btnLiberadoTodos.Image")));
            this.btnLiberadoTodos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLiberadoTodos.Location = new System.Drawing.Point(99, 4);
            this.btnLiberadoTodos.Name = "btnLiberadoTodos";
            this.btnLiberadoTodos.Size = new System.Drawing.Size(86, 40);
            this.btnLiberadoTodos.TabIndex = 2;
            this.btnLiberadoTodos.Text = "LIBERAR";
            this.btnLiberadoTodos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLiberadoTodos.UseVisualStyleBackColor = true;
            this.btnLiberadoTodos.Click += new System.EventHandler(this.btnLiberadoTodos_Click);
            // 
            // btnRptCD_ES
            // 
            this.btnRptCD_ES.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRptCD_ES.Location = new System.Drawing.Point(283, 4);
            this.btnRptCD_ES.Name = "btnRptCD_ES";
            this.btnRptCD_ES.Size = new System.Drawing.Size(86, 40);
            this.btnRptCD_ES.TabIndex = 16;
            this.btnRptCD_ES.Text = "Reporte";
            this.btnRptCD_ES.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRptCD_ES.UseVisualStyleBackColor = true;
            this.btnRptCD_ES.Click += new System.EventHandler(this.btnRptCD_ES_Click);
            // 
            // btnReconectar
            // 
            this.btnReconectar.Image = ((System.Drawing.Image)(resources.GetObject("btnReconectar.Image")));
            this.btnReconectar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReconectar.Location = new System.Drawing.Point(375, 4);
            this.btnReconectar.Name = "btnReconectar";
            this.btnReconectar.Size = new System.Drawing.Size(103, 40);
            this.btnReconectar.TabIndex = 18;
            this.btnReconectar.Text = "RECONECTAR";
            this.btnReconectar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReconectar.UseVisualStyleBackColor = true;
            this.btnReconectar.Click += new System.EventHandler(this.btnReconectar_Click);
            // 
            // btnLogDetallado
            // 
            this.btnLogDetallado.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLogDetallado.Location = new System.Drawing.Point(484, 4);
            this.btnLogDetallado.Name = "btnLogDetallado";
            this.btnLogDetallado.Size = new System.Drawing.Size(86, 40);
            this.btnLogDetallado.TabIndex = 20;
            this.btnLogDetallado.Text = "Log Detallado";
            this.btnLogDetallado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLogDetallado.UseVisualStyleBackColor = true;
            this.btnLogDetallado.Click += new System.EventHandler(this.btnLogDetallado_Click);
            // 
            // btnAdmin
            // 
            this.btnAdmin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdmin.Location = new System.Drawing.Point(576, 4);
            this.btnAdmin.Name = "btnAdmin";
            this.btnAdmin.Size = new System.Drawing.Size(86, 40);
            this.btnAdmin.TabIndex = 22;
            this.btnAdmin.Text = "Configuración";
            this.btnAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdmin.UseVisualStyleBackColor = true;
            this.btnAdmin.Click += new System.EventHandler(this.btnAdmin_Click);
            // 
            // MDIPpal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(937, 561);
            this.Controls.Add(this.btnAdmin);
            this.Controls.Add(this.btnLogDetallado);
            this.Controls.Add(this.btnReconectar);
            this.Controls.Add(this.btnRptCD_ES);
            this.Controls.Add(this.btnCambiarFechaEvento);
            this.Controls.Add(this.lblFechaEvento);
            this.Controls.Add(this.lblModoEvento);
            this.Controls.Add(this.btnPanicoTodos);
            this.Controls.Add(this.btnNormalTodos);
            this.Controls.Add(this.btnLiberadoTodos);
            this.Controls.Add(this.menuSuperior);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MDIPpal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CleverSCA - Intelek";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIPpal_Load);
            this.Resize += new System.EventHandler(this.MDIPpal_Resize);
            this.contextMenuStripTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
