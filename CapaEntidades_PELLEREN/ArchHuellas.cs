/*
 * Carries a uint credential number, a byte Nro and a byte array Huella. The properties read and
 * write the fields directly, so the array is stored and returned by reference.
 */
namespace CapaEntidades_PELLEREN
{
    public class ArchHuellas
    {
        private uint credencial_nro_Intelektron;
        private byte nro;
        private byte[] huella;

        public uint Credencial_nro_Intelektron { get => credencial_nro_Intelektron; set => credencial_nro_Intelektron = value; }
        public byte Nro { get => nro; set => nro = value; }
        public byte[] Huella { get => huella; set => huella = value; }
    }
}
