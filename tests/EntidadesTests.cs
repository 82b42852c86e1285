using System;
using CapaEntidades_PELLEREN;
using Xunit;

namespace DorleDor.Tests
{
    public class EntidadesTests
    {
        [Fact]
        public void HuellaHexadecimalPasaABytes()
        {
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0xFF, 0x00 }, new LectorHuellas().ConvertirHexStringAByteArray("0A1bFF00"));
            Assert.Throws<ArgumentException>(() => new LectorHuellas().ConvertirHexStringAByteArray("ABC"));
            Assert.Throws<FormatException>(() => new LectorHuellas().ConvertirHexStringAByteArray("ZZ"));
        }

        [Fact]
        public void FechaDeLaPlacaTomaCadaCampo()
        {
            Estructuras.Fecha f = new Estructuras().DateTimeToFecha(new DateTime(2024, 3, 2, 14, 5, 9), false);
            Assert.Equal(new ushort[] { 2024, 3, 2, 14, 5, 9 }, new ushort[] { f.year, f.month, f.day, f.hour, f.minute, f.second });
        }
    }
}
