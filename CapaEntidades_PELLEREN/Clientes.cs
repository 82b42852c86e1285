/*
 * Defines two data classes. Patente groups a document number, a reason text and reason id, the
 * creating user, internal, reference and external client ids, a controller id, a credential string
 * and two int flags. Clientes holds a client's names, address, tax and document numbers, billing
 * fields, dates and credential data. Patente's constructor sets every field, while Clientes'
 * constructor sets all but two, noted below. All properties pass straight to their fields without
 * validation.
 */
using System;

namespace CapaEntidades_PELLEREN
{
    public class Patente
    {
        private long doc_Nro;
        private string motivoIngreso;
        private int id_Usuario_Alta;
        private int id_Cliente;
        private int id_Cliente_Ref;
        private string id_Cliente_Externo;
        private int id_Controlador;
        private int flag_GrabaRegistro;
        private string credencial_Nro;
        private int flag_Permite_Paso;
        private int id_CD_Motivo;

        public Patente()
        {
            doc_Nro = 0;
            // New instances carry this literal text rather than an empty string, so a check for an
            // unset reason must compare against this text.
            motivoIngreso = "No Ingreso Motivo";
            id_Usuario_Alta = 0;
            id_Cliente = 0;
            id_Cliente_Ref = 0;
            id_Cliente_Externo = "";
            id_Controlador = 0;
            // Flags are ints rather than bools. This one starts at 1 and Flag_Permite_Paso at 0,
            // so on a new instance a value != 0 test is true for this flag and false for the
            // other.
            flag_GrabaRegistro = 1;
            credencial_Nro = "";
            flag_Permite_Paso = 0;
            id_CD_Motivo = 0;
        }

        public long Doc_Nro { get => doc_Nro; set => doc_Nro = value; }
        public string MotivoIngreso { get => motivoIngreso; set => motivoIngreso = value; }
        public int Id_Usuario_Alta { get => id_Usuario_Alta; set => id_Usuario_Alta = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public int Id_Cliente_Ref { get => id_Cliente_Ref; set => id_Cliente_Ref = value; }
        public string Id_Cliente_Externo { get => id_Cliente_Externo; set => id_Cliente_Externo = value; }
        public int Id_Controlador { get => id_Controlador; set => id_Controlador = value; }
        public int Flag_GrabaRegistro { get => flag_GrabaRegistro; set => flag_GrabaRegistro = value; }
        /// <summary>
        /// A string here and on Clientes, but a uint on Clientes_HD and ArchHuellas, so matching
        /// credentials across these classes needs a parse or a ToString conversion.
        /// </summary>
        public string Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
        public int Flag_Permite_Paso { get => flag_Permite_Paso; set => flag_Permite_Paso = value; }
        public int Id_CD_Motivo { get => id_CD_Motivo; set => id_CD_Motivo = value; }
    }
}

namespace CapaEntidades_PELLEREN
{
    public class Clientes
    {
        private int id_Cliente;
        /// <summary>
        /// An int, not a bool like CD_Controladores_Lectores.Activo, and it starts at 0.
        /// </summary>
        private int activo;
        private string id_Cliente_Externo;
        private string razon_Social;
        private string apellido;
        private string nombre;
        private string sexo;
        private string cP;
        private string id_Provincia;
        private string provincia_Descrip;
        private string localidad_Descrip;
        private string id_Tipo_Doc;
        private long cuit;
        /// <summary>
        /// A long, as on Patente, so document numbers above int's 2147483647 fit.
        /// AccesoCleverSCA.Doc is an int, so copying this value into it needs a checked cast.
        /// </summary>
        private long doc_Nro;
        private string direccion;
        private string tipo_Persona;
        private string tipo_Domicilio;
        /// <summary>
        /// Left out of the constructor, so it stays null while every other string starts empty;
        /// code that calls string methods on it needs a null check.
        /// </summary>
        private string estado_Clave;
        private int mes_Cierre;
        /// <summary>
        /// Also not set by the constructor, so it keeps DateTime.MinValue, while Fecha_Nac and
        /// Ult_Cuota_Paga start at the parsed early value; a check for an unset date has to cover
        /// both values.
        /// </summary>
        private DateTime fecha_Contrato_Social;
        private int id_Cond_Pago;
        private int id_Tipo_Cli;
        private string categoria;
        private DateTime fecha_Nac;
        private DateTime ult_Cuota_Paga;
        private string credencial_Nro;
        private string legajo;
        private string datoAdicional;
        /// <summary>
        /// A stored number that nothing here derives from Fecha_Nac, so the two can disagree unless
        /// the code that fills them keeps them matched.
        /// </summary>
        private int edad;
        private string titular;

        public Clientes()
        {
            id_Cliente = 0;
            activo = 0;
            id_Cliente_Externo = "";
            razon_Social = "";
            apellido = "";
            nombre = "";
            sexo = "N";
            cP = "";
            id_Provincia = "";
            provincia_Descrip = "";
            localidad_Descrip = "";
            id_Tipo_Doc = "";
            cuit = 0;
            doc_Nro = 0;
            direccion = "";
            tipo_Persona = "";
            tipo_Domicilio = "";
            mes_Cierre = 0;
            id_Cond_Pago = 0;
            id_Tipo_Cli = 0;
            categoria = "";
            // Both dates use the same exact-pattern InvariantCulture parse as the other entity
            // classes, so they get the same fixed value on every machine.
            fecha_Nac = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            ult_Cuota_Paga = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            credencial_Nro = "";
            legajo = "";
            datoAdicional = "";
            edad = 0;
            titular = "";
        }

        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public int Activo { get => activo; set => activo = value; }
        public string Id_Cliente_Externo { get => id_Cliente_Externo; set => id_Cliente_Externo = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public string Apellido { get => apellido; set => apellido = value; }
        public string Nombre { get => nombre; set => nombre = value; }
        public string Sexo { get => sexo; set => sexo = value; }
        public string CP { get => cP; set => cP = value; }
        public string Id_Provincia { get => id_Provincia; set => id_Provincia = value; }
        public string Provincia_Descrip { get => provincia_Descrip; set => provincia_Descrip = value; }
        public string Localidad_Descrip { get => localidad_Descrip; set => localidad_Descrip = value; }
        public string Id_Tipo_Doc { get => id_Tipo_Doc; set => id_Tipo_Doc = value; }
        public long Cuit { get => cuit; set => cuit = value; }
        public long Doc_Nro { get => doc_Nro; set => doc_Nro = value; }
        public string Direccion { get => direccion; set => direccion = value; }
        public string Tipo_Persona { get => tipo_Persona; set => tipo_Persona = value; }
        public string Tipo_Domicilio { get => tipo_Domicilio; set => tipo_Domicilio = value; }
        public string Estado_Clave { get => estado_Clave; set => estado_Clave = value; }
        public int Mes_Cierre { get => mes_Cierre; set => mes_Cierre = value; }
        public DateTime Fecha_Contrato_Social { get => fecha_Contrato_Social; set => fecha_Contrato_Social = value; }
        public int Id_Cond_Pago { get => id_Cond_Pago; set => id_Cond_Pago = value; }
        public int Id_Tipo_Cli { get => id_Tipo_Cli; set => id_Tipo_Cli = value; }
        public string Categoria { get => categoria; set => categoria = value; }
        public DateTime Fecha_Nac { get => fecha_Nac; set => fecha_Nac = value; }
        public DateTime Ult_Cuota_Paga { get => ult_Cuota_Paga; set => ult_Cuota_Paga = value; }
        public string Credencial_Nro { get => credencial_Nro; set => credencial_Nro = value; }
        public string Legajo { get => legajo; set => legajo = value; }
        public string DatoAdicional { get => datoAdicional; set => datoAdicional = value; }
        public int Edad { get => edad; set => edad = value; }
        public string Titular { get => titular; set => titular = value; }
    }
}
