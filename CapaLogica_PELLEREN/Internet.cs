using System.Net.NetworkInformation;

namespace CapaLogica_PELLEREN
{
    public class Internet
    {
        /// <summary>
        /// true si hay alguna red disponible
        /// </summary>
        public bool hayInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// true si el host del servidor POST responde al ping
        /// </summary>
        public bool hostPostActivo(string pHost)
        {
            return new LectorCredenciales().PlacaIntelektronPingActivo(pHost);
        }
    }
}
