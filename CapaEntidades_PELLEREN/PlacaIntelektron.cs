namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Placa Intelektron a la que se abre un enlace: direccion, nodo y el handle del enlace abierto.
    /// </summary>
    public class PlacaIntelektron
    {
        private string ip;
        private ushort nroNodo;
        private string nroSerie;
        private int id_Controlador;
        private bool flag_HayPing;
        private uint handle;

        public string Ip { get => ip; set => ip = value; }
        public ushort NroNodo { get => nroNodo; set => nroNodo = value; }
        public string NroSerie { get => nroSerie; set => nroSerie = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public bool Flag_HayPing { get => flag_HayPing; set => flag_HayPing = value; }
        public uint Handle { get => handle; set => handle = value; }
    }
}
