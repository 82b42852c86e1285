/*
 * Pairs a numeric id with a description text; with no constructor, they start as 0 and null.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_Motivos
    {
        private int id_CD_Motivo;
        private string descripcion;

        public int Id_CD_Motivo { get => id_CD_Motivo; set => id_CD_Motivo = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
    }
}
