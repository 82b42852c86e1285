/*
 * Describes one reader attached to a controller: its id, an active flag, the owning controller id,
 * and text for direction, reader type, conversion, source id, maker and notes. The constructor
 * sets Activo to true and every string to empty, so a new reader is active and has no null text.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_Controladores_Lectores
    {
        #region "Campos privados"
        private int id_Lector;
        private bool activo;
        /// <summary>
        /// Refers to CD_Controladores.Id_Controlador, but nothing here checks that the controller
        /// exists or that this reader is in that controller's Lista_Lectores_Conectados.
        /// </summary>
        private int id_Controlador;
        private string sentido_Acceso;
        private string tipo_Lector;
        private string tipo_Conversion;
        private string source_Id;
        private string fabricante;
        private string observacion;
        #endregion
        #region "Constructor de clase"
        public CD_Controladores_Lectores()
        {
            Id_Lector = 0;
            // A bool that starts true, unlike the int Activo on Clientes, which starts at 0.
            Activo = true;
            Id_Controlador = 0;
            Sentido_Acceso = "";
            Tipo_Lector = "";
            Tipo_Conversion = "";
            Source_Id = "";
            Fabricante = "";
            Observacion = "";
        }
        #endregion
        #region "Propiedades Publicas"
        public int Id_Lector { get => id_Lector; set => id_Lector = value; }
        public bool Activo { get => activo; set => activo = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public string Sentido_Acceso { get => sentido_Acceso; set => sentido_Acceso = value; }
        public string Tipo_Lector { get => tipo_Lector; set => tipo_Lector = value; }
        public string Tipo_Conversion { get => tipo_Conversion; set => tipo_Conversion = value; }
        public string Source_Id { get => source_Id; set => source_Id = value; }
        public string Fabricante { get => fabricante; set => fabricante = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        #endregion
    }
}
