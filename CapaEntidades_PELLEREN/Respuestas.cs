namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Textos de las causas que informa la libreria de las placas en el evento de conexion.
    /// </summary>
    public class Respuestas
    {
        public string ResultadoConexion(uint pCausa)
        {
            switch (pCausa)
            {
                case 3: return "[Status] Device was found";
                default: return "[Error] Se perdió el enlace con el dispositivo";
            }
        }
    }
}
