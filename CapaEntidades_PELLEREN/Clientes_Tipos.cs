/*
 * Pairs a numeric Id_Tipo_Cli, with the same name and type as the field on Clientes, with a
 * description text.
 */
namespace CapaEntidades_PELLEREN
{
    public class Clientes_Tipos
    {
        private int id_Tipo_Cli;
        private string descripcion;

        public int Id_Tipo_Cli { get => id_Tipo_Cli; set => id_Tipo_Cli = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
    }
}
