using System;
using System.IO;

namespace CapaLogica_PELLEREN
{
    public class Log_Errores
    {
        /// <summary>
        /// Agrega al archivo una linea con la fecha y el texto
        /// </summary>
        public void GrabarLog(string pArchivo, string pTexto)
        {
            lock (typeof(Log_Errores))
            {
                File.AppendAllText(pArchivo, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - " + pTexto + Environment.NewLine);
            }
        }
    }
}
