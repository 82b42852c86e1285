/*
 * Holds the instance, database name, user and password strings for a SQL Server connection. The
 * password is a plain string, and all four values are null until assigned.
 */
namespace CapaEntidades_PELLEREN
{
    public class ConexionMSSQL
    {
        private string instancia;
        private string baseDatos;
        private string usuario;
        private string password;

        public string Instancia { get => instancia; set => instancia = value; }
        public string BaseDatos { get => baseDatos; set => baseDatos = value; }
        public string Usuario { get => usuario; set => usuario = value; }
        public string Password { get => password; set => password = value; }
    }
}
