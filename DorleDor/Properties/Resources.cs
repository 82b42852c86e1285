using System.Drawing;
using System.Resources;

namespace DorleDor.Properties
{
    /// <summary>
    /// Imagenes de estado de los botones del monitor (Resources/Resources.resx).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource name, or every getter throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceMan = new ResourceManager("DorleDor.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// A missing name yields null.
        /// </summary>
        internal static Bitmap icono_estado_normal => (Bitmap)resourceMan.GetObject("icono_estado_normal");
        internal static Bitmap icono_estado_liberado => (Bitmap)resourceMan.GetObject("icono_estado_liberado");
        internal static Bitmap icono_estado_panico => (Bitmap)resourceMan.GetObject("icono_estado_panico");
    }
}
