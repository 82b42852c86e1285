namespace CapaLogica_PELLEREN
{
    /// <summary>
    /// Los formularios llaman a CleverSCA de la capa logica tal como esta escrita en la capa de datos:
    /// es la misma clase.
    /// </summary>
    public class CleverSCA : CapaDatos_PELLEREN.CleverSCA
    {
    }
}
