using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Enumeraciones de la libreria de las placas Intelektron (libitkcom).
    /// </summary>
    public class Enums
    {
        public enum LineaMensajeEnum : byte
        {
            MENSAJE_EN_LINEA_1 = 1,
            MENSAJE_EN_LINEA_2 = 2
        }

        // 128 = apaga toda la linea, 255 = no apaga nada, otro valor = apaga n caracteres
        public enum BorrarLineaEnum : byte
        {
            BORRAR_LINEA_COMPLETA = 128
        }

        // 255 = escribe hasta el fin del mensaje
        public enum PosicionMensajeEnum : byte
        {
            ESCRITURA_OPTIMIZADA = 255
        }

        [Flags]
        public enum ControlAccesoEnum : ushort
        {
            CARD = 0x01,
            PIN = 0x02,
            HAND_ASCII = 0x04,
            TIMEZONE = 0x08,
            SCHEDULE = 0x10,
            ITK_ACCTL_CTL = CARD | PIN | HAND_ASCII | TIMEZONE | SCHEDULE,
            ITK_CTL_USER_REMOVE = 0x80
        }

        [Flags]
        public enum MaskFieldEnum : uint
        {
            USER_ID_MASK = 0x001,
            USER_NAME_MASK = 0x002,
            USER_MSG_MASK = 0x004,
            STATUS_MASK = 0x008,
            SEC_LEVEL_MASK = 0x010,
            ACCESS_ID_MASK = 0x020,
            ACCESS_CONTROL_MASK = 0x040,
            SCHEDULE_ID_MASK = 0x080,
            ITK_UDATA_MASK = 0x0FF
        }

        // 0 = Invalido, 1 = Normal Pass, 2 = Panico; 3 = invalido por nivel de seguridad
        public enum TipoEventoEnum : byte
        {
            USUARIO_INVALIDO_BASE_DE_DATOS = 0,
            USUARIO_PASS = 1,
            USUARIO_INVALIDO_NIVEL_DE_SEG = 3
        }

        public enum ITK_LINK_TYPE_EN : sbyte
        {
            ITK_LINK_TYPE_UDP = 1,
            ITK_LINK_TYPE_TCPIP = 2,
            ITK_LINK_TYPE_SERIAL = 3
        }
    }
}
