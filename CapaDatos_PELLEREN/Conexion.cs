using System.Configuration;

namespace CapaDatos_PELLEREN
{
    /// <summary>
    /// Cadena de conexion a SQL Server, tomada de la entrada "Conexion" de connectionStrings del
    /// archivo de configuracion del programa.
    /// </summary>
    public class Conexion
    {
        public static string strConexion
        {
            get { return ConfigurationManager.ConnectionStrings["Conexion"].ConnectionString; }
        }
    }
}
