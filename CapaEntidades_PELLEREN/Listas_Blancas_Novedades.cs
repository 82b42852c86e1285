/*
 * Data holder for one pending whitelist change, with no logic of its own. Its credentials are
 * strings, while ListasBlancas stores Credencial_Nro as a uint, so code that compares the two must
 * convert one side.
 */
namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Cambio pendiente de la lista blanca de un controlador: credencial nueva y la anterior a borrar.
    /// </summary>
    public class Listas_Blancas_Novedades
    {
        private int id_Controlador;
        private int id_Novedad;
        private int id_Cliente;
        private string credencial_Nro;
        private string credencial_Nro_Anterior;
        private string razon_Social;
        /// <summary>
        /// An int rather than a bool, so any value the server sends is kept as it is.
        /// </summary>
        private int flag_Tiene_Huella;

        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public int Id_Novedad { get => id_Novedad; set => id_Novedad = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public string Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
        public string Credencial_Nro_Anterior { get => credencial_Nro_Anterior; set => credencial_Nro_Anterior = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public int Flag_Tiene_Huella { get => flag_Tiene_Huella; set => flag_Tiene_Huella = value; }
    }
}
