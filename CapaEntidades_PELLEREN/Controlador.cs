namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Controlador identificado en el servidor por su numero de serie, con sus comandos de entrada y salida.
    /// </summary>
    public class Controlador
    {
        private string nro_Serie;
        private int id_Controlador;
        private string ent_Comando;
        private string sal_Comando;

        public string Nro_Serie { get => nro_Serie; set => nro_Serie = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public string Ent_Comando { get => ent_Comando; set => ent_Comando = value; }
        public string Sal_Comando { get => sal_Comando; set => sal_Comando = value; }
    }
}
