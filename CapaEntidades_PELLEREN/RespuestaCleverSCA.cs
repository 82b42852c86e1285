/*
 * Holds the server's reply to an access attempt, with no logic of its own. The constructor gives
 * every field a non-null, zero-like start, so an object that is never filled reads as not enabled
 * and shows an empty message.
 */
namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Respuesta del servidor a un acceso: si habilita el paso, el mensaje para el display y el cliente.
    /// </summary>
    public class RespuestaCleverSCA
    {
        private short flag_Habilitado;
        private string mensaje;
        private string info;
        private string foto;
        private int id_Cliente;
        private int id_Cliente_Ref;
        /// <summary>
        /// Plain int with no unit applied in this class.
        /// </summary>
        private int tiempo_Mensaje;
        private string ape_Nom;

        /// <summary>
        /// The strings start as "" rather than null, so display and concatenation code can use them
        /// before they are set.
        /// </summary>
        public RespuestaCleverSCA()
        {
            flag_Habilitado = 0;
            mensaje = "";
            info = "";
            foto = "";
            id_Cliente = 0;
            id_Cliente_Ref = 0;
            tiempo_Mensaje = 0;
            ape_Nom = "";
        }

        public short Flag_Habilitado { get => flag_Habilitado; set => flag_Habilitado = value; }
        public string Mensaje { get => mensaje; set => mensaje = value; }
        public string Info { get => info; set => info = value; }
        public string Foto { get => foto; set => foto = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public int Id_Cliente_Ref { get => id_Cliente_Ref; set => id_Cliente_Ref = value; }
        public int Tiempo_Mensaje { get => tiempo_Mensaje; set => tiempo_Mensaje = value; }
        public string Ape_Nom { get => ape_Nom; set => ape_Nom = value; }
    }
}
