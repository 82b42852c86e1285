/*
 * Text-only record of a client's last access. Date and time stay unparsed strings, so their format
 * is whatever the server sends.
 */
namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Ultimo acceso de un cliente, tal como lo informa el servidor.
    /// </summary>
    public class Ultimos_Acceso
    {
        private string fecha;
        private string hora;
        private string resultado;
        private string motivo;
        private string acceso;
        private string controlador;

        public string Fecha { get => fecha; set => fecha = value; }
        public string Hora { get => hora; set => hora = value; }
        public string Resultado { get => resultado; set => resultado = value; }
        public string Motivo { get => motivo; set => motivo = value; }
        public string Acceso { get => acceso; set => acceso = value; }
        public string Controlador { get => controlador; set => controlador = value; }
    }
}
