/*
 * Holds the configuration and live state of one controller: its identity and access-point link,
 * device connection settings and timeouts, behaviour flags, the connection handle, and the last
 * credential and access exchanged. The constructor gives every field a value, so a fresh instance
 * has no null string, object or list. Code can therefore read Ult_Registro_Acceso_Leido,
 * Ult_Respuesta_Acceso_Recibida or Lista_Lectores_Conectados without a null check. Instances link
 * to CD_Controladores_Lectores through the reader list, and to AccesoCleverSCA and
 * RespuestaCleverSCA through the last-read slots. Every property passes straight through to its
 * field.
 */
using System;
using System.Collections.Generic;

namespace CapaEntidades_PELLEREN
{
    public class CD_Controladores
    {
        #region "Campos privados"
        private int id_Controlador;
        private string controlador;
        private string nro_Serie;
        private int id_Acceso;
        private string acceso;
        private string tipo;
        private char estado;
        private string intelek_IP;
        private ushort intelek_NroNodo;
        private int intelek_Puerto_Host;
        private int intelek_Timeout_Envio;
        /// <summary>
        /// This is the only timeout kept as uint, so it cannot go negative, and mixing it with the
        /// int timeouts needs a cast, for example when comparing it with Intelek_Timeout_Envio.
        /// </summary>
        private uint intelek_Timeout_Recepcion;
        private int intelek_Timeout_EnvioKA;
        private int intelek_Cant_ReintKA;
        private string intelek_Cred_Tipo;
        private bool intelek_Flag_Ent_Huella;
        private bool intelek_Flag_Sal_Huella;
        private bool flag_Valida_API_Externa;
        private char aPI_Externa_Tipo;
        private bool flag_Evento;
        private bool flag_AntiPassBack;
        private int tiempo_Antirebote;
        private bool flag_HayPing;

        // Coneccion al SCA 
        private uint handle;
        /// <summary>
        /// Kept as a string rather than a DateTime and empty until assigned, so any date arithmetic
        /// on it needs parsing first and must handle the empty case.
        /// </summary>
        private string fecha_Conexion_Perdida;

        // Ultimo acceso leido
        private string ult_Credencial_Leida;
        private DateTime ult_Credencial_Leida_Fecha;
        private AccesoCleverSCA ult_Registro_Acceso_Leido;
        private RespuestaCleverSCA ult_Respuesta_Acceso_Recibida;

        // Lista de Lectores Conectados
        private List<CD_Controladores_Lectores> lista_Lectores_Conectados;
        #endregion
        #region "Constructor de clase"
        public CD_Controladores()
        {
            Id_Controlador = 0;
            Controlador = "";
            Nro_Serie = "";
            Id_Acceso = 0;
            Acceso = "";
            // A string here, while AccesoCleverSCA.TipoAcceso is a char starting at 'E', so
            // comparing the two needs a conversion such as Tipo == acceso.TipoAcceso.ToString().
            Tipo = "E";
            Estado = 'N';
            Intelek_IP = "0.0.0.0";
            Intelek_NroNodo = 0;
            Intelek_Puerto_Host = 3001;
            Intelek_Timeout_Envio = 2000;
            Intelek_Timeout_Recepcion = 2000;
            Intelek_Timeout_EnvioKA = 40000;
            Intelek_Cant_ReintKA = 3;
            Intelek_Cred_Tipo = "";
            Intelek_Flag_Ent_Huella = false;
            Intelek_Flag_Sal_Huella = false;
            Flag_Valida_API_Externa = false;
            // Starts as a space character rather than '\0', so a test for the constructor value
            // must compare with ' '.
            API_Externa_Tipo = ' ';
            Flag_Evento = false;
            Flag_AntiPassBack = false;
            Tiempo_Antirebote = 300;
            Flag_HayPing = false;

            // Coneccion al SCA 
            Handle = 0;
            fecha_Conexion_Perdida = "";

            // Ultimo acceso leido
            Ult_Credencial_Leida = "";
            // Parsed with an exact pattern and InvariantCulture, so the result is the same under
            // any regional setting, and the ",fff" part supplies 531 milliseconds. Any real
            // reading is later, so DateTime.Now minus this value spans more than a century until
            // the first credential is stored.
            Ult_Credencial_Leida_Fecha = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            // AccesoCleverSCA's constructor stamps Fecha with DateTime.Now and sets TipoAcceso to
            // 'E', so until it is replaced, the last access record carries this controller's
            // creation time.
            Ult_Registro_Acceso_Leido = new AccesoCleverSCA();
            Ult_Respuesta_Acceso_Recibida = new RespuestaCleverSCA();

            // Lista de Lectores Conectados
            Lista_Lectores_Conectados = new List<CD_Controladores_Lectores>();
        }
        #endregion
        #region "Propiedades Publicas"
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public string Controlador { get => controlador; set => controlador = value; }

        public string Nro_Serie { get => nro_Serie; set => nro_Serie = value; }
        public int Id_Acceso { get => id_Acceso; set => id_Acceso = value; }
        public string Acceso { get => acceso; set => acceso = value; }
        public string Tipo { get => tipo; set => tipo = value; }
        public char Estado { get => estado; set => estado = value; }
        public string Intelek_IP { get => intelek_IP; set => intelek_IP = value; }
        public ushort Intelek_NroNodo { get => intelek_NroNodo; set => intelek_NroNodo = value; }
        public int Intelek_Puerto_Host { get => intelek_Puerto_Host; set => intelek_Puerto_Host = value; }
        public int Intelek_Timeout_Envio { get => intelek_Timeout_Envio; set => intelek_Timeout_Envio = value; }
        public uint Intelek_Timeout_Recepcion { get => intelek_Timeout_Recepcion; set => intelek_Timeout_Recepcion = value; }
        public int Intelek_Timeout_EnvioKA { get => intelek_Timeout_EnvioKA; set => intelek_Timeout_EnvioKA = value; }
        public int Intelek_Cant_ReintKA { get => intelek_Cant_ReintKA; set => intelek_Cant_ReintKA = value; }
        public string Intelek_Cred_Tipo { get => intelek_Cred_Tipo; set => intelek_Cred_Tipo = value; }
        public bool Intelek_Flag_Ent_Huella { get => intelek_Flag_Ent_Huella; set => intelek_Flag_Ent_Huella = value; }
        public bool Intelek_Flag_Sal_Huella { get => intelek_Flag_Sal_Huella; set => intelek_Flag_Sal_Huella = value; }
        public bool Flag_Valida_API_Externa { get => flag_Valida_API_Externa; set => flag_Valida_API_Externa = value; }
        public char API_Externa_Tipo { get => aPI_Externa_Tipo; set => aPI_Externa_Tipo = value; }
        public bool Flag_Evento { get => flag_Evento; set => flag_Evento = value; }
        public bool Flag_AntiPassBack { get => flag_AntiPassBack; set => flag_AntiPassBack = value; }
        public int Tiempo_Antirebote { get => tiempo_Antirebote; set => tiempo_Antirebote = value; }
        public bool Flag_HayPing { get => flag_HayPing; set => flag_HayPing = value; }

        // Coneccion al SCA 
        public uint Handle { get => handle; set => handle = value; }
        public string Fecha_Conexion_Perdida { get => fecha_Conexion_Perdida; set => fecha_Conexion_Perdida = value; }

        // Ultimo acceso leido
        public string Ult_Credencial_Leida { get => ult_Credencial_Leida; set => ult_Credencial_Leida = value; }
        public DateTime Ult_Credencial_Leida_Fecha { get => ult_Credencial_Leida_Fecha; set => ult_Credencial_Leida_Fecha = value; }
        /// <summary>
        /// The setter accepts null, so the non-null state left by the constructor holds only until
        /// a caller replaces the object.
        /// </summary>
        public AccesoCleverSCA Ult_Registro_Acceso_Leido { get => ult_Registro_Acceso_Leido; set => ult_Registro_Acceso_Leido = value; }

        public RespuestaCleverSCA Ult_Respuesta_Acceso_Recibida { get => ult_Respuesta_Acceso_Recibida; set => ult_Respuesta_Acceso_Recibida = value; }

        // Lista de Lectores Conectados
        public List<CD_Controladores_Lectores> Lista_Lectores_Conectados { get => lista_Lectores_Conectados; set => lista_Lectores_Conectados = value; }
        #endregion
    }
}
