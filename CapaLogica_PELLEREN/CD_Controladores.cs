using System.Collections.Generic;
using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    public class CD_Controladores
    {
        /// <summary>
        /// Controladores que maneja esta PC, con sus lectores en Lista_Lectores_Conectados
        /// </summary>
        public List<CapaEntidades_PELLEREN.CD_Controladores> TraerControladoresIntelektron(ConfiguracionesApp pObjConfigApp)
        {
            return new CleverSCA().TraerControladoresIntelektronPOST(pObjConfigApp);
        }
    }
}
