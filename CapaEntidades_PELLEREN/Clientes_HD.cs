/*
 * Links a client id and a byte Nro to sample data held both as a string (HuellaST) and as bytes
 * (Huella), plus a uint credential. The two data forms are separate fields, and nothing keeps them
 * in step.
 */
namespace CapaEntidades_PELLEREN
{
    public class Clientes_HD
    {
        private int id_Cliente;
        private byte nro;
        private string huellaST;
        private byte[] huella;
        private uint credencial_Nro;

        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public byte Nro { get => nro; set => nro = value; }
        public string HuellaST { get => huellaST; set => huellaST = value; }
        public byte[] Huella { get => huella; set => huella = value; }
        public uint Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
    }
}
