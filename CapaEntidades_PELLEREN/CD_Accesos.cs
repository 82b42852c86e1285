/*
 * Describes an access point by id and name, with counts of its controllers and of those connected.
 * The constructor starts every value at zero or an empty string. The class does not tie the two
 * counts together, so any limit between them is up to the code that sets them.
 */
namespace CapaEntidades_PELLEREN
{
    public class CD_Accesos
    {
        #region "Campos privados"
        private int id_Acceso;
        private string acceso;
        private int cant_Controladores;
        private int cant_Controladores_Conectados;
        #endregion
        #region "Constructor de clase"
        public CD_Accesos()
        {
            Id_Acceso = 0;
            Acceso = "";
            Cant_Controladores = 0;
            Cant_Controladores_Conectados = 0;
        }
        #endregion
        #region "Propiedades Publicas"
        public int Id_Acceso { get => id_Acceso; set => id_Acceso = value; }
        public string Acceso { get => acceso; set => acceso = value; }
        public int Cant_Controladores { get => cant_Controladores; set => cant_Controladores = value; }
        public int Cant_Controladores_Conectados { get => cant_Controladores_Conectados; set => cant_Controladores_Conectados = value; }
        #endregion
    }
}
