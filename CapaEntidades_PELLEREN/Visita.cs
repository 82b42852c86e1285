/*
 * Data holder for registering a visit at an access. The constructor fills every field so that an
 * incompletely filled visit still carries non-null strings and fixed placeholder values.
 */
using System;

namespace CapaEntidades_PELLEREN
{
    /// <summary>
    /// Alta de una visita en un acceso. Igual que Patente, por defecto graba el registro
    /// (Flag_GrabaRegistro = 1) y no habilita el paso (Flag_Permite_Paso = 0).
    /// </summary>
    public class Visita
    {
        private string apellido;
        private string nombre;
        /// <summary>
        /// A long, so document numbers beyond the int range fit.
        /// </summary>
        private long doc_Nro;
        private string sexo;
        private DateTime fecha_Nac;
        private int id_Tipo_Cli;
        private string motivoIngreso;
        private int id_Usuario_Alta;
        private int id_Cliente;
        private int id_Controlador;
        private int flag_GrabaRegistro;
        private string credencial_Nro;
        private string foto;
        private int flag_Permite_Paso;
        private int id_CD_Motivo;

        public Visita()
        {
            apellido = "";
            nombre = "";
            doc_Nro = 0;
            // "N" is the default, kept when the sex is not supplied.
            sexo = "N";
            // ParseExact with InvariantCulture and the explicit "," millisecond separator gives
            // the same placeholder birth date whatever the machine's regional settings are. The
            // date can only be told apart from a real one by comparing against this exact value.
            fecha_Nac = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            id_Tipo_Cli = 0;
            // Placeholder reason kept when the operator enters none, so the field is never empty.
            motivoIngreso = "No Ingreso Motivo";
            id_Usuario_Alta = 0;
            id_Cliente = 0;
            id_Controlador = 0;
            flag_GrabaRegistro = 1;
            // Empty credential and photo by default. Callers that need them must set them
            // explicitly.
            credencial_Nro = "";
            foto = "";
            flag_Permite_Paso = 0;
            id_CD_Motivo = 0;
        }

        public string Apellido { get => apellido; set => apellido = value; }
        public string Nombre { get => nombre; set => nombre = value; }
        public long Doc_Nro { get => doc_Nro; set => doc_Nro = value; }
        public string Sexo { get => sexo; set => sexo = value; }
        public DateTime Fecha_Nac { get => fecha_Nac; set => fecha_Nac = value; }
        public int Id_Tipo_Cli { get => id_Tipo_Cli; set => id_Tipo_Cli = value; }
        public string MotivoIngreso { get => motivoIngreso; set => motivoIngreso = value; }
        public int Id_Usuario_Alta { get => id_Usuario_Alta; set => id_Usuario_Alta = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public int Flag_GrabaRegistro { get => flag_GrabaRegistro; set => flag_GrabaRegistro = value; }
        public string Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
        public string Foto { get => foto; set => foto = value; }
        public int Flag_Permite_Paso { get => flag_Permite_Paso; set => flag_Permite_Paso = value; }
        public int Id_CD_Motivo { get => id_CD_Motivo; set => id_CD_Motivo = value; }
    }
}
