using CapaLogica_PELLEREN;

namespace DorleDor
{
    /// <summary>
    /// Ultimas entradas del log del servidor, de un acceso (0 = todos). Misma pantalla que el
    /// reporte de entradas y salidas, sin la forma filtrada.
    /// </summary>
    public class frmLogDetallado : frmRptCD_ES
    {
        public frmLogDetallado(string pServidorPOST, string pBaseDatos, string pTokenAPI) : base(pServidorPOST, pBaseDatos, pTokenAPI)
        {
            Text = "Log Detallado";
            chkFiltrado.Visible = false;
        }

        protected override object Consultar(int pCantRegistros, int pId_Acceso)
        {
            return ObjLogicaCleverSCA.CP_CD_LOG_Detallado_Ult_Accesos_POST(ObjEntidadConfigApp, pCantRegistros, pId_Acceso);
        }
    }
}
