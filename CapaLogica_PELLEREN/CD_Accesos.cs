using System.Collections.Generic;
using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    public class CD_Accesos
    {
        /// <summary>
        /// Accesos que controla esta PC (el servidor la identifica por ServidorIP)
        /// </summary>
        public List<CapaEntidades_PELLEREN.CD_Accesos> TraerAccesosIntelektron(ConfiguracionesApp pObjConfigApp)
        {
            return new CleverSCA().TraerAccesosIntelektronPOST(pObjConfigApp);
        }
    }
}
