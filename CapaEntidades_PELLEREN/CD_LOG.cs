/*
 * Holds one log entry: a numeric id, a type, a description and a date kept as a string. There is
 * no constructor, so the strings stay null until assigned.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_LOG
    {
        private int id_log;
        private string tipo;
        private string fecha;
        private string descripcion;

        public int Id_Log { get => id_log; set => id_log = value; }
        public string Tipo { get => tipo; set => tipo = value; }
        public string Fecha { get => fecha; set => fecha = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }

    }
}
