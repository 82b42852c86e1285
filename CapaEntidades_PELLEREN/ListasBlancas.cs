namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Fila de la lista blanca. El orden de las propiedades es el de las columnas de la grilla:
    /// 1 = nombre, 2 = numero de credencial, 4 = mensaje del display.
    /// </summary>
    public class ListasBlancas
    {
        private int id_Acceso;
        private string razon_Social;
        private uint credencial_Nro;
        private int id_Cliente;
        private string mensaje;

        public int Id_Acceso { get => id_Acceso; set => id_Acceso = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public uint Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public string Mensaje { get => mensaje; set => mensaje = value; }
    }
}
