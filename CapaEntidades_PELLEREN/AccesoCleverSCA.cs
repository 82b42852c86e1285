using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Access record read from a controller. The regions below separate the properties that only
    /// this class carries from those that match the CLEVER_SCA_REC_STRUCT fields.
    /// </summary>
    public class AccesoCleverSCA
    {
        private int id_Controlador;             // Indica donde se produjo el acceso
        private char tipoAcceso;                // TipoAcceso = "E" o "S"
        private DateTime fecha;                 // Fecha/Hora con la que se produjo la Entrada/Salida
        private DateTime fechaEvento;               // Fecha/Hora precisa del acceso
        private string tag;
        private int doc;
        private string hue;
        private string cba;
        private string dma;
        private int flag_Permite_Paso;

        public AccesoCleverSCA()
        {
            id_Controlador = 0;
            // A new record starts as an entry ('E'). Callers that record an exit must set 'S'
            // explicitly.
            tipoAcceso = 'E';
            fecha = DateTime.Now;
            // 1900-01-01 01:01:01.531 is the "not yet set" value for the event time.
            // DateTime.MinValue is avoided, and ParseExact with the invariant culture makes the
            // result the same on any machine locale.
            fechaEvento = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            tag = "";
            doc = 0;
            hue = "";
            cba = "";
            dma = "";
            // Zero is the starting value until a reply or validation sets the flag.
            flag_Permite_Paso = 0;
        }
        #region "Propiedades que están en Clase Acceso pero no en estructura CLEVER_SCA_REC_STRUCT"
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }           // Indica donde se produjo el acceso
        public char TipoAcceso { get => tipoAcceso; set => tipoAcceso = value; }                       // TipoAcceso = "E" o "S"
        #endregion
        #region "Propiedades que están en Clase Acceso y en estructura CLEVER_SCA_REC_STRUCT"
        public DateTime Fecha { get => fecha; set => fecha = value; }                                   // Fecha/Hora con la que se produjo la Entrada/Salida
        public DateTime FechaEvento { get => fechaEvento; set => fechaEvento = value; }                     // Fecha/Hora precisa del acceso
        public string Tag { get => tag; set => tag = value; }
        public int Doc { get => doc; set => doc = value; }
        public string Hue { get => hue; set => hue = value; }
        public string Cba { get => cba; set => cba = value; }
        public string Dma { get => dma; set => dma = value; }
        public int Flag_Permite_Paso { get => flag_Permite_Paso; set => flag_Permite_Paso = value; }
        #endregion
    }
}
