using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Conversiones de las plantillas de huella, que el servidor y los archivos guardan en hexadecimal.
    /// </summary>
    public class LectorHuellas
    {
        /// <summary>
        /// "0A1bFF" -> { 0x0A, 0x1B, 0xFF }. Un texto de largo impar o con caracteres no hexadecimales lanza excepcion.
        /// </summary>
        public byte[] ConvertirHexStringAByteArray(string pHex)
        {
            if (pHex.Length % 2 != 0)
            {
                throw new ArgumentException("La huella en hexadecimal tiene un largo impar: " + pHex.Length);
            }
            byte[] aRetorno = new byte[pHex.Length / 2];
            for (int i = 0; i < aRetorno.Length; i++)
            {
                aRetorno[i] = Convert.ToByte(pHex.Substring(i * 2, 2), 16);
            }
            return aRetorno;
        }
    }
}
