namespace CapaLogica_PELLEREN
{
    public class MotorBaseDatos
    {
        /// <summary>
        /// true cuando abre una conexion con Conexion.strConexion
        /// </summary>
        public bool motorBaseDatosActivo()
        {
            return new CleverSCA().ProbarConexion();
        }
    }
}
