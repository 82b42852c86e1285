/*
 * Carries one entry or exit record. It holds the date and time as separate strings, a type, a card
 * id, the client id and company name, a result, notes, and the controller and access point by both
 * id and name. There is no constructor, so strings start as null and ints as 0 until they are
 * assigned.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_ES
    {
        private int id_ES;
        /// <summary>
        /// Fecha and Hora are plain strings, so their format is whatever the filling code writes.
        /// Sorting them as text matches time order only for fixed-width forms such as yyyy-MM-dd
        /// and HH:mm:ss.
        /// </summary>
        private string fecha;
        private string hora;
        private string tipo;
        private string id_Tarjeta;
        private int id_Cliente;
        private string razon_Social;
        private string resultado;
        private string observacion;
        private int id_Controlador;
        private string controlador;
        private int id_Acceso;
        private string acceso;

        public int Id_ES { get => id_ES; set => id_ES = value; }
        public string Fecha { get => fecha; set => fecha = value; }
        public string Hora { get => hora; set => hora = value; }
        public string Tipo { get => tipo; set => tipo = value; }
        public string Id_Tarjeta { get => id_Tarjeta; set => id_Tarjeta = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public string Resultado { get => resultado; set => resultado = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public string Controlador { get => controlador; set => controlador = value; }
        public int Id_Acceso { get => id_Acceso; set => id_Acceso = value; }
        public string Acceso { get => acceso; set => acceso = value; }
    }
}
