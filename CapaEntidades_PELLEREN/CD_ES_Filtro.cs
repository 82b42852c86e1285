/*
 * Holds filter values for entry and exit records, mirroring CD_ES without Id_ES, Tipo and
 * Observacion. With no constructor, unset strings are null and unset ids are 0, so code reading a
 * filter has to decide whether null or 0 means no criterion.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_ES_Filtro
    {
        private string fecha;
        private string hora;
        private string id_Tarjeta;
        private int id_Cliente;
        private string razon_Social;
        private string resultado;
        private int id_Controlador;
        private string controlador;
        private int id_Acceso;
        private string acceso;

        public string Fecha { get => fecha; set => fecha = value; }
        public string Hora { get => hora; set => hora = value; }
        public string Id_Tarjeta { get => id_Tarjeta; set => id_Tarjeta = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public string Resultado { get => resultado; set => resultado = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public string Controlador { get => controlador; set => controlador = value; }
        public int Id_Acceso { get => id_Acceso; set => id_Acceso = value; }
        public string Acceso { get => acceso; set => acceso = value; }
    }
}
