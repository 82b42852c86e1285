/*
 * These are the data layouts shared with libitkcom for marshaling. Each struct uses Pack = 1, so
 * its fields sit back to back in declaration order with no padding. RespuestaEventoUsuario and
 * EventoUsuario embed Fecha and Usuario by value, so reordering or resizing a field in either one
 * also shifts the layout of the structs that contain it. DateTimeToFecha is the only method, and
 * it builds the Fecha the board expects from a .NET DateTime.
 */
using System;
using System.Runtime.InteropServices;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Estructuras que se pasan por valor a la libreria de las placas Intelektron (libitkcom).
    /// Layout secuencial sin relleno y cadenas ANSI de largo fijo: 16 caracteres mas el nulo.
    /// </summary>
    public class Estructuras
    {
        /// <summary>
        /// Seven bytes when packed: a two-byte year followed by five single-byte fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Fecha
        {
            public ushort year;
            public byte month;
            public byte day;
            public byte hour;
            public byte minute;
            public byte second;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct Usuario
        {
            /// <summary>
            /// ByValTStr with SizeConst 17 marshals at most 16 ANSI characters plus the terminating
            /// null, and a longer string is cut to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string user_id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string user_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] public string user_msg;
            public uint password;
            public byte status;
            public byte sec_level;
            public uint access_id;
            /// <summary>
            /// A ushort, the same underlying type as ControlAccesoEnum. mask_fields below is a
            /// uint, like MaskFieldEnum.
            /// </summary>
            public ushort access_ctl;
            public byte schedule_id;
            public byte bio_count;
            public byte panic_code;
            public uint mask_fields;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EventoUsuario
        {
            public ushort source_id;
            public uint access_id;
            public byte direction;          // 0xC8 = Entrada, 0xC9 = Salida
            public Fecha date_time;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EventoEntradaAuxiliar
        {
            public byte input_id;
            public byte event_code;         // 1 = cambio de estado de la entrada
            public Fecha date_time;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct RespuestaEventoUsuario
        {
            public Fecha date_time;
            public Usuario user_info;
            public byte print_enable;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct ITK_DSP_MSG_INFO
        {
            public Enums.LineaMensajeEnum line;
            public byte pos;
            public Enums.BorrarLineaEnum cmd_line;
            public Enums.PosicionMensajeEnum cmd_pos;
            public byte font;
            /// <summary>
            /// Fixed 41-byte buffer: up to 40 ANSI characters plus the null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)] public string data;
        }

        /// <summary>
        /// Arma la fecha de la placa. Con pUTC la hora se pasa antes a UTC.
        /// </summary>
        public Fecha DateTimeToFecha(DateTime pFecha, bool pUTC)
        {
            // ToUniversalTime treats a value of Kind Unspecified as local time, and it returns a
            // value of Kind Utc unchanged.
            DateTime fecha = pUTC ? pFecha.ToUniversalTime() : pFecha;
            Fecha oRetorno = new Fecha();
            // The casts cannot overflow, because DateTime years go up to 9999, which fits a
            // ushort, and month, day, hour, minute and second all fit a byte. Milliseconds are
            // dropped.
            oRetorno.year = (ushort)fecha.Year;
            oRetorno.month = (byte)fecha.Month;
            oRetorno.day = (byte)fecha.Day;
            oRetorno.hour = (byte)fecha.Hour;
            oRetorno.minute = (byte)fecha.Minute;
            oRetorno.second = (byte)fecha.Second;
            return oRetorno;
        }
    }
}
