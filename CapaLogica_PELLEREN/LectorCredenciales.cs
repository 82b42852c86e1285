using System;
using System.Net.NetworkInformation;
using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    public class LectorCredenciales
    {
        /// <summary>
        /// true si la IP responde al ping (ICMP) dentro de un segundo
        /// </summary>
        public bool PlacaIntelektronPingActivo(string pIp)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(pIp, 1000).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Credencial en hexadecimal de 8 digitos: 305419896 -> "12345678"
        /// </summary>
        public string ConvertirFormatoH08(uint pAccess_id)
        {
            return pAccess_id.ToString("X8");
        }

        /// <summary>
        /// Credencial en hexadecimal de 14 digitos: 255 -> "000000000000FF"
        /// </summary>
        public string ConvertirFormatoH14(uint pAccess_id)
        {
            return pAccess_id.ToString("X14");
        }

        /// <summary>
        /// Credencial en decimal de 10 digitos: 123456 -> "0000123456"
        /// </summary>
        public string ConvertirFormatoD10(uint pAccess_id)
        {
            return pAccess_id.ToString("D10");
        }

        /// <summary>
        /// Inversa de Estructuras.DateTimeToFecha
        /// </summary>
        public DateTime FechaToDateTime(Estructuras.Fecha pFecha)
        {
            return new DateTime(pFecha.year, pFecha.month, pFecha.day, pFecha.hour, pFecha.minute, pFecha.second);
        }
    }
}
