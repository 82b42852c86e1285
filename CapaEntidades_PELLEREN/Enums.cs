using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Enumeraciones de la libreria de las placas Intelektron (libitkcom). Los formularios nombran
    /// un mismo valor de distintas formas: cada valor tiene un miembro y los demas nombres son alias.
    /// </summary>
    public class Enums
    {
        public enum LineaMensajeEnum : byte
        {
            MENSAJE_EN_LINEA_1 = 1,
            OP_DSP_LINE1 = MENSAJE_EN_LINEA_1,
            ITK_DSP_LINE1 = MENSAJE_EN_LINEA_1,
            LINE_01 = MENSAJE_EN_LINEA_1,
            MENSAJE_EN_LINEA_2 = 2,
            OP_DSP_LINE2 = MENSAJE_EN_LINEA_2,
            ITK_DSP_LINE2 = MENSAJE_EN_LINEA_2,
            LINE_02 = MENSAJE_EN_LINEA_2
        }

        // 128 = apaga toda la linea, 255 = no apaga nada, otro valor = apaga n caracteres
        public enum BorrarLineaEnum : byte
        {
            BORRAR_LINEA_COMPLETA = 128,
            OP_DSP_CLW_ALL_LINES = BORRAR_LINEA_COMPLETA,
            ITK_DSP_LINE_SEL = BORRAR_LINEA_COMPLETA,
            CLEAR_DISPLAY = BORRAR_LINEA_COMPLETA
        }

        // 255 = escribe hasta el fin del mensaje
        public enum PosicionMensajeEnum : byte
        {
            ESCRITURA_OPTIMIZADA = 255,
            OP_DSP_PCCW_LEFT_TO_RIGHT = ESCRITURA_OPTIMIZADA,
            ITK_DSP_POS_ABS = ESCRITURA_OPTIMIZADA,
            MIDDLE = ESCRITURA_OPTIMIZADA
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
            ALL_ACCESSES = ITK_ACCTL_CTL,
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
            ITK_UDATA_MASK = 0x0FF,
            ITK_MASK_USER_FIELDS_ALL = ITK_UDATA_MASK,
            ALL = ITK_UDATA_MASK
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
