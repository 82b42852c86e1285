using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    /// <summary>
    /// Validacion externa de socios de tipo "M", consultada por POST al mismo servidor.
    /// </summary>
    public class CleverSCA_API_Welvilor
    {
        public bool API_Welvilor_Validar_SocioPOST(int pId_Cliente, ConfiguracionesApp pObjConfigApp)
        {
            return new CleverSCA().API_Welvilor_Validar_SocioPOST(pId_Cliente, pObjConfigApp);
        }
    }
}
